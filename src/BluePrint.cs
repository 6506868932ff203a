using UnityEngine;

/// <summary>
/// One car design: a body and, per hole, the inventory index of the part put there (-1 empty) and
/// the part's type id (below 5 means no part).
/// </summary>
public class BluePrint
{
	public bool isEmpty = false;
	private CarBodyInfo carBodyInfo;
	private int[] itemID = new int[0];
	private int[] weaponTypeID = new int[0];

	/// <summary>
	/// A design with no car ("empty").
	/// </summary>
	public BluePrint(string empty)
	{
		isEmpty = true;
	}

	public BluePrint(CarBodyInfo carBodyInfo0)
	{
		carBodyInfo = carBodyInfo0;
		itemID = new int[carBodyInfo.getHoleNum()];
		weaponTypeID = new int[itemID.Length];
		for(int i = 0; i < itemID.Length; i++)
		{
			itemID[i] = -1;
			weaponTypeID[i] = -1;
		}
	}

	public int getHoleNum()
	{
		return itemID.Length;
	}

	// 1 wheel, 2 fitting, 3 weapon: the same numbers as the inventory list of that kind.
	public int getHoloType(int index)
	{
		return carBodyInfo.getHoloType(index);
	}

	public int getItemID(int index)
	{
		return itemID[index];
	}

	/// <summary>
	/// Puts inventory item id0 of this hole's kind on the hole, with that item's type id.
	/// </summary>
	public void setItemID(int index, int id0)
	{
		itemID[index] = id0;
		if(id0 >= 0)
		{
			weaponTypeID[index] = MyGameData.playerItemManager.getDataListByType(getHoloType(index))[id0].typeId;
		}
	}

	public int getWeaponTypeID(int index)
	{
		return weaponTypeID[index];
	}

	public void setWeaponTypeID(int index, int typeId)
	{
		weaponTypeID[index] = typeId;
	}

	public int getBodyTypeID()
	{
		return carBodyInfo.getBodyTtypeID();
	}

	public int getBodyItemID()
	{
		return carBodyInfo.getBodyItemID();
	}

	public CarBodyInfo getCarBodyInfo()
	{
		return carBodyInfo;
	}

	public Vector3 getLocalPos(int index)
	{
		return carBodyInfo.getLocalPos(index);
	}

	public Vector3 getLocalRotation(int index)
	{
		return carBodyInfo.getLocalRotation(index);
	}
}
