/// <summary>
/// Camera states: idle at 0, then four named transitions between main, box and edit.
/// </summary>
public enum MainCameraState
{
	idle,
	main2Box,
	box2Main,
	main2Edit,
	Edit2Main
}
