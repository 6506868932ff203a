using UnityEngine;

/// <summary>
/// The game's shared state: the data tables, the player's inventory, the current screen and the
/// player's settings.
/// </summary>
public class MyGameData
{
	/// <summary>
	/// Body type ids 0..4, the rows of the part table.
	/// </summary>
	public enum BodyType { tanke, xiezi, chanche, feiji, taitan }

	public enum NextScene { main, battle_1, battle_2, battle_3 }

	public static bool isInit = false;
	public static bool isSmallPhone = false;

	// One row a line, fields split by commas, as loaded by initGame.
	public static string[][] totalCompData;
	public static string[][] totalBodyItemData;
	public static string[][] totalWheelItemData;
	public static string[][] totalFittingItemData;
	public static string[][] totalWeaponItemData;
	public static string[][] totalUpgradeData;

	public static PlayerItemManager playerItemManager = new PlayerItemManager();

	public static MyScreen currentScreen = MyScreen.main;
	public static NextScene nextScene = NextScene.main;
	public static MainCameraState mainCameraState = MainCameraState.idle;

	public static int cup = 0;
	public static int money = 0;
	public static int diamond = 0;

	public static bool MusicOn = true;
	public static bool SoundOn = true;

	/// <summary>
	/// The sale's seconds left: three hours from the game's start, never below 0.
	/// </summary>
	public static float currentSaleTime
	{
		get { return Mathf.Max(0, 3 * 3600 - Time.time); }
	}

	public static void initGame()
	{
		// The tables and saved parts write decimals with a point, whatever the device's language.
		System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		totalCompData = loadTable("compData");
		totalBodyItemData = loadTable("bodyItemData");
		totalWheelItemData = loadTable("wheelItemData");
		totalFittingItemData = loadTable("fittingItemData");
		totalWeaponItemData = loadTable("weaponItemData");
		totalUpgradeData = loadTable("upgradeData");
		BluePrintControl.init();
		MyPrefsControl.readSound();
		isInit = true;
	}

	private static string[][] loadTable(string name)
	{
		TextAsset textAsset = (TextAsset)Resources.Load("data/" + name, typeof(TextAsset));
		string[] lines = textAsset.text.Replace("\r", "").Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		string[][] table = new string[lines.Length][];
		for(int i = 0; i < lines.Length; i++)
		{
			table[i] = lines[i].Split(',');
		}
		return table;
	}

	public static void setScreen(MyScreen screen)
	{
		currentScreen = screen;
	}

	// Column 2 of the part table: 0 body, 1 wheel, 2 fitting, 3 weapon.
	public static string getKindByTyoeId(int typeId)
	{
		return totalCompData[typeId][2];
	}

	// Column 1: the prefab name, which ends in a digit.
	public static string getFileNameByTyoeId(int typeId)
	{
		return totalCompData[typeId][1];
	}

	// Column 3: the name shown to the player.
	public static string getShowNameByTyoeId(int typeId)
	{
		return totalCompData[typeId][3];
	}
}
