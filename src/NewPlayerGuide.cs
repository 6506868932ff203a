/// <summary>
/// The new-player guide's state. The guide sequence itself is not part of this code, so it stays
/// off unless something sets it.
/// </summary>
public class NewPlayerGuide
{
	public static bool isOnGuide = false;
}
