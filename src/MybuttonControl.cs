/// <summary>
/// One skill button of the battle: the part's type id and name, and whether it was pressed in
/// this physics step.
/// </summary>
public class MybuttonControl
{
	public int id;
	public string name;
	public bool buttonPressedForOnce = false;

	public MybuttonControl(int id0, string name0)
	{
		id = id0;
		name = name0;
	}

	public void setButtonPressedForOnce(bool pressed)
	{
		buttonPressedForOnce = pressed;
	}
}
