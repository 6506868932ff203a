using UnityEngine;

/// <summary>
/// The other half of BluePrintControl: making a hole from the body's hole data.
/// </summary>
public partial class BluePrintControl
{
	/// <summary>
	/// Reads row holePosId of the body type's hole data: column 0 holds the hole's position in
	/// fields 0..2 and its rotation in 3..5. The key is the row, which the body info keeps to find
	/// a weapon's offset on that hole later.
	/// </summary>
	public static void createHole(int bodyType, out Vector3 pos, out Vector3 rotation, out int key, int holePosId)
	{
		string[] data = totalHolesStringData[bodyType][holePosId][0].Split(',');
		pos = new Vector3(float.Parse(data[0]), float.Parse(data[1]), float.Parse(data[2]));
		rotation = new Vector3(float.Parse(data[3]), float.Parse(data[4]), float.Parse(data[5]));
		key = holePosId;
	}
}
