/// <summary>
/// Callback contract receiving a button's name together with an integer id.
/// </summary>
public interface OnButtonClickListener{

	void OnButtonClick(string buttonName, int buttonId);
}
