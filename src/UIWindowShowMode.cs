/// <summary>
/// Three values numbered 0 to 2; DoNothing is the zero default.
/// </summary>
public enum UIWindowShowMode
{
	DoNothing,
	HideOtherWindow,
	DestoryOtherWindow
}
