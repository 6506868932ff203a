/// <summary>
/// Three window categories numbered 0 to 2, Normal being the default.
/// </summary>
public enum UIWindowType
{
	Normal,
	Fixed,
	Dialog
}
