/// <summary>
/// Shared value types of the garage UI.
/// </summary>
public class Values
{
	/// <summary>
	/// The part-type tabs: weapon, body, fitting, wheel.
	/// </summary>
	public enum ItemType
	{
		wuqi,
		cheshen,
		peijian,
		luntai
	}
}
