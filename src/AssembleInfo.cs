using UnityEngine;

/// <summary>
/// What one hole of the car in the garage holds: whether a part is put there, its name, position
/// and type id.
/// </summary>
public class AssembleInfo
{
	private bool alreadyPut = false;
	private string name;
	private Vector3 pos;
	private int id = -1;

	public bool isAlreadyPut()
	{
		return alreadyPut;
	}

	public void setAlreadyPut(bool b)
	{
		alreadyPut = b;
	}

	public void setName(string name0)
	{
		name = name0;
	}

	public void setPos(Vector3 pos0)
	{
		pos = pos0;
	}

	public void setID(int id0)
	{
		id = id0;
	}
}
