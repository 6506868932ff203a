/// <summary>
/// Ten ids; WindowID_Invaild is 0, so an unassigned WindowID field equals it.
/// </summary>
public enum WindowID
{
	WindowID_Invaild,
	WindowID_MainMenu,
	WindowID_Shop,
	WindowID_Gaming,
	WindowID_GameOver,
	Dialog_Settings,
	Dialog_Pause,
	Dialog_DailyBonus,
	Dialog_Rating,
	Dialog_Exit
}
