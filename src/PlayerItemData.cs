/*
 * Holds one car part's stats and converts them to and from a 17-field comma string. The table
 * constructor rolls a new part from MyGameData's per-kind tables, which have 15 rows per typeId,
 * one per stage, and from the upgrade table, which has 10 rows per band of 5 stages. readItemData
 * parses strings made by makeToString into the full constructor. eatFood adds another part's
 * experience and levels this one up.
 */
using UnityEngine;

public class PlayerItemData
{
	public int 		item_id;
	public string 	name;
	public int 		type;
	public int		typeId;
	public int 		star;
	public int 		stage;
	public int 		level;
	public int 		needExp;
	public int 		currentExp;
	public int 		totalExp;
	public int 		affordExp;
	public int 		power;
	public float 	attack;
	public float    itemHP;
	public float 	levelUp_hp;
	public float 	levelUp_atk;
	public bool   	isLocked;
	public string   stringData;
	public bool   	isEaten;

	public PlayerItemData()
	{
		
	}

	public PlayerItemData(int itemId0, int typeId0, int stage0)
	{
		// The kind string from MyGameData must parse as an int; 0 to 3 pick a table below, and any
		// other value leaves the stats at their defaults.
		type = int.Parse(MyGameData.getKindByTyoeId(typeId0));
		stage = stage0;

		typeId = typeId0;
		item_id = itemId0;

		string[][] data;

		switch(type)
		{
			//车身 0
			case 0:
			data = MyGameData.totalBodyItemData;
			int line = typeId * 15 + stage;
			int itemhp = int.Parse(data[line][7]);
			float ran = float.Parse(data[line][8]);
			name = data[line][1];
			star = (stage % 5);
			level = 0;
			// Random.Range with ints excludes the top, so power comes from column 3 or 4, each
			// equally likely.
			power = int.Parse(data[line][Random.Range(3, 5)]);
			// HP varies by up to ±ran of its base: a base of 100 with ran 0.1 gives a value from
			// 90 to 110.
			itemHP = itemhp + itemhp * UnityEngine.Random.Range(-ran, ran);
			levelUp_hp = float.Parse(data[line][6]);
			attack = 0;
			levelUp_atk = 1;
				break;
			//轮胎 1
			case 1:
			data = MyGameData.totalWheelItemData;
			int line0 = 0;
			//颚旋翼，反冲旋翼
			if(typeId == 5 || typeId == 6)
			{
				//真正的行数为第5行和第6行，将他们转为0行和1行
				line0 = (typeId - 5) * 15 + stage;
			}
			else if(typeId == 28)
			{
				//激荡旋翼的行数为30行
				line0 = 30 + stage;
			}
			// Any other typeId keeps line0 at 0, so it reads row 0 whatever the stage.
			float itemhp0 = float.Parse(data[line0][3]);
			float ran0 = float.Parse(data[line0][4]);
			name = data[line0][1];
			star = (stage % 5);
			level = 0;
			power = 0;
			itemHP = itemhp0 + itemhp0 * UnityEngine.Random.Range(-ran0, ran0);
			levelUp_hp = float.Parse(data[line0][5]);
			attack = 0;
			levelUp_atk = 1;
				break;
			//连接件 2
			case 2:
			data = MyGameData.totalFittingItemData;
			//将行数变为0到24行
			int line1 = (typeId - 7) * 15 + stage;
			float itemhp1 = float.Parse(data[line1][6]);
			float ran1 = float.Parse(data[line1][7]);
			name = data[line1][1];
			star = (stage % 5);
			level = 0;
			power = UnityEngine.Random.Range(int.Parse(data[line1][3]), int.Parse(data[line1][4]));
			itemHP = itemhp1 + itemhp1 * UnityEngine.Random.Range(-ran1, ran1);
			levelUp_hp = float.Parse(data[line1][5]);
			attack = 0;
			levelUp_atk = 1;
				break;
			//武器 3
			case 3:
			data = MyGameData.totalWeaponItemData;
			// Weapon typeIds start at 12. The name comes from the file name, not column 1, and
			// itemHP is 0 while attack gets its own per-level factor.
			int line2 = (typeId - 12) * 15 + stage;
			name = MyGameData.getFileNameByTyoeId(typeId);
			star = (stage % 5);
			level = 0;

				Debug.Log("data[line][3]" + data[line2][3]);
				Debug.Log("data[line][4]" + data[line2][4]);

			power = UnityEngine.Random.Range(int.Parse(data[line2][3]), int.Parse(data[line2][4]));
			itemHP = 0;
			levelUp_hp = 1;
			float atk = float.Parse(data[line2][5]);
			attack = atk;
			levelUp_atk = float.Parse(data[line2][8]);
				break;
			default:
				break;
		}

		// Upgrade row = stage/5*10 + level, so stage 7 at level 0 reads row 10. Column 2 is the
		// experience needed, and column 4 is what this part gives when fed to another.
		needExp = int.Parse(MyGameData.totalUpgradeData[stage /5 * 10 + level][2]);
		currentExp = 0;
		totalExp = 0;
		affordExp = int.Parse(MyGameData.totalUpgradeData[stage /5 * 10 + level][4]);
	}

	public PlayerItemData(int id0, string name0, int typeId0, int type0, int star0, int stage0, int level0, int needExp0, int currentExp0, int totalExp0, int affordExp0,
	float itemHP0, int power0, float attack0, float levelUp_hp0, float levelUp_atk0, bool islocked0)
	{
		item_id = id0;
		name = name0;
		typeId = typeId0;
		type = type0;
		star = star0;
		stage = stage0;
		level = level0;
		needExp = needExp0;
		currentExp = currentExp0;
		totalExp = totalExp0;
		affordExp = affordExp0;
		itemHP = itemHP0;
		power = power0;
		attack = attack0;
		levelUp_hp = levelUp_hp0;
		levelUp_atk = levelUp_atk0;
		isLocked = islocked0;
	}

	public void setLock(bool b)
	{
		isLocked = b;
	}

	public void setEaten()
	{
		isEaten = true;
	}

	public void setItem_id(int item_id0)
	{
		item_id = item_id0;
	}

	static public PlayerItemData readItemData(string pref)
	{
		// The bare word eaten marks a consumed part and yields an otherwise empty record.
		if(pref == "eaten")
		{
			PlayerItemData eaten = new PlayerItemData();
			eaten.isEaten = true;
			return eaten;
		}

		// The name must hold no comma, because fields are found by position in makeToString's
		// order.
		string[] tmp = pref.Split(',');
		int len = tmp.Length;
		int[] data = new int[len];

		//-1，17,20,21,10
		for(int i = 0; i < len - 1; i++)
		{
			// Indices 1, 11, 13, 14 and 15 hold the name and the floats and are parsed separately;
			// the loop stops before the last index, the bool at 16.
			if(i != 1 && i != 13 && i != 14 && i != 15 && i != 11)
			{
				data[i] = int.Parse(tmp[i]);
			}
		}

		bool b = bool.Parse(tmp[16]);

		PlayerItemData itemData = new PlayerItemData(data[0], tmp[1], data[2], data[3], data[4], data[5], data[6], data[7], data[8], data[9], data[10],
		float.Parse(tmp[11]), data[12], float.Parse(tmp[13]), float.Parse(tmp[14]), float.Parse(tmp[15]), b);

		itemData.stringData = pref;

		return itemData;

	}

	//玩家使用当前零件
	public void beEated()
	{

	}

	public string makeToString()
	{
		string s;
		if(isEaten)
		{
			s = "eaten";
		}
		else
		{
			// Seventeen fields, indices 0 to 16, matching what readItemData parses; isLocked
			// prints as True or False, which bool.Parse accepts.
			s = item_id + "," + name + "," + typeId + "," + type + "," + star + "," + stage + "," + level + "," + needExp + "," +
			currentExp + "," + totalExp + "," + affordExp + "," + itemHP + "," + power + "," + attack + "," + 
			levelUp_hp + "," + levelUp_atk + "," + isLocked;
		}

		stringData = s;
		return s;
	}

	public void eatFood(PlayerItemData food)
	{
		int foodExp = food.affordExp;
		int totalCurrentExp = 0;

		// Column 3 holds cumulative experience to finish a level, so the previous level's row plus
		// currentExp gives the total earned in this band; above level 9 the total stays 0.
		if(level == 0)
		{
			totalCurrentExp = currentExp;
		}
		else if(level >= 1 && level <= 9)
		{
			totalCurrentExp = int.Parse(MyGameData.totalUpgradeData[stage /5 * 10 + level - 1][3]) + currentExp;
		}

		Debug.Log("===================eatFood=====================================");
		Debug.Log("level: " + level);

		Debug.Log("foodExp: " + foodExp);
		Debug.Log("totalCurrentExp: " + totalCurrentExp);

		int levelUp = level;
		bool isLevelUp = false;
		// Climbs from the current level while the pooled total reaches each row's cumulative
		// threshold, and stops at the first level whose next threshold it falls short of, or at 9
		// at most. At level 9 the loop does not run.
		for(int i = level; i < 9; i++)
		{
			Debug.Log("i:" +i);
			int totalNeedExp = int.Parse(MyGameData.totalUpgradeData[stage /5 * 10 + i][3]);
			Debug.Log("totalNeedExp: " + totalNeedExp);
			if(totalCurrentExp + food.affordExp >= totalNeedExp)
			{
				isLevelUp = true;
				int totalNeedNextExp = int.Parse(MyGameData.totalUpgradeData[stage /5 * 10 + i + 1][3]);
				Debug.Log("totalNeedNextExp: " + totalNeedNextExp);

				if(i != 8)
				{
					if(totalCurrentExp + food.affordExp < totalNeedNextExp)
					{
						levelUp = i + 1;
						break;
					}
				}
				else
				{
					levelUp = i + 1;
					break;
				}
			}
			else
			{
				break;
			}
		}

		if(isLevelUp)
		{
			Debug.Log("levelUp");
			Debug.Log("levelUp_origin: " + level);
			Debug.Log("levelUp_final: " + levelUp);

            // With level 0, currentExp 0, food worth 50 and thresholds of 30 and 80, the loop
            // stops at level 1, and 50 − 30 leaves 20 as currentExp.
            currentExp = totalCurrentExp + food.affordExp - int.Parse(MyGameData.totalUpgradeData[stage /5 * 10 + levelUp - 1][3]);
			needExp = int.Parse(MyGameData.totalUpgradeData[stage /5 * 10 + levelUp][2]);
			affordExp = int.Parse(MyGameData.totalUpgradeData[stage /5 * 10 + levelUp][4]);
			// Stats grow by the per-level factor once per level gained; two levels at 1.1 multiply
			// by 1.21.
			attack = attack * Mathf.Pow(levelUp_atk, levelUp - level);
			itemHP = itemHP * Mathf.Pow(levelUp_hp, levelUp - level);

			level = levelUp;
		}
		else
		{
			Debug.Log("未升级，只增加经验");
			currentExp = currentExp + food.affordExp;
		}

		Debug.Log("levelUp_currentExp: " + currentExp);
		Debug.Log("===================eatFood_end=====================================");
	}

	public void printSelf()
	{
		Debug.Log("id: " + item_id);
		Debug.Log("name: " + name);
		Debug.Log("typeId: " + typeId);
		Debug.Log("star: " + star);
		Debug.Log("stage: " + stage);
		Debug.Log("level: " + level);
		Debug.Log("needExp: " + needExp);
		Debug.Log("currentExp: " + currentExp);
		Debug.Log("totalExp: " + totalExp);
		Debug.Log("affordExp: " + affordExp);

		Debug.Log("itemHP: " + itemHP);
		Debug.Log("power: " + power);
		Debug.Log("attack: " + attack);
	}
}
