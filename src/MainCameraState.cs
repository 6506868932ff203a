public enum MainScreenCameraState
{
	idle,
	main2Box,
	box2Main,
	main2Edit,
	Edit2Main
}
