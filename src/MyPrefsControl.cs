using UnityEngine;

/// <summary>
/// Saves and reads the player's settings, inventory and the three car designs through PlayerPrefs.
/// Inventory lists are saved one item's makeToString a line; a car body is its dataInString joined
/// by '|'; a design is "empty" or its body, then the per-hole item ids and type ids, joined by '|'.
/// </summary>
public class MyPrefsControl
{
	public static void writeSound()
	{
		PlayerPrefs.SetInt("MusicOn", MyGameData.MusicOn ? 1 : 0);
		PlayerPrefs.SetInt("SoundOn", MyGameData.SoundOn ? 1 : 0);
	}

	// Both are on until saved otherwise.
	public static void readSound()
	{
		MyGameData.MusicOn = PlayerPrefs.GetInt("MusicOn", 1) == 1;
		MyGameData.SoundOn = PlayerPrefs.GetInt("SoundOn", 1) == 1;
	}

	public static void writePlayerItemData()
	{
		PlayerItemManager manager = MyGameData.playerItemManager;
		for(int type = 0; type < 4; type++)
		{
			string s = string.Empty;
			foreach(PlayerItemData playerItemData in manager.getDataListByType(type))
			{
				s += playerItemData.makeToString() + "\n";
			}
			PlayerPrefs.SetString("playerItemData" + type, s);
		}
		string bodies = string.Empty;
		foreach(CarBodyInfo carBodyInfo in manager.playerCarBodyInfoList)
		{
			bodies += string.Join("|", carBodyInfo.dataInString) + "\n";
		}
		PlayerPrefs.SetString("carBodyInfo", bodies);
	}

	public static void writeBluePrint()
	{
		for(int i = 0; i < 3; i++)
		{
			BluePrint bluePrint = AssembleCenter.bluePrint[i];
			string s = "empty";
			if(!bluePrint.isEmpty)
			{
				string itemIDs = string.Empty;
				string typeIDs = string.Empty;
				for(int j = 0; j < bluePrint.getHoleNum(); j++)
				{
					string comma = j == 0 ? "" : ",";
					itemIDs += comma + bluePrint.getItemID(j);
					typeIDs += comma + bluePrint.getWeaponTypeID(j);
				}
				s = string.Join("|", bluePrint.getCarBodyInfo().dataInString) + "|" + itemIDs + "|" + typeIDs;
			}
			PlayerPrefs.SetString("bluePrint" + i, s);
		}
	}

	/// <summary>
	/// Reads the inventory and the three designs into a fresh inventory. On the first run nothing
	/// is saved yet, and the starter set is built and saved instead.
	/// </summary>
	public static void readBluePrint()
	{
		MyGameData.playerItemManager = new PlayerItemManager();
		PlayerItemManager manager = MyGameData.playerItemManager;
		if(!PlayerPrefs.HasKey("bluePrint0"))
		{
			manager.initTest();
			return;
		}
		for(int type = 0; type < 4; type++)
		{
			foreach(string line in lines("playerItemData" + type))
			{
				PlayerItemData playerItemData = PlayerItemData.readItemData(line);
				manager.addPlayerItemDataToList(ref playerItemData, type);
			}
		}
		foreach(string line in lines("carBodyInfo"))
		{
			CarBodyInfo carBodyInfo = CarBodyInfo.createCarBodyInfo(line.Split('|'));
			manager.addPlayerCarBodyInfoToList(ref carBodyInfo);
		}
		for(int i = 0; i < 3; i++)
		{
			string[] data = PlayerPrefs.GetString("bluePrint" + i).Split('|');
			if(data[0] == "empty")
			{
				AssembleCenter.bluePrint[i] = new BluePrint("empty");
				continue;
			}
			BluePrint bluePrint = new BluePrint(CarBodyInfo.createCarBodyInfo(data));
			string[] itemIDs = data[4].Split(',');
			string[] typeIDs = data[5].Split(',');
			for(int j = 0; j < bluePrint.getHoleNum(); j++)
			{
				bluePrint.setItemID(j, int.Parse(itemIDs[j]));
				bluePrint.setWeaponTypeID(j, int.Parse(typeIDs[j]));
			}
			AssembleCenter.bluePrint[i] = bluePrint;
		}
	}

	private static string[] lines(string key)
	{
		return PlayerPrefs.GetString(key).Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
	}
}
