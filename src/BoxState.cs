/// <summary>
/// Four box states numbered 0 to 3, with empty as the zero default.
/// </summary>
public enum BoxState
{
	empty,
	locked,
	unlocking,
	canBeOpened,
}
