/*
 * Keeps the player's parts in four lists, one per kind (0 body, 1 wheel, 2 fitting, 3 weapon),
 * plus a list of car body records. Parts are added by kind either at the end, or at the front with
 * blueprint slot indices shifted to match and the blueprints saved. initTest builds and saves a
 * starting inventory.
 */
using UnityEngine;
using System.Collections.Generic;


//玩家身上的零件情况(包括，零件信息，改零件是否是可装备了的)
public class PlayerItemManager
{
	public List<PlayerItemData> playerBodyInfoList = new List<PlayerItemData>();
	public List<PlayerItemData> playerWheelInfoList = new List<PlayerItemData>();
	public List<PlayerItemData> playerFittingInfoList = new List<PlayerItemData>();
	public List<PlayerItemData> playerWeaponInfoList = new List<PlayerItemData>();

	public List<CarBodyInfo> playerCarBodyInfoList = new List<CarBodyInfo>();

	public void addPlayerItemDataToList(ref PlayerItemData playerItemData, int type)
	{
		// An unknown type adds nothing.
		switch(type)
		{
			//车身
			case 0:
				playerBodyInfoList.Add(playerItemData);
				break;
			//轮胎
			case 1:
				playerWheelInfoList.Add(playerItemData);
				break;
			//连接件
			case 2:
				playerFittingInfoList.Add(playerItemData);
				break;
			case 3:
				playerWeaponInfoList.Add(playerItemData);
				break;
			default:
				break;
		}
	}
	
	public void addPlayerItemDataToListFromHead(ref PlayerItemData playerItemData, int type)
	{
		switch(type)
		{
			//车身
		case 0:
			playerBodyInfoList.Insert(0, playerItemData);
			break;
			//轮胎
		case 1:
			playerWheelInfoList.Insert(0, playerItemData);
			break;
			//连接件
		case 2:
			playerFittingInfoList.Insert(0, playerItemData);
			break;
		case 3:
			playerWeaponInfoList.Insert(0, playerItemData);
			break;
		default:
			break;
		}
		
		Debug.Log("count: " + playerWeaponInfoList.Count);
		for(int i = 0; i < playerWeaponInfoList.Count; i++)
		{
			// Weapon ids are renumbered to list positions, whatever type was inserted.
			playerWeaponInfoList[i].item_id = i;
		}
		
		// Assumes at least three blueprints exist.
		for(int i = 0; i < 3; i++)
		{
			int n = AssembleCenter.bluePrint[i].getHoleNum();
			
			for(int j = 0; j < n; j++)
			{
					// Slots of the same kind store list indices, so an insert at the front moves
					// each stored index up by one, for example 2 becomes 3; negative values are
					// left as they are.
					if(AssembleCenter.bluePrint[i].getHoloType(j) == type)
				{
					Debug.Log("blueprint_update");
					Debug.Log("" + type);
					if(AssembleCenter.bluePrint[i].getItemID(j) >= 0)
					{
						AssembleCenter.bluePrint[i].setItemID(j, AssembleCenter.bluePrint[i].getItemID(j) + 1);
					}
				}
			}
		}

		// Refreshed after the edits, then the blueprints are saved.
		AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum];
		MyPrefsControl.writeBluePrint();
	}

	public void addPlayerCarBodyInfoToList(ref CarBodyInfo carBodyInfo)
	{
		playerCarBodyInfoList.Add(carBodyInfo);
	}

	//得到某类型零件列表
	public List<PlayerItemData> getDataListByType(int type)
	{
		// Returns the manager's own list, so changes made by callers change the inventory; an
		// unknown type gives null.
		switch(type)
		{
			//车身
			case 0:
				return playerBodyInfoList;
			//轮胎
			case 1:
				return playerWheelInfoList;
			//连接件
			case 2:
				return playerFittingInfoList;
			//武器
			case 3:
				return playerWeaponInfoList;
			default:
				return null;
		}
	}

	public void initTest()
	{
		BluePrintControl.init();
		int len = MyGameData.totalCompData.Length;

		Debug.Log("len :" + len);

		int bodyId = 17;
		int wheelId = 26;
		int fittingId = 25;

		// The small-phone branch repeats the defaults set above.
		if(MyGameData.isSmallPhone)
		{
			bodyId = 17;
			wheelId = 26;
			fittingId = 25;
		}
		else
		{
			bodyId = 22;
			wheelId = 25;
			fittingId = 26;
		}

		PlayerItemData playerItemData_b = new PlayerItemData(0, bodyId, 0);

		PlayerItemData playerItemData_w = new PlayerItemData(1, wheelId, 0);

		PlayerItemData playerItemData_f = new PlayerItemData(2, fittingId, 0);

		playerItemData_b.power = 1;
		playerItemData_w.power = 1;
		playerItemData_f.power = 1;

		// All three starter parts go into the weapon list, with item ids 0, 1 and 2, whatever kind
		// their typeIds map to.
		addPlayerItemDataToList(ref playerItemData_b, 3);
		addPlayerItemDataToList(ref playerItemData_w, 3);
		addPlayerItemDataToList(ref playerItemData_f, 3);

		// 测试用
		PlayerItemData w0 = new PlayerItemData(0, 0, 0);
		addPlayerItemDataToList(ref w0, 0);
		int favEquip = 3;
		// Set after adding; the list holds the same object, so the stored part also has power 6.
		w0.power = 6;

		int[] equips = new int[] { 0, 3, 8 };

		PlayerItemData w1 = new PlayerItemData(0, 5, 0);
		addPlayerItemDataToList(ref w1, 1);

		PlayerItemData w2 = new PlayerItemData(1, 28, 0);
		addPlayerItemDataToList(ref w2, 1);

		w1.power = 0;
		w2.power = 0;


		// The new car body record's id is the current count of car body records.
		CarBodyInfo w = BluePrintControl.createCarBodyInfo(MyGameData.playerItemManager.playerCarBodyInfoList.Count + 0, 0, 0, favEquip + 3, 2, 1, favEquip, equips);
		addPlayerCarBodyInfoToList(ref w);

		BluePrintControl.initbluePrintSample();

		// Blueprints and items are written only after every part and sample exists.
		MyPrefsControl.writeBluePrint();

		MyPrefsControl.writePlayerItemData();
	}


}
