// Parts and designs (M1..M6 of JOBS.md) through their public calls, and the table rules they rest on.
using UnityEngine;
using Xunit;

/// <summary>
/// Most cases call MyGameData.initGame directly without a scene; M3 and M5 load the garage because
/// they need its designs.
/// </summary>
public class PartsTests : Harness
{
	/// <summary>
	/// The cases compare column 2 of these rows to needExp, column 4 to affordExp, and subtract
	/// column 3 when a level is gained.
	/// </summary>
	static string[] upgradeRow(int row) { return MyGameData.totalUpgradeData[row]; }

	/// <summary>
	/// A food item is a bare item with only affordExp set, the experience it gives when eaten.
	/// </summary>
	static PlayerItemData food(int exp)
	{
		PlayerItemData food = new PlayerItemData();
		food.affordExp = exp;
		return food;
	}

	[Fact]
	public void M1_newPartReadsItsTableRowAndSurvivesTheSavedLine()
	{
		// A device whose language writes decimals with a comma.
		System.Globalization.CultureInfo comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
		// A comma decimal and a dot group separator make any number parse that follows the current
		// culture misread the tables; Harness resets the culture for every case.
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		System.Globalization.CultureInfo.CurrentCulture = comma;
		// The tables are loaded after the culture change, so they are parsed under it.
		MyGameData.initGame();
		// Body rows come in groups of 15 per type: type 1, stage 2 reads row 1*15+2 = 17.
		string[] row = MyGameData.totalBodyItemData[1 * 15 + 2];
		PlayerItemData body = new PlayerItemData(4, 1, 2);
		Assert.Equal(row[1], body.name);
		Assert.Equal(2, body.star);
		// Power is either the column-3 or the column-4 value.
		Assert.Contains(body.power, new[] { int.Parse(row[3]), int.Parse(row[4]) });
		// HP is randomized within the column-7 base plus or minus the column-8 fraction; e.g. base
		// 100 and 0.1 give 90 to 110.
		Assert.InRange(body.itemHP, number(row[7]) * (1 - number(row[8])), number(row[7]) * (1 + number(row[8])));
		Assert.Equal(number(row[6]), body.levelUp_hp);

		row = MyGameData.totalWheelItemData[15 + 4];
		PlayerItemData tracks = new PlayerItemData(0, 6, 4);
		Assert.Equal(row[1], tracks.name);
		Assert.InRange(tracks.itemHP, number(row[3]) * (1 - number(row[4])), number(row[3]) * (1 + number(row[4])));
		// Wheel type 6 reads group 1 and wheel type 28 reads group 2, each group being 15 rows
		// long.
		Assert.Equal(number(MyGameData.totalWheelItemData[30 + 1][5]), new PlayerItemData(0, 28, 1).levelUp_hp);
		Assert.Equal(MyGameData.totalWheelItemData[30 + 1][1], new PlayerItemData(0, 28, 1).name);

		row = MyGameData.totalFittingItemData[(9 - 7) * 15 + 3];
		PlayerItemData claw = new PlayerItemData(0, 9, 3);
		Assert.Equal(row[1], claw.name);
		// Fitting rows start at type 7, and power is drawn from column 3 up to one less than
		// column 4.
		Assert.InRange(claw.power, int.Parse(row[3]), int.Parse(row[4]) - 1);
		Assert.Equal(number(row[5]), claw.levelUp_hp);

		row = MyGameData.totalWeaponItemData[(14 - 12) * 15 + 7];
		PlayerItemData gun = new PlayerItemData(2, 14, 7);
		// The item's name is its resource name, unlike the display name that the dialog shows.
		Assert.Equal("wuQi_dianCiPao_1", gun.name);
		Assert.Equal(number(row[5]), gun.attack);
		Assert.Equal(number(row[8]), gun.levelUp_atk);
		Assert.Equal(int.Parse(upgradeRow(10)[2]), gun.needExp);
		Assert.Equal(int.Parse(upgradeRow(10)[4]), gun.affordExp);

		gun.setLock(true);
		string line = gun.makeToString();
		PlayerItemData back = PlayerItemData.readItemData(line);
		// Saving a locked item and reading it back must give the same line and every field
		// unchanged.
		Assert.Equal(line, back.makeToString());
		Assert.Equal(new object[] { 2, "wuQi_dianCiPao_1", 14, 3, 2, 7, gun.power, gun.attack, gun.levelUp_atk, true },
			new object[] { back.item_id, back.name, back.typeId, back.type, back.star, back.stage, back.power, back.attack, back.levelUp_atk, back.isLocked });

		gun.setEaten();
		// An eaten item is saved as the literal "eaten" and read back with the flag set.
		Assert.Equal("eaten", gun.makeToString());
		Assert.True(PlayerItemData.readItemData("eaten").isEaten);
	}

	[Fact]
	public void M2_eatFoodRaisesALevelOrOnlyAddsExperience()
	{
		MyGameData.initGame();
		PlayerItemData spear = new PlayerItemData(0, 12, 0);
		float attack = spear.attack;
		// 25 experience raises the level from 0 to 1; the rest stays as current experience and
		// attack is multiplied by levelUp_atk once.
		spear.eatFood(food(25));
		Assert.Equal(1, spear.level);
		Assert.Equal(25 - int.Parse(upgradeRow(0)[3]), spear.currentExp);
		Assert.Equal(int.Parse(upgradeRow(1)[2]), spear.needExp);
		Assert.Equal(int.Parse(upgradeRow(1)[4]), spear.affordExp);
		Assert.Equal(attack * spear.levelUp_atk, spear.attack, 3);

		PlayerItemData other = new PlayerItemData(0, 12, 0);
		// 10 experience is not enough for a level and only adds to current experience.
		other.eatFood(food(10));
		Assert.Equal(0, other.level);
		Assert.Equal(10, other.currentExp);
		Assert.Equal(attack, other.attack);
	}

	[Fact]
	public void Rule_eatFoodStopsAtLevelNine()
	{
		MyGameData.initGame();
		PlayerItemData spear = new PlayerItemData(0, 12, 0);
		// Level stops at 9 and only the level-8 cumulative need is taken off, so the surplus is
		// kept.
		spear.eatFood(food(5000));
		Assert.Equal(9, spear.level);
		Assert.Equal(5000 - int.Parse(upgradeRow(8)[3]), spear.currentExp);
		Assert.Equal(int.Parse(upgradeRow(9)[2]), spear.needExp);
		// From level 1 the experience already had counts on top of the level's cumulative need.
		spear.eatFood(food(40));
		Assert.Equal(9, spear.level);
		Assert.Equal(5040 - int.Parse(upgradeRow(8)[3]), spear.currentExp);
	}

	[Fact]
	public void M3_headInsertRenumbersWeaponsAndShiftsTheDesigns()
	{
		garage();
		PlayerItemData gatling = new PlayerItemData(9, 18, 0);
		// The same object goes first in the list; every weapon's item_id is renumbered to match
		// its index.
		items.addPlayerItemDataToListFromHead(ref gatling, 3);
		Assert.Same(gatling, items.playerWeaponInfoList[0]);
		for (int i = 0; i < 4; i++) Assert.Equal(i, items.playerWeaponInfoList[i].item_id);
		BluePrint slot = AssembleCenter.bluePrint[0];
		// Only weapon holes shift by one (1, 2, 3); wheel holes keep 0 and 1 and the empty hole
		// stays -1.
		Assert.Equal(new[] { 0, 1, -1, 1, 2, 3 }, new[] { slot.getItemID(0), slot.getItemID(1), slot.getItemID(2), slot.getItemID(3), slot.getItemID(4), slot.getItemID(5) });
		Assert.Equal(new[] { 22, 25, 26 }, new[] { slot.getWeaponTypeID(3), slot.getWeaponTypeID(4), slot.getWeaponTypeID(5) });
		Assert.Same(slot, AssembleCenter.currentBluePrint);
		// The shifted design is saved at once: field 4 of the '|'-split pref is the comma list of
		// item ids.
		Assert.Equal("0,1,-1,1,2,3", PlayerPrefs.GetString("bluePrint0").Split('|')[4]);
	}

	[Fact]
	public void M4_bodyInfoIsMadeFromHoleDataAndReadBack()
	{
		MyGameData.initGame();
		string[][] tanKe = BluePrintControl.readholesStringData((int)MyGameData.BodyType.tanke);
		Assert.Equal(13, tanKe.Length);
		Assert.All(tanKe, row => Assert.Equal(29, row.Length));
		// An unknown body type 99 still returns a table of 19 rows.
		Assert.Equal(19, BluePrintControl.readholesStringData(99).Length);

		// Five holes: 2 wheel, 1 fitting, 2 weapon; the weapon holes take keys 4 and 9.
		CarBodyInfo five = BluePrintControl.createCarBodyInfo(0, 0, 0, 4, 9);
		Assert.Equal(new[] { 5, 2, 1, 2 }, new[] { five.getHoleNum(), five.getHoleNumOfWheel(), five.getHoleNumOfFitting(), five.getHoleNumOfWeapon() });
		// A hole row's first cell holds position then rotation, as six comma-separated numbers.
		string[] hole = tanKe[4][0].Split(',');
		Assert.Equal(new Vector3(number(hole[0]), number(hole[1]), number(hole[2])), five.getLocalPos(3));
		Assert.Equal(new Vector3(number(hole[3]), number(hole[4]), number(hole[5])), five.getLocalRotation(3));
		Assert.Equal(new[] { 4, 9 }, new[] { five.getHoloKey(3), five.getHoloKey(4) });
		// Hole types follow the hole order: wheels 1, 1, then fitting 2, then weapons 3, 3.
		Assert.Equal(new[] { 1, 1, 2, 3, 3 }, five.getAllholoType());

		// This overload takes the weapon keys explicitly; the last hole, index 5, reads row 14 of
		// body type 2's table.
		CarBodyInfo six = BluePrintControl.createCarBodyInfo(3, 2, 0, 6, 2, 1, 3, new[] { 1, 7, 14 });
		Assert.Equal(3, six.getHoleNumOfWeapon());
		Assert.Equal(14, six.getHoloKey(5));
		hole = BluePrintControl.readholesStringData(2)[14][0].Split(',');
		Assert.Equal(new Vector3(number(hole[0]), number(hole[1]), number(hole[2])), six.getLocalPos(5));

		CarBodyInfo back = CarBodyInfo.createCarBodyInfo(six.dataInString);
		Assert.Equal(new[] { 3, 2, 6, 2, 1, 3 }, new[] { back.getBodyItemID(), back.getBodyTtypeID(), back.getHoleNum(), back.getHoleNumOfWheel(), back.getHoleNumOfFitting(), back.getHoleNumOfWeapon() });
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(six.getLocalPos(i), back.getLocalPos(i));
			Assert.Equal(six.getLocalRotation(i), back.getLocalRotation(i));
			Assert.Equal(six.getHoloKey(i), back.getHoloKey(i));
			Assert.Equal(six.getHoloType(i), back.getHoloType(i));
		}
		// The rebuilt info shares the cached hole table rather than holding a copy.
		Assert.Same(BluePrintControl.totalHolesStringData[2], back.getHolesStringData());
	}

	[Fact]
	public void Rule_setBodyHoleIDPicksEachWeaponFromItsHoleGroup()
	{
		MyGameData.initGame();
		// For each body type, the sizes of three consecutive hole groups; e.g. {3, 5, 5} gives ids
		// 0-2, 3-7 and 8-12.
		int[][] groups = { new[] { 3, 5, 5 }, new[] { 4, 4, 6 }, new[] { 7, 6, 6 }, new[] { 4, 3, 4 }, new[] { 4, 3, 4 } };
		for (int body = 0; body < 5; body++)
		{
			int[] g = groups[body];
			int total = g[0] + g[1] + g[2];
			// The picks are random, so each body is drawn 40 times.
			for (int draw = 0; draw < 40; draw++)
			{
				int[] three = BluePrintControl.setBodyHoleID(body, 3);
				Assert.InRange(three[0], 0, g[0] - 1);
				Assert.InRange(three[1], g[0], g[0] + g[1] - 1);
				Assert.InRange(three[2], g[0] + g[1], total - 1);
				int[] two = BluePrintControl.setBodyHoleID(body, 2);
				// Two picks come from two different groups, with the lower group first.
				Assert.True(group(g, two[0]) < group(g, two[1]));
				Assert.InRange(BluePrintControl.setBodyHoleID(body, 1)[0], 0, total - 1);
			}
		}
		// Body type 7 gives three zeros.
		Assert.Equal(new[] { 0, 0, 0 }, BluePrintControl.setBodyHoleID(7, 3));
	}

	/// <summary>
	/// Maps a hole id to its group; e.g. with {3, 5, 5}, id 4 falls in group 1.
	/// </summary>
	static int group(int[] g, int id) { return id < g[0] ? 0 : id < g[0] + g[1] ? 1 : 2; }

	[Fact]
	public void M5_designPropertiesSumThePartsAndAnEmptyDesignGivesZeros()
	{
		garage();
		PlayerItemData claw = new PlayerItemData(0, 9, 0);
		items.playerFittingInfoList.Add(claw);
		// The claw is index 0 of the fitting list, and hole 2 is the design's empty hole.
		AssembleCenter.currentBluePrint.setItemID(2, 0);
		AssembleCenter.upDataBluePrintProperty();
		PlayerItemData body = items.playerBodyInfoList[0];
		float hp = body.itemHP + items.playerWheelInfoList[0].itemHP + items.playerWheelInfoList[1].itemHP + claw.itemHP;
		float atk = 0;
		// Power adds wheels, fitting and weapons but leaves out the body, which is reported
		// separately.
		int power = items.playerWheelInfoList[0].power + items.playerWheelInfoList[1].power + claw.power;
		foreach (PlayerItemData weapon in items.playerWeaponInfoList)
		{
			atk += weapon.attack;
			power += weapon.power;
		}
		Assert.Equal(hp, AssembleCenter.currentCarHp, 3);
		Assert.Equal(atk, AssembleCenter.currentCarAtk, 3);
		Assert.Equal(power, AssembleCenter.currentCarPower);
		Assert.Equal(body.power, AssembleCenter.currentBodyPower);

		AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[1];
		AssembleCenter.upDataBluePrintProperty();
		// An empty design gives zero for all four totals.
		Assert.Equal(new float[] { 0, 0, 0, 0 }, new[] { AssembleCenter.currentCarHp, AssembleCenter.currentCarAtk, AssembleCenter.currentCarPower, AssembleCenter.currentBodyPower });
	}

	// A part as the car builders place it: under a car root that has its audio controller.
	static GameObject part(GameObject car, string name)
	{
		GameObject gob = (GameObject)Object.Instantiate(Resources.Load("lingjian/" + name));
		// Instantiate appends "(Clone)" to the name, so the name is reset to the resource name the
		// factory is given.
		gob.name = name;
		gob.transform.parent = car.transform;
		return gob;
	}

	static GameObject carRoot()
	{
		GameObject car = new GameObject("car");
		// Weapons take their CarAudioController from the car's children, as the gatling check
		// below asserts.
		GameObject audio = (GameObject)Object.Instantiate(Resources.Load("carAudioController"));
		audio.name = "carAudioController";
		audio.transform.parent = car.transform;
		return car;
	}

	[Fact]
	public void M6_factoryMakesEachPartWithItsCollidersTagsAndLayer()
	{
		MyGameData.initGame();
		GameObject car = carRoot();
		GameObject gob = part(car, "wuQi_jiaTeLin_1");
		CarComponent gatling = WeaponFactory.produceWeaponKind(car, 0, 18, 3, "wuQi_jiaTeLin_1", ref gob, 5, 10);
		Assert.IsType<Gatling>(gatling);
		// The last argument becomes the part's layer, 10 here; every leaf keeps a solid
		// MeshCollider.
		Assert.Equal(10, gob.layer);
		foreach (Transform t in gob.GetComponentsInChildren<Transform>())
		{
			if (t.childCount == 0) Assert.False(t.GetComponent<MeshCollider>().isTrigger);
		}
		Assert.Same(car.GetComponentInChildren<CarAudioController>(), gatling.carAudioController);

		gob = part(car, "wuQi_genZhongDaoDan_1");
		Assert.IsType<DaoDan>(WeaponFactory.produceWeaponKind(car, 0, 16, 3, "wuQi_genZhongDaoDan_1", ref gob, 5, 10));
		// The missile's first child gets a trigger collider instead.
		Assert.True(gob.transform.GetChild(0).GetComponent<MeshCollider>().isTrigger);

		gob = part(car, "wuQi_yuanJu_1");
		WeaponFactory.produceWeaponKind(car, 0, 21, 3, "wuQi_yuanJu_1", ref gob, 5, 9);
		Assert.All(gob.GetComponentsInChildren<Transform>(), t => Assert.Equal("wuQI_yuanJu_1", t.tag));

		gob = part(car, "wuQi_zaChui_1");
		CarComponent hammer = WeaponFactory.produceAIWeapon(car, 3, 24, 3, "wuQi_zaChui_1", ref gob);
		Assert.IsType<ZaChui>(hammer);
		// The AI variant takes no layer argument and puts the weapon and all its children on layer
		// 9.
		Assert.Equal(9, hammer.weaponlayer);
		Assert.All(gob.GetComponentsInChildren<Transform>(), t => Assert.Equal(9, t.gameObject.layer));
		Assert.All(gob.GetComponentsInChildren<Transform>(), t => Assert.Equal("wuQi_zaChui_1", t.tag));
		// The attack is that weapon's row k = (typeId - 12) * 15 + stage.
		float rowAttack = number(MyGameData.totalWeaponItemData[(24 - 12) * 15 + 3][5]);
		Assert.Equal(rowAttack, gob.GetComponentInChildren<weaponControl>().damage);
		// Guards against the attack being read from row 3, the stage alone without the type
		// offset.
		Assert.NotEqual(number(MyGameData.totalWeaponItemData[3][5]), rowAttack);

		gob = part(car, "wuQi_lunChui_1");
		WeaponFactory.produceAIWeaponFroChallenge(car, 3, 25, 3, "wuQi_lunChui_1", ref gob);
		// The challenge variant sets damage to 2 rather than reading the table.
		Assert.Equal(2, gob.GetComponentInChildren<weaponControl>().damage, 3);

		gob = part(car, "wuQi_zaChui_1");
		// An unknown name and a body resource both fall back to a plain CarComponent.
		Assert.Equal(typeof(CarComponent), WeaponFactory.produceWeaponKind(car, 0, 0, 0, "noSuchPart", ref gob, 0, 10).GetType());
		Assert.Equal(typeof(CarComponent), WeaponFactory.produceWeaponKind(car, 0, 0, 0, "cheShen_tanKe_1", ref gob, 0, 10).GetType());
	}
}
