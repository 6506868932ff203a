// The arena's jobs (B1..B10 of JOBS.md) and the combat rules they rest on, through the car kept from the garage.
using UnityEngine;
using Xunit;

/// <summary>
/// Tests read state straight from the game's statics (AssembleCenter, BattleControlCenter,
/// MyGameData) and drive input through run; a test that builds a second arena calls
/// EngineDriver.reset() before it. Time steps 0.02 s a frame, so waits below are counted in frames:
/// 50 frames is one second.
/// </summary>
public class ArenaTests : Harness
{
	/// <summary>
	/// Prefix of the battle HUD's object paths; the button, label and sprite paths below are
	/// appended to it.
	/// </summary>
	const string hud = "UI Root/Container/UI_zhanDou/";

	/// <summary>
	/// Read through AssembleCenter on each use, not kept, so after EngineDriver.reset() and a new
	/// arena these name the new cars.
	/// </summary>
	static GameObject player { get { return AssembleCenter.player; } }
	static GameObject enemy { get { return AssembleCenter.enemy; } }
	static CarFightData fight(GameObject car) { return car.GetComponent<CarFightData>(); }

	/// <summary>The arena with slot 0 redesigned in the garage: a fitting on hole 2 (or none) and these weapons on holes 3..5 (-1 none).</summary>
	void arenaWith(int fitting, params int[] weapons)
	{
		garage();
		BluePrint slot = AssembleCenter.bluePrint[0];
		// Hole 2 is pointed at index 0 of the fitting list, where the newly added fitting is
		// expected to sit.
		if (fitting >= 0)
		{
			PlayerItemData part = new PlayerItemData(0, fitting, 0);
			items.playerFittingInfoList.Add(part);
			slot.setItemID(2, 0);
		}
		// Holes 3, 4 and 5 take weapons[0], [1] and [2]; a missing or negative entry clears both
		// the item and the weapon type, so arenaWith(-1) leaves all three holes empty.
		for (int i = 0; i < 3; i++)
		{
			int typeId = i < weapons.Length ? weapons[i] : -1;
			if (typeId < 0)
			{
				slot.setItemID(3 + i, -1);
				slot.setWeaponTypeID(3 + i, -1);
				continue;
			}
			// Each weapon gets the list's current count as its first argument, which is its index
			// once added, and the hole points at that same index, so two weapons of one type stay
			// separate entries.
			PlayerItemData weapon = new PlayerItemData(items.playerWeaponInfoList.Count, typeId, 0);
			items.playerWeaponInfoList.Add(weapon);
			slot.setItemID(3 + i, items.playerWeaponInfoList.Count - 1);
		}
		// The garage's test button starts the match; one frame later the arena scene must already
		// be loaded.
		run("tap UI Root/Container/test");
		frames(1);
		Assert.Equal("changJing_leiTai", Application.loadedLevelName);
	}

	/// <summary>A weapon's hitting part, as the factory makes it, put on the target's body for the next physics step.</summary>
	static GameObject strike(GameObject target, string tag, float damage)
	{
		GameObject hit = new GameObject(tag);
		// A trigger box, so it can overlap the body without being pushed away by it.
		hit.AddComponent<BoxCollider>().isTrigger = true;
		// The tag names the weapon kind, and the rules below pick the effect by it: flame, hammer,
		// claw or fist.
		hit.tag = tag;
		weaponControl weapon = hit.AddComponent<weaponControl>();
		weapon.setDamage(damage);
		// Layer 10 is the player's layer (asserted in B1), so the hit counts as coming from the
		// player's side.
		weapon.setLayer(10);
		weapon.setBattleID();
		hit.transform.position = target.transform.Find("car/body").position;
		return hit;
	}

	/// <summary>
	/// Moves the hit far off instead of destroying it, which ends the contact while leaving the
	/// object for later checks.
	/// </summary>
	static void away(GameObject hit) { hit.transform.position = new Vector3(500, 500, 500); }

	[Fact]
	public void B1_startSetsUpBothCarsAndCountsDownToPlay()
	{
		// No fitting and all three weapon holes empty, so neither car is hurt during the
		// countdown.
		arenaWith(-1);
		Assert.Equal(10, fight(player).layer);
		Assert.Equal(AssembleCenter.currentCarHp, fight(player).hp);
		Assert.Equal(AssembleCenter.currentCarHp, BattleControlCenter.playerTotalHp);
		Assert.NotNull(player.GetComponent<MyCarControler>());
		Assert.NotNull(player.transform.Find("shadow").GetComponent<MyShadowControl>());
		Assert.Equal("enemy", enemy.name);
		Assert.NotNull(enemy.transform.Find("car/body"));
		Assert.NotNull(enemy.transform.Find("shadow"));
		Assert.Equal(9, fight(enemy).layer);
		Assert.NotNull(enemy.GetComponent<AIControler>());
		// allCars holds exactly the two cars, the player first.
		Assert.Equal(new object[] { player, enemy }, BattleControlCenter.allCars.ToArray());

		// Checks are timed by total frames: at 124 (2.48 s) the countdown shows UI_GO_3 and the
		// clock still reads 02:00; by 204 play has begun and the countdown sprite is off; at 255
		// the clock reads 01:58.
		UISprite go = at<UISprite>(hud + "daojishi");
		Assert.Equal(BattleControlCenter.GameState.preGame, BattleControlCenter.myGameState);
		Assert.Equal("UI_GO_1", go.spriteName);
		frames(124);
		Assert.Equal("UI_GO_3", go.spriteName);
		Assert.Equal("02:00", at<UILabel>(hud + "gameTime/timeLabel").text);
		frames(80);
		Assert.Equal(BattleControlCenter.GameState.onGame, BattleControlCenter.myGameState);
		Assert.False(go.enabled);
		frames(51);
		Assert.Equal("01:58", at<UILabel>(hud + "gameTime/timeLabel").text);
	}

	[Fact]
	public void B2_joystickDrivesAndTurnsTheCar()
	{
		arenaOnGame();
		// The computer car, driving at the player, is held out of the way.
		enemy.SetActive(false);
		Vector3 start = player.transform.position;
		// "0 1" pushes the stick straight ahead, which the checks below read as motion along +z.
		run("joystick 0 1");
		frames(50);
		Assert.True(player.rigidbody.velocity.z > 5);
		Assert.True(player.transform.position.z > start.z + 3);
		Assert.All(AssembleCenter.wheelsSelf, wheel => Assert.Single(wheel.GetComponents<WheelControler>()));
		// The first wheel's child must have turned away from identity, i.e. the wheel spins while
		// driving.
		Assert.NotEqual(Quaternion.identity, AssembleCenter.wheelsSelf[0].transform.GetChild(0).localRotation);

		// A sideways stick held for 100 frames must leave the car facing roughly +x, a yaw between
		// 60 and 120 degrees.
		run("joystick 1 0");
		frames(100);
		float yaw = player.transform.eulerAngles.y;
		Assert.InRange(yaw, 60, 120);

		MyCarControler car = player.GetComponent<MyCarControler>();
		// Lifted to y 25, the car must be back within one frame at its bornPos, inside 0.5
		// horizontally and 2 vertically.
		player.transform.position = new Vector3(0, 25, 0);
		frames(1);
		Assert.True(new Vector2(player.transform.position.x - car.bornPos.x, player.transform.position.z - car.bornPos.z).magnitude < 0.5f);
		Assert.InRange(player.transform.position.y, car.bornPos.y - 2, car.bornPos.y + 2);
	}

	[Fact]
	public void B3_partsWorkEveryPhysicsStep()
	{
		arena();
		GameObject flail = AssembleCenter.CarComponents[4].getGameObject();
		Quaternion flailTurn = flail.transform.localRotation;
		GameObject saw = AssembleCenter.CarComponents[3].getGameObject();
		// After 75 frames (1.5 s) a cannon shell must be flying along +z faster than 20 with
		// gravity off, the flail must have turned and the saw's animation must be playing.
		frames(75);
		GameObject shell = GameObject.Find("cannon_bullet");
		Assert.NotNull(shell);
		Assert.True(shell.rigidbody.velocity.z > 20);
		Assert.False(shell.rigidbody.useGravity);
		Assert.NotEqual(flailTurn, flail.transform.localRotation);
		Assert.True(saw.animation.isPlaying);
		frames(80);
		// The third argument is xUnit's decimal places, so the flail part must sit at local y -7
		// to three places after 155 frames.
		Assert.Equal(-7, flail.transform.Find("wuQi_lunChui_1_part2/wuQi_lunChui_1_part2_b").localPosition.y, 3);
	}

	[Fact]
	public void B4_skillButtonRaisesTheShieldOnceAndCoolsDown()
	{
		// Fitting type 10 gives the shield button peiJian_qiZhongQi_1 with a 6 s cooldown.
		arenaWith(10);
		string path = hud + "peiJian_qiZhongQi_1";
		UI_battleButton button = at<UI_battleButton>(path);
		Assert.True(button.gameObject.activeSelf);
		Assert.Equal("UI_zhanDou_anNiu_huDun_1", button.iconSprite.spriteName);
		Assert.Equal(6, button.cdTime);
		// 205 frames is just past the 204 by which B1 finds play started, so the press is taken.
		frames(205);
		run("press " + path);
		Assert.Equal(1, button.cdSprite.fillAmount);
		frames(1);
		run("release " + path);
		Assert.True(fight(player).isOnHuDun);
		Assert.Contains(CarFightData.buff.onHuDun, fight(player).buffs.ToArray());
		// 150 frames is 3 s of the 6 s cooldown, so the fill is about 0.5; the 0.45..0.52 band
		// allows a frame or two of offset. The shield is already off by then.
		frames(150);
		Assert.False(fight(player).isOnHuDun);
		Assert.DoesNotContain(CarFightData.buff.onHuDun, fight(player).buffs.ToArray());
		Assert.InRange(button.cdSprite.fillAmount, 0.45f, 0.52f);
		// 302 frames after the press is 6.04 s, just past the cooldown.
		frames(151);
		Assert.True(button.buttonCanBeUsed);
	}

	[Fact]
	public void B4_onASmallPhoneTheShieldEffectShowsOnlyWhileTheShieldIsOn()
	{
		// Set before the arena is built so the small-phone shield effect is the one created.
		MyGameData.isSmallPhone = true;
		arenaWith(10);
		frames(205);
		GameObject effect = find("player/teXiao_huDun_xiaoY(Clone)");
		Assert.False(effect.activeSelf);
		for (int press = 0; press < 2; press++)
		{
			run("tap " + hud + "peiJian_qiZhongQi_1");
			Assert.True(effect.activeSelf);
			// 310 frames is 6.2 s, past the 6 s cooldown, so the second tap in the loop is
			// accepted and shows the effect again.
			frames(310);
			Assert.False(effect.activeSelf);
		}
	}

	[Fact]
	public void Rule_eachSkillPartActsOnceOnAPress()
	{
		// The claw's hook flies out, catches the computer car on its way and is gone after a second.
		arenaWith(9);
		// Fitting 9 is the claw; two frames after the press its hook must already be over 5 units
		// ahead of the player in z.
		frames(205);
		run("press " + hud + "peiJian_jiXieZhua_1");
		frames(2);
		GameObject hook = GameObject.Find("peiJian_jiXieZhua_1_bullet(Clone)");
		Assert.True(hook.transform.position.z > player.transform.position.z + 5);
		bool caught = false;
		// The catch may last only some frames, so it is ORed over 50 frames (one second) instead
		// of read once.
		for (int i = 0; i < 50; i++)
		{
			frames(1);
			caught |= fight(enemy).isBeenCatched;
		}
		Assert.True(caught);
		Assert.True(hook == null);

		// The booster pushes the car on in the rocket state, then lets it slow down.
		EngineDriver.reset();
		arenaWith(8);
		frames(205);
		// The computer car is disabled so nothing stops the booster's push.
		enemy.SetActive(false);
		run("press " + hud + "peiJian_tuiJinQi_1");
		frames(2);
		Assert.Equal(MyCarControler.CarState.rocket, MyCarControler.carState);
		frames(20);
		Assert.Equal(MyCarControler.CarState.slowDown, MyCarControler.carState);
		// 22 frames after the press the state has gone from rocket to slowDown with speed still
		// above 30.
		Assert.True(player.rigidbody.velocity.z > 30);

		// The shovel's blade sweeps down and back up once.
		EngineDriver.reset();
		arenaWith(7);
		frames(205);
		// The fitting sits on hole 2, so CarComponents[2] is the shovel.
		Transform blade = AssembleCenter.CarComponents[2].getGameObject().transform.Find("peiJian_chanZi_1_part2");
		run("press " + hud + "peiJian_chanZi_1");
		frames(8);
		// eulerAngles runs 0..360, so 270..330 is the blade tipped 30 to 90 degrees down after 8
		// frames.
		Assert.InRange(blade.localEulerAngles.x, 270, 330);
		frames(40);
		// After 48 frames the blade is back near 0 and must stay still for 20 more, proving one
		// sweep per press.
		Quaternion rest = blade.localRotation;
		Assert.InRange(blade.localEulerAngles.x, 0, 10);
		frames(20);
		Assert.Equal(rest, blade.localRotation);
	}

	[Fact]
	public void B5_aShellOnTheComputerCarTakesItsDamage()
	{
		arena();
		CarFightData target = fight(enemy);
		float hp = target.hp;
		// Waits up to 200 frames for the first hp change, which must be exactly one 30-point
		// shell, with the shell gone and its effect left.
		for (int i = 0; i < 200 && target.hp == hp; i++) frames(1);
		Assert.Equal(hp - 30, target.hp);
		Assert.Null(GameObject.Find("cannon_bullet"));
		Assert.NotNull(GameObject.Find("cannon_bullet_effect"));
	}

	[Fact]
	public void B6_hpBarsShowTheCarsHpAndHideAtZero()
	{
		arenaWith(-1);
		// Half the player's total hp must show as a 0.5 fill on the HUD bar.
		fight(player).hp = BattleControlCenter.playerTotalHp / 2;
		frames(1);
		Assert.Equal(0.5f, at<UISprite>(hud + "UI_zhanDou_xueTiao/blood_red").fillAmount, 3);

		// The computer car's own bar, which must follow it on screen.
		GameObject bar = find("UI Root/car_hp_ui_1");
		fight(enemy).hp = fight(enemy).totalHp / 4;
		frames(20);
		Assert.Equal(0.25f, bar.transform.Find("car_hp_ui_red1").GetComponent<UISprite>().fillAmount, 3);
		// 400 is half of the stub Screen's default width of 800, turning a screen x into one
		// measured from the centre; the bar must be within 15 of the point 5 units above the car.
		Vector3 screen = Camera.main.WorldToScreenPoint(enemy.transform.position + new Vector3(0, 5, 0));
		Assert.InRange(bar.transform.localPosition.x, screen.x - 400 - 15, screen.x - 400 + 15);
		Assert.True(bar.activeSelf);
		fight(enemy).hp = 0;
		frames(1);
		Assert.False(bar.activeSelf);
	}

	[Fact]
	public void Rule_theComputerCarsHpSumsItsBodyAndWheels()
	{
		arena();
		CarFightData data = fight(enemy);
		Assert.Equal(data.totalHp, data.hp);
		// The wheels' kind is named by their holders; the body and the stage were drawn, so one
		// pair of them must give a sum whose table band holds the hp.
		int wheelType = -1, wheels = 0;
		// Counts the body's children whose name matches a part row of kind "1" and keeps that
		// part's type id.
		foreach (Transform part in enemy.transform.Find("car"))
			for (int id = 0; id < MyGameData.totalCompData.Length; id++)
				if (part.name == MyGameData.totalCompData[id][1] && MyGameData.getKindByTyoeId(id) == "1") { wheelType = id; wheels++; }
		bool matched = false;
		// Tries every stage 0..4 and every sample body with the same wheel count, since the drawn
		// pair is not known.
		for (int stage = 0; stage < 5; stage++)
			foreach (CarBodyInfo body in BluePrintControl.carBodyInfoSample)
			{
				if (body.getHoleNumOfWheel() != wheels) continue;
				// Body rows run 15 per body type, one per stage, so body type 2 at stage 3 is row
				// 33.
				string[] bodyRow = MyGameData.totalBodyItemData[body.getBodyTtypeID() * 15 + stage];
				// Wheel rows run 15 per type starting from type 5, except type 28, which starts at
				// row 30: type 6 at stage 2 is row 17, type 28 at stage 0 is row 30.
				string[] wheelRow = MyGameData.totalWheelItemData[(wheelType == 28 ? 30 : (wheelType - 5) * 15) + stage];
				float body0 = number(bodyRow[7]), bodyRan = number(bodyRow[8]), wheel0 = number(wheelRow[3]), wheelRan = number(wheelRow[4]);
				// Each base is spread by its random fraction: body 100 at 0.1 plus four wheels of
				// 20 at 0.1 gives 90 + 72 = 162 to 110 + 88 = 198.
				float low = body0 * (1 - bodyRan) + wheels * wheel0 * (1 - wheelRan), high = body0 * (1 + bodyRan) + wheels * wheel0 * (1 + wheelRan);
				// The 0.01 margin allows float rounding at the band's edges.
				matched |= data.totalHp > low - 0.01f && data.totalHp < high + 0.01f;
			}
		Assert.True(matched);
	}

	[Fact]
	public void B7_destroyedCarsBreakApartAndEndTheMatch()
	{
		arenaOnGame();
		// At zero hp the computer car must within 10 frames end the match as a win, lose its AI
		// and all children, and leave a body with a Rigidbody in the pool.
		fight(enemy).hp = 0;
		frames(10);
		Assert.Equal(BattleControlCenter.GameState.win, BattleControlCenter.myGameState);
		Assert.Empty(BattleControlCenter.ai_gameObjects);
		Assert.Null(enemy.GetComponent<AIControler>());
		Assert.Equal(0, enemy.transform.childCount);
		Assert.NotNull(BattleControlCenter.pool.transform.Find("body").GetComponent<Rigidbody>());

		EngineDriver.reset();
		arenaOnGame();
		// wudiMethod keeps the match going while the player's hp is 0; once it is cleared, the
		// loss comes on the next frame.
		BattleControlCenter.wudiMethod = true;
		fight(player).hp = 0;
		frames(5);
		Assert.Equal(BattleControlCenter.GameState.onGame, BattleControlCenter.myGameState);
		BattleControlCenter.wudiMethod = false;
		frames(1);
		Assert.Equal(BattleControlCenter.GameState.lose, BattleControlCenter.myGameState);
		Assert.Same(BattleControlCenter.pool.transform, player.transform.parent);
		Assert.Null(player.transform.Find("car"));
	}

	[Fact]
	public void B8_pauseHoldsTheCarAndExitReturnsToTheGarage()
	{
		arenaOnGame();
		// Set to test so the switch to edit after exiting can be seen.
		MyGameData.currentScreen = MyScreen.test;
		run("joystick 0 1");
		frames(20);
		run("tap " + hud + "pause");
		Assert.Equal(BattleControlCenter.GameState.pasued, BattleControlCenter.myGameState);
		Assert.True(find("UI Root/Container/DialogPause").activeSelf);
		Assert.True(find("UI Root/Container/diban").activeSelf);
		frames(10);
		// After driving, the pause must hold the car at initPos with zero velocity.
		Assert.Equal(MyCarControler.initPos, player.transform.position);
		Assert.Equal(Vector3.zero, player.rigidbody.velocity);

		run("tap UI Root/Container/DialogPause/backToGame");
		Assert.Equal(BattleControlCenter.GameState.onGame, BattleControlCenter.myGameState);
		frames(10);
		Assert.False(find("UI Root/Container/DialogPause").activeSelf);

		run("tap " + hud + "pause");
		frames(1);
		run("tap UI Root/Container/DialogPause/options");
		Assert.True(find("UI Root/Container/option").activeSelf);
		// Exit goes through scene_loading, where the player is gone, to scene_main within 60 more
		// frames.
		run("tap UI Root/Container/DialogPause/exit");
		frames(1);
		Assert.Equal("scene_loading", Application.loadedLevelName);
		Assert.True(AssembleCenter.player == null);
		frames(60);
		Assert.Equal("scene_main", Application.loadedLevelName);
		Assert.Equal(MyScreen.edit, MyGameData.currentScreen);
	}

	[Fact]
	public void B9_camerasCircleThePlayerThenOrbitOrFollowIt()
	{
		arena();
		Transform camera = Camera.main.transform;
		// Offsets are taken from the player so the car's own motion does not count.
		Vector3 first = camera.position - player.transform.position;
		frames(50);
		Vector3 later = camera.position - player.transform.position;
		// The horizontal distance must stay the same to one decimal place while the camera swings
		// more than 10 degrees, still aimed at the player within 2 degrees.
		Assert.Equal(new Vector2(first.x, first.z).magnitude, new Vector2(later.x, later.z).magnitude, 1);
		Assert.True(Vector3.Angle(first, later) > 10);
		Assert.True(Vector3.Angle(camera.forward, -later) < 2);

		// By 210 frames the finger-controlled camera has taken over, parented to the player 10.9
		// high and level with it in x.
		frames(160);
		Assert.NotNull(camera.GetComponent<BattleCameraControlByFinger>());
		Assert.False(camera.GetComponent<PreBattleCamera>().enabled);
		Assert.Same(player.transform, camera.parent);
		Assert.Equal(10.9f, camera.position.y, 2);
		Assert.Equal(player.transform.position.x, camera.position.x, 2);

		EngineDriver.reset();
		garage();
		// The second test button starts a match in follow mode.
		run("tap UI Root/Container/test2");
		frames(210);
		Assert.True(BattleCameraControlByFinger.followMethod);
		camera = Camera.main.transform;
		// Follow mode places the camera 8.3 * 1.5 = 12.45 behind the car and 10 above it.
		Vector3 behind = player.transform.position - player.transform.forward * 8.3f * 1.5f;
		Assert.InRange(camera.position.z, behind.z - 0.1f, behind.z + 0.1f);
		Assert.InRange(camera.position.y, player.transform.position.y + 9.9f, player.transform.position.y + 10.1f);
	}

	[Fact]
	public void B10_groundWordsSwayAndTrianglesTurnUntilTheGameStarts()
	{
		arena();
		GroundEffect ground = find("GroundEffect").GetComponent<GroundEffect>();
		Quaternion turn = ground.sanjiao[0].rotation;
		frames(10);
		// The two words mirror each other: -10 and +10 times sin(3t) in local x.
		Assert.Equal(-10 * Mathf.Sin(3 * BattleControlCenter.totalTime), ground.battleCarWord[0].localPosition.x, 2);
		Assert.Equal(10 * Mathf.Sin(3 * BattleControlCenter.totalTime), ground.battleCarWord[1].localPosition.x, 2);
		Assert.NotEqual(turn, ground.sanjiao[0].rotation);

		// After play starts the words and triangles must stop moving.
		frames(200);
		Assert.True(BattleControlCenter.isGameStarted);
		Vector3 word = ground.battleCarWord[0].localPosition;
		turn = ground.sanjiao[0].rotation;
		frames(10);
		Assert.Equal(word, ground.battleCarWord[0].localPosition);
		Assert.Equal(turn, ground.sanjiao[0].rotation);
	}

	[Fact]
	public void Rule_flameBurnsOnForThreeSecondsAfterTheContact()
	{
		arenaWith(-1);
		CarFightData target = fight(enemy);
		// One frame of contact is enough to set the car on fire with the flame in the list of
		// current attackers.
		GameObject flame = strike(enemy, "ziDan_huoYanQiang_1", 30);
		frames(1);
		Assert.True(target.isOnFire);
		Assert.Single(target.fireListNowAttack);
		away(flame);
		frames(1);
		Assert.Empty(target.fireListNowAttack);
		float burning = target.hp;
		frames(100);
		Assert.True(target.isOnFire);
		// Burning takes 3 hp per 50 frames, so 100 frames cost 6 hp.
		Assert.Equal(burning - 100 * 3f / 50, target.hp, 2);
		// 160 frames after contact ends is 3.2 s, past the 3 s burn, after which hp must no longer
		// fall.
		frames(60);
		Assert.False(target.isOnFire);
		Assert.DoesNotContain(CarFightData.buff.onFire, target.buffs.ToArray());
		float burnt = target.hp;
		frames(10);
		Assert.Equal(burnt, target.hp);
	}

	[Fact]
	public void Rule_dizzyCatchAndPushWearOffAndShowTheirIcons()
	{
		arenaWith(-1);
		CarFightData target = fight(enemy);
		AIControler ai = enemy.GetComponent<AIControler>();
		float hp = target.hp;
		GameObject hammer = strike(enemy, "wuQi_zaChui_1", 10);
		frames(1);
		away(hammer);
		// The hammer's hit takes exactly its 10 damage and sets dizzy on both the fight data and
		// the AI.
		Assert.Equal(hp - 10, target.hp, 3);
		Assert.True(target.isOnDizzy && ai.dizzy);
		frames(1);
		// The dizzy icon appears a frame after the hit, as buff_0 of the car's bar.
		Assert.Equal(1, target.buffCount);
		Assert.Equal("UI_zhanDou_zhuangTai_xuanYun", find("UI Root/car_hp_ui_1/buffs/buff_0").GetComponent<UISprite>().spriteName);
		// Dizziness must be over 26 frames after the hit.
		frames(25);
		Assert.False(target.isOnDizzy || ai.dizzy);
		Assert.Equal(0, target.buffCount);

		GameObject hook = strike(enemy, "peiJian_jiXieZhua_1", 0);
		// The test adds the claw's control itself so the hit can record what it caught.
		zhuaZiControl claw = hook.AddComponent<zhuaZiControl>();
		frames(1);
		away(hook);
		Assert.True(target.isBeenCatched && ai.beCatch && claw.catchSth);
		Assert.Same(enemy.transform, claw.enemy);
		// Being caught raises no buff icon, and it must wear off within 102 frames (2.04 s).
		Assert.Equal(0, target.buffCount);
		frames(102);
		Assert.False(target.isBeenCatched || ai.beCatch);

		GameObject fist = strike(enemy, "wuQi_jiXieQuan_1", 5);
		// Placed 0.5 behind the body's centre, so the push sends the car along +z.
		fist.transform.position += new Vector3(0, 0, -0.5f);
		frames(1);
		away(fist);
		Assert.True(ai.beenPushed);
		frames(1);
		Assert.True(enemy.rigidbody.velocity.z > 1);
		// The push state must be over 31 frames after the hit.
		frames(29);
		Assert.False(ai.beenPushed);
	}

	[Fact]
	public void Rule_shieldBlocksDamageButNotTheDebuff()
	{
		arenaWith(-1);
		CarFightData target = fight(enemy);
		// Both the flag and the buff are set, as the skill itself does in B4.
		target.isOnHuDun = true;
		target.buffs.Add(CarFightData.buff.onHuDun);
		float hp = target.hp;
		GameObject hammer = strike(enemy, "wuQi_zaChui_1", 10);
		frames(1);
		away(hammer);
		GameObject flame = strike(enemy, "ziDan_huoYanQiang_1", 30);
		// Twenty frames of flame under the shield leave hp unchanged while dizzy and fire still
		// take hold.
		frames(20);
		Assert.Equal(hp, target.hp);
		Assert.True(target.isOnDizzy);
		Assert.True(target.isOnFire);
		away(flame);
		target.isOnHuDun = false;
		target.buffs.Remove(CarFightData.buff.onHuDun);
		// With the shield dropped, the burn that kept going now lowers hp.
		frames(10);
		Assert.True(target.hp < hp);
	}

	[Fact]
	public void Rule_skillCooldownIgnoresPressesOutsidePlayAndWhileCooling()
	{
		arenaWith(7);
		string path = hud + "peiJian_chanZi_1";
		UI_battleButton button = at<UI_battleButton>(path);
		// The shovel's cooldown is 1 s, which the 50-frame wait below covers exactly.
		Assert.Equal(1, button.cdTime);
		// A press during the countdown is ignored and does not use up the button.
		run("press " + path);
		Assert.False(UI_battleButton.buttonIsPressed);
		Assert.True(button.buttonCanBeUsed);
		run("release " + path);
		frames(205);
		// The tap starts the cooldown, so a press right after is ignored too.
		run("tap " + path);
		Assert.False(button.buttonCanBeUsed);
		run("press " + path);
		Assert.False(UI_battleButton.buttonIsPressed);
		run("release " + path);
		frames(50);
		Assert.True(button.buttonCanBeUsed);
		run("press " + path);
		Assert.True(UI_battleButton.buttonIsPressed);
	}

	[Fact]
	public void Rule_carStatesFollowTheJoystickAndSpeed()
	{
		arenaOnGame();
		enemy.SetActive(false);
		MyCarControler car = player.GetComponent<MyCarControler>();
		run("joystick 0 1");
		frames(2);
		Assert.Equal(MyCarControler.CarState.accelerate, car.getCarState());
		// Speed 31 counts as uniform motion and 20 as accelerating, so the switch lies between
		// them.
		player.rigidbody.velocity = new Vector3(0, 0, 31);
		frames(1);
		Assert.Equal(MyCarControler.CarState.uniformMotion, car.getCarState());
		player.rigidbody.velocity = new Vector3(0, 0, 20);
		frames(1);
		Assert.Equal(MyCarControler.CarState.accelerate, car.getCarState());

		// Releasing the stick slows the car, and it must reach stop within 200 frames.
		run("joystick off");
		frames(1);
		Assert.Equal(MyCarControler.CarState.slowDown, car.getCarState());
		for (int i = 0; i < 200 && car.getCarState() != MyCarControler.CarState.stop; i++) frames(1);
		Assert.Equal(MyCarControler.CarState.stop, car.getCarState());

		// A rocket state set by hand must not be replaced by joystick input over 10 frames.
		car.setCarState(MyCarControler.CarState.rocket);
		run("joystick 0 1");
		frames(10);
		Assert.Equal(MyCarControler.CarState.rocket, car.getCarState());
	}

	[Fact]
	public void Slip_pressLeftFromAnEarlierMatchDoesNotFireAtTheNextStart()
	{
		// A press flag left true as if from an earlier match must be cleared at the start and must
		// not raise the shield.
		UI_battleButton.buttonIsPressed = true;
		arenaWith(10);
		frames(3);
		Assert.False(UI_battleButton.buttonIsPressed);
		Assert.False(fight(player).isOnHuDun);
	}
}
