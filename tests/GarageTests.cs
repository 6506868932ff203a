// The garage's jobs (scene_main), G1..G17 of JOBS.md, through the start's scene and commands.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Every case starts from the fresh engine and statics that Harness sets up. It loads the garage
/// with garage(), then drives it through start commands ("tap", "drag", "finger", "press",
/// "release") and EngineDriver frame steps. Checks read AssembleCenter's statics and the UI tree.
/// </summary>
public class GarageTests : Harness
{
	/// <summary>
	/// Path prefix for every garage widget the cases tap or read; the trailing slash lets a widget
	/// name be appended directly.
	/// </summary>
	const string container = "UI Root/Container/";

	/// <summary>
	/// Looks up a direct child of the assembled car by object name; a missing child gives null, as
	/// Transform.Find does.
	/// </summary>
	static Transform carChild(string name) { return AssembleCenter.car.transform.Find(name); }

	// Where a finger must be for the held part to sit over hole i's marker (touchDrag lifts it by 50).
	static Vector2 fingerOverHole(int i)
	{
		// Markers sit in UI-local units with the origin at screen centre, so on Harness's 800x480
		// screen adding 400 and 240 gives pixels; e.g. a marker at (-100, 50) needs a finger at
		// (300, 240).
		Vector3 marker = AssembleCenter.holo_ui[i].transform.localPosition;
		return new Vector2(marker.x + 400, marker.y + 240 - 50);
	}

	/// <summary>
	/// Both coordinates are printed with the invariant culture so the command always reads "finger
	/// &lt;what&gt; &lt;x&gt; &lt;y&gt;" with dot decimals, whatever culture a case has set.
	/// </summary>
	void finger(string what, Vector2 p) { run("finger " + what + " " + p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + p.y.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

	/// <summary>A finger put down at p and lifted there without moving: drops what is being dragged.</summary>
	void fingerDownAndUp(Vector2 p)
	{
		finger("down", p);
		finger("move", p);
		finger("up", p);
	}

	[Fact]
	public void G1_startBuildsSavesAndReadsBackTheStarterCar()
	{
		garage();
		Assert.Equal(29, MyGameData.totalCompData.Length);
		// Start writes the starter design to prefs at once, under the key "bluePrint0".
		Assert.True(PlayerPrefs.HasKey("bluePrint0"));
		BluePrint slot = AssembleCenter.bluePrint[0];
		Assert.Equal(0, slot.getBodyTypeID());
		// Holes 0 and 1 of the starter design record types 5 and 28, which are checked against the
		// built classes just below.
		Assert.Equal(new[] { 5, 28 }, new[] { slot.getWeaponTypeID(0), slot.getWeaponTypeID(1) });
		Assert.Equal(3, items.playerWeaponInfoList.Count);
		// Only slot 0 is filled on a fresh start; slots 1 and 2 stay empty designs.
		Assert.True(AssembleCenter.bluePrint[1].isEmpty && AssembleCenter.bluePrint[2].isEmpty);

		Assert.NotNull(carChild("body"));
		Transform wheels = carChild("lunTai_xiaoLunTai_1");
		// The wheel child named "2" is mirrored by a negative x scale and placed at x = -2.4
		// inside its wheel object.
		Assert.Equal(-1, wheels.Find("2").localScale.x);
		Assert.Equal(-2.4f, wheels.Find("2").localPosition.x, 3);
		Assert.IsType<XiaoLunTai>(AssembleCenter.CarComponents[0]);
		Assert.IsType<DaLunTai>(AssembleCenter.CarComponents[1]);
		Assert.IsType<DuanJu>(AssembleCenter.CarComponents[3]);
		Assert.IsType<Lunchui>(AssembleCenter.CarComponents[4]);
		Assert.IsType<Cannon>(AssembleCenter.CarComponents[5]);
		// The cannon object is placed exactly at the local position the design stores for hole 5.
		Assert.Equal(carChild("wuQi_jiaNongPao_1").localPosition, slot.getLocalPos(5));

		// Expected HP adds the body and the two wheels only; weapons add to attack instead, summed
		// over the whole weapon list.
		float hp = items.playerBodyInfoList[0].itemHP + items.playerWheelInfoList[0].itemHP + items.playerWheelInfoList[1].itemHP;
		float atk = 0;
		foreach (PlayerItemData weapon in items.playerWeaponInfoList) atk += weapon.attack;
		Assert.Equal(hp, AssembleCenter.currentCarHp, 3);
		Assert.Equal(atk, AssembleCenter.currentCarAtk, 3);
		Assert.Equal(3, AssembleCenter.currentCarPower);

		// A second start reads the saved designs and inventory back.
		EngineDriver.reset();
		// Clearing isInit makes the next garage load run the game initialization again, so values
		// must come back from the saved prefs rather than from statics left over from the first
		// load.
		MyGameData.isInit = false;
		garage();
		Assert.Equal(hp, AssembleCenter.currentCarHp, 3);
		// After the reload, hole 5 still points at weapon item 2, which is rebuilt as a Cannon.
		Assert.Equal(2, AssembleCenter.bluePrint[0].getItemID(5));
		Assert.IsType<Cannon>(AssembleCenter.CarComponents[5]);
	}

	[Fact]
	public void G2_pressingAnotherSlotRebuildsTheCarFromIt()
	{
		garage();
		// Slot 1 is empty, so pressing it clears the car without choosing a body.
		run("tap " + container + "save/save1");
		// The rebuild runs on the next frame, so state is checked only after one frame.
		frames(1);
		Assert.Equal(1, AssembleCenter.currentBluePrintNum);
		Assert.False(AssembleCenter.bodySelected);
		Assert.Equal(0, AssembleCenter.car.transform.childCount);
		// The pressed slot's texture is fully opaque and the other slots drop to 0.6.
		Assert.Equal(1, at<UITexture>(container + "save/save1").alpha);
		Assert.Equal(0.6f, at<UITexture>(container + "save/save0").alpha);

		// A drill borrows the cannon's mount but is built and recorded as itself.
		items.playerWeaponInfoList.Add(new PlayerItemData(3, 15, 0));
		// The weapon list held three items, so the added drill has index 3; hole 3 of design 0 now
		// points at it.
		AssembleCenter.bluePrint[0].setItemID(3, 3);
		// This button path is different from "save/save0" but selects the same slot.
		run("tap " + container + "chooseCar/save0");
		frames(1);
		Assert.Equal(0, AssembleCenter.currentBluePrintNum);
		Assert.Same(AssembleCenter.bluePrint[0], AssembleCenter.currentBluePrint);
		Assert.NotNull(carChild("body"));
		Assert.IsType<Cannon>(AssembleCenter.CarComponents[5]);
		Assert.IsType<DianZuan>(AssembleCenter.CarComponents[3]);
		// The component reports the drill's type 15, not the type of the cannon whose mount it
		// borrows.
		Assert.Equal(15, AssembleCenter.CarComponents[3].getTypeID());
		Assert.Equal(1, at<UITexture>(container + "save/save0").alpha);
	}

	[Fact]
	public void G3_clickingATypeTabSelectsAndLightsIt()
	{
		garage();
		// Tab ui_2 maps to Values.ItemType.cheshen.
		run("tap " + container + "itemType/ui_2");
		Assert.Equal(Values.ItemType.cheshen, UI_data.chooseItemType);
		// Only the chosen tab gets sprite _1, depth 3 and y = -42; the other three get sprite _2,
		// depth 2 and y = -48.
		for (int i = 1; i <= 4; i++)
		{
			UISprite tab = at<UISprite>(container + "itemType/ui_" + i);
			bool chosen = i == 2;
			Assert.Equal(chosen ? "UI_zhuangBeiXuanZe_1" : "UI_zhuangBeiXuanZe_2", tab.spriteName);
			Assert.Equal(chosen ? 3 : 2, tab.depth);
			Assert.Equal(chosen ? -42f : -48f, tab.transform.localPosition.y);
		}
	}

	[Fact]
	public void G4_partButtonSetsTheTypeAndABodysSample()
	{
		garage();
		run("tap " + container + "lingjian/3");
		Assert.Equal(3, AssembleCenter.currentTypeID);
		Assert.Same(BluePrintControl.carBodyInfoSample[3], AssembleCenter.movingCarBodyInfo);
		// A second part button changes the type id but leaves in place the body sample set by the
		// first press.
		run("tap " + container + "lingjian/14");
		Assert.Equal(14, AssembleCenter.currentTypeID);
		Assert.Same(BluePrintControl.carBodyInfoSample[3], AssembleCenter.movingCarBodyInfo);
	}

	[Fact]
	public void G5_dragWeaponOntoHoleMountsIt()
	{
		garage();
		// The "drag" command picks up inventory widget item_3_0; its type id 22 becomes the
		// current type.
		run("drag " + container + "main/item_3_0 1 1");
		Assert.NotNull(AssembleCenter.movingItem);
		Assert.Equal(22, AssembleCenter.currentTypeID);
		frames(1);
		Vector2 over = fingerOverHole(5);
		finger("down", over);
		finger("move", over);
		// The first finger move must bring the held item away from world height 1000.
		Assert.NotEqual(1000f, AssembleCenter.movingItem.transform.position.y);
		frames(1);
		// One frame over hole 5 sets the re-put flag, records hole 5 as the target and shows that
		// hole's preview object.
		Assert.True(AssembleCenter.isItemRePut);
		Assert.Equal(5, AssembleCenter.currentHoloNum);
		Assert.True(AssembleCenter.rePutItem[5].activeSelf);
		finger("up", over);
		frames(1);
		// Lifting the finger replaces the cannon on hole 5 with the held part, records type 22 and
		// item 0 in the design, and clears the held item.
		Assert.IsType<DuanJu>(AssembleCenter.CarComponents[5]);
		Assert.True(AssembleCenter.holoInfo[5].isAlreadyPut());
		Assert.Equal(22, AssembleCenter.currentBluePrint.getWeaponTypeID(5));
		Assert.Equal(0, AssembleCenter.currentBluePrint.getItemID(5));
		Assert.True(AssembleCenter.movingItem == null);

		// Dropped away from every hole, nothing is mounted.
		run("drag " + container + "main/item_3_2 1 1");
		frames(1);
		// (20, 20) is near the screen's bottom-left corner, away from every hole marker.
		finger("down", new Vector2(20, 20));
		finger("move", new Vector2(20, 20));
		frames(1);
		Assert.False(AssembleCenter.isItemRePut);
		finger("up", new Vector2(20, 20));
		frames(1);
		// Hole 5 keeps the part mounted earlier; the failed drop changes nothing.
		Assert.IsType<DuanJu>(AssembleCenter.CarComponents[5]);
		Assert.Equal(0, AssembleCenter.currentBluePrint.getItemID(5));
		Assert.True(AssembleCenter.movingItem == null);
	}

	[Fact]
	public void G6_dropBodyOnStageReplacesItAndEmptiesTheDesign()
	{
		garage();
		// The old body is kept so the case can later check whether it was replaced or destroyed.
		GameObject oldBody = AssembleCenter.body;
		run("drag " + container + "main/item_0_0 1 1");
		Assert.True(AssembleCenter.isMovingNewBody);
		// (700, 450) lies off the stage, so the body and its parts stay as they were.
		fingerDownAndUp(new Vector2(700, 450));
		frames(1);
		Assert.Same(oldBody, AssembleCenter.body);
		Assert.IsType<Cannon>(AssembleCenter.CarComponents[5]);

		run("drag " + container + "main/item_0_0 1 1");
		// The screen centre is on the stage, so this drop replaces the body.
		fingerDownAndUp(new Vector2(400, 240));
		frames(1);
		// Written as == null because Unity's overloaded equality reports a destroyed object as
		// null; Assert.Null would only check the C# reference.
		Assert.True(oldBody == null);
		Assert.NotNull(AssembleCenter.body);
		Assert.Equal("car", AssembleCenter.body.transform.parent.name);
		Assert.Null(GameObject.Find("player/car/wuQi_jiaNongPao_1"));
		// A new body clears every built part, and every hole of the design is reset to item -1.
		Assert.All(AssembleCenter.CarComponents, part => Assert.Null(part));
		BluePrint slot = AssembleCenter.bluePrint[0];
		// The held body sample becomes the body info of slot 0.
		Assert.Same(AssembleCenter.movingCarBodyInfo, slot.getCarBodyInfo());
		for (int i = 0; i < slot.getHoleNum(); i++) Assert.Equal(-1, slot.getItemID(i));
	}

	[Fact]
	public void Slip_partsPutOnASwappedBodyStayInTheSlotForTheTestDrive()
	{
		garage();
		run("drag " + container + "main/item_0_0 1 1");
		fingerDownAndUp(new Vector2(400, 240));
		frames(1);
		// The body swap is written into slot 0, which stays the current design.
		Assert.Same(AssembleCenter.bluePrint[0], AssembleCenter.currentBluePrint);

		run("drag " + container + "main/item_3_2 1 1");
		frames(1);
		Vector2 over = fingerOverHole(3);
		finger("down", over);
		finger("move", over);
		frames(1);
		finger("up", over);
		frames(1);
		// Item 2 is the weapon that G1 finds built as a Cannon on hole 5, so hole 3 now records
		// that item.
		Assert.Equal(26, AssembleCenter.bluePrint[0].getWeaponTypeID(3));
		Assert.Equal(2, AssembleCenter.bluePrint[0].getItemID(3));

		// The test button loads the arena after one frame, and the car rebuilt there carries the
		// part from hole 3.
		run("tap " + container + "test");
		frames(1);
		Assert.Equal("changJing_leiTai", Application.loadedLevelName);
		Assert.IsType<Cannon>(AssembleCenter.CarComponents[3]);
		Assert.NotNull(AssembleCenter.player.transform.Find("car/wuQi_jiaNongPao_1"));
	}

	[Fact]
	public void Slip_theFirstDragStepTurnsTheViewAlikeOnAnyScreen()
	{
		// Twice the default screen, so the 20 px move below covers the same fraction of the screen
		// as 10 px at 800x480.
		EngineDriver.setScreen(1600, 960);
		garage();
		// Finger drags turn the camera only on the edit screen that this button opens.
		run("tap " + container + "assemble");
		finger("down", new Vector2(800, 480));
		finger("move", new Vector2(800, 500));
		// As a 10 px drag at 800x480: the view tilts a little and does not spin.
		Assert.Equal(25, Camera.main.transform.eulerAngles.x, 2);
		Assert.Equal(225, Camera.main.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void Slip_markersFollowTheTurnedViewAfterABodyIsDroppedOffTheStage()
	{
		garage();
		run("tap " + container + "assemble");
		run("drag " + container + "main/item_0_0 1 1");
		// The body is dropped off the stage at (150, 250), so the car stays as it was before the
		// 60 px drag turns the view.
		fingerDownAndUp(new Vector2(150, 250));
		finger("down", new Vector2(400, 240));
		finger("move", new Vector2(460, 240));
		finger("up", new Vector2(460, 240));
		frames(1);
		for (int i = 0; i < AssembleCenter.holoNum; i++)
		{
			Vector3 screen = Camera.main.WorldToScreenPoint(AssembleCenter.holo_ob[i].transform.position);
			// Only x is compared: each marker must sit at its hole's screen x minus half the 800
			// px width.
			Assert.Equal(screen.x - 400, AssembleCenter.holo_ui[i].transform.localPosition.x, 2);
		}
	}

	[Fact]
	public void Slip_aGarageLoadWakesTheTypeTabsWithoutAnErrorOrAChange()
	{
		System.IO.TextWriter error = System.Console.Error;
		System.IO.StringWriter log = new System.IO.StringWriter();
		// Console.Error is captured during the load and restored in finally, so a failing load
		// cannot leave later cases writing into this buffer.
		System.Console.SetError(log);
		try { garage(); }
		finally { System.Console.SetError(error); }
		Assert.DoesNotContain("Exception", log.ToString());
		// The default tab stays chosen: tab 1 raised to -42 and tab 4 at -48, the chosen and
		// unchosen heights from G3.
		Assert.Equal(Values.ItemType.wuqi, UI_data.chooseItemType);
		Assert.Equal(-42, find(container + "itemType/ui_1").transform.localPosition.y);
		Assert.Equal(-48, find(container + "itemType/ui_4").transform.localPosition.y);
	}

	[Fact]
	public void G7_fingerDragTurnsTheCameraOnTheAssembleScreenOnly()
	{
		garage();
		Transform camera = Camera.main.transform;
		Vector3 start = camera.eulerAngles;
		finger("down", new Vector2(400, 240));
		finger("move", new Vector2(460, 240));
		finger("up", new Vector2(460, 240));
		// On the main screen a drag must leave every camera angle unchanged.
		Assert.Equal(start, camera.eulerAngles);

		run("tap " + container + "assemble");
		Assert.Equal(MyScreen.edit, MyGameData.currentScreen);
		finger("down", new Vector2(400, 240));
		finger("move", new Vector2(460, 240));
		// A 60 px sideways drag must change yaw by enough to differ at one decimal place.
		Assert.NotEqual(start.y, camera.eulerAngles.y, 1);
		for (int y = 260; y < 900; y += 40) finger("move", new Vector2(460, y));
		// A long downward sweep must keep pitch within 15 to 75 degrees, allowing 0.1 either side.
		Assert.InRange(camera.eulerAngles.x, 14.9f, 75.1f);
		for (int y = 900; y > -900; y -= 40) finger("move", new Vector2(460, y));
		// The sweep back up to y = -900 must stay within the same pitch range.
		Assert.InRange(camera.eulerAngles.x, 14.9f, 75.1f);
		finger("up", new Vector2(460, -900));
	}

	[Fact]
	public void G8_holeMarkersFollowTheCarAndShowOnlyFreeOrMatchingHoles()
	{
		garage();
		// Markers are placed during a frame, so one frame runs before they are read.
		frames(1);
		for (int i = 0; i < AssembleCenter.holoNum; i++)
		{
			Vector3 screen = Camera.main.WorldToScreenPoint(AssembleCenter.holo_ob[i].transform.position);
			Vector3 marker = AssembleCenter.holo_ui[i].transform.localPosition;
			// Each marker's local position is its hole's screen point minus the half-screen offset
			// (400, 240).
			Assert.Equal(screen.x - 400, marker.x, 2);
			Assert.Equal(screen.y - 240, marker.y, 2);
		}
		// With nothing held, filled holes 0 and 5 hide their markers and empty hole 2 shows its
		// marker.
		Assert.False(AssembleCenter.holo_ui[0].activeSelf);
		Assert.True(AssembleCenter.holo_ui[2].activeSelf);
		Assert.False(AssembleCenter.holo_ui[5].activeSelf);

		run("drag " + container + "main/item_3_0 1 1");
		frames(1);
		// While the weapon is held, exactly the holes from 3 up show a marker, including hole 5,
		// which already holds the cannon.
		for (int i = 0; i < AssembleCenter.holoNum; i++) Assert.Equal(i >= 3, AssembleCenter.holo_ui[i].activeSelf);
	}

	[Fact]
	public void G9_topBarShowsTheCountsAndOpensTheStore()
	{
		garage();
		MyGameData.cup = 3;
		MyGameData.money = 120;
		MyGameData.diamond = 5;
		// The flag is set beforehand so the case can see that opening the store clears it.
		Platform.featureViewShowing = true;
		// The labels refresh during a frame, so the counts are read after one frame.
		frames(1);
		Assert.Equal("3", at<UILabel>(container + "UI_up/cupNum").text);
		Assert.Equal("120", at<UILabel>(container + "UI_up/goldNum").text);
		Assert.Equal("5", at<UILabel>(container + "UI_up/diamondNum").text);
		Assert.Equal("FACTORY", at<UILabel>(container + "UI_up/upLebal").text);

		Transform uiCamera = find("UI Root/Camera").transform;
		run("tap " + container + "UI_up/gold");
		// The store is shown by moving the UI camera up to y = 5000; "back" returns it to 0.
		Assert.Equal(5000, uiCamera.localPosition.y);
		Assert.True(UI_up.isOnStore);
		Assert.True(find(container + "back").activeSelf);
		Assert.False(Platform.featureViewShowing);
		// The gold button opens the first goods tab at full alpha and dims the other tab to 0.6.
		Assert.Equal(1, at<UISprite>("UI Root/store/goodsType0").alpha);
		Assert.Equal(0.6f, at<UISprite>("UI Root/store/goodsType1").alpha);
		Assert.True(find("UI Root/store/goods0").activeSelf);
		Assert.False(find("UI Root/store/goods1").activeSelf);

		run("tap " + container + "back");
		Assert.Equal(0, uiCamera.localPosition.y);
		Assert.False(UI_up.isOnStore);
		Assert.False(find(container + "back").activeSelf);

		// The diamond button opens the store on the second goods list instead.
		run("tap " + container + "UI_up/diamond");
		Assert.True(find("UI Root/store/goods1").activeSelf);
		Assert.False(find("UI Root/store/goods0").activeSelf);
	}

	[Fact]
	public void G10_optionsToggleMusicAndSoundAndKeepTheChoice()
	{
		garage();
		string option = container + "option/";
		run("tap " + option + "music");
		Assert.False(MyGameData.MusicOn);
		Assert.Equal("OFF", at<UILabel>(option + "music/music_on_off").text);
		Assert.Equal("UI_yinYue_guanBi", at<UISprite>(option + "music/music_icon").spriteName);
		// With music off, every looping AudioSource on the controller is stopped.
		foreach (AudioSource source in AudioController.instance.gameObject.GetComponents<AudioSource>())
		{
			if (source.loop) Assert.False(source.isPlaying);
		}
		run("tap " + option + "music");
		Assert.True(MyGameData.MusicOn);
		Assert.Equal("ON", at<UILabel>(option + "music/music_on_off").text);
		// The looping source is taken to be the music player; after switching music back on, it
		// plays "m_main".
		AudioSource music = System.Array.Find(AudioController.instance.gameObject.GetComponents<AudioSource>(), s => s.loop);
		Assert.True(music.isPlaying);
		Assert.Equal("m_main", music.clip.name);

		run("tap " + option + "sound");
		Assert.False(MyGameData.SoundOn);
		Assert.Equal("OFF", at<UILabel>(option + "sound/sound_on_off").text);
		Assert.Equal("UI_yinXiao_guanBi", at<UISprite>(option + "sound/sound_icon").spriteName);

		run("tap " + option + "exit");
		// The options panel closes only after its closing animation, so the check waits 20 frames.
		frames(20);
		Assert.False(find(container + "option").activeSelf);

		// The next start reads the saved choice.
		EngineDriver.reset();
		MyGameData.isInit = false;
		// SoundOn is forced true in memory, so the false read back after the load must come from
		// the saved choice.
		MyGameData.SoundOn = true;
		garage();
		Assert.False(MyGameData.SoundOn);
		Assert.True(MyGameData.MusicOn);
		Assert.Equal("OFF", at<UILabel>(option + "sound/sound_on_off").text);
	}

	[Fact]
	public void G11_saleCountsDownAndItsButtonsCloseIt()
	{
		garage();
		frames(1);
		// After the first frame the sale countdown reads "02:59:59".
		Assert.Equal("02:59:59", at<UILabel>(container + "sales/daojishi").text);
		run("tap " + container + "sales/buy");
		frames(20);
		Assert.False(find(container + "sales").activeSelf);

		// The panel is switched back on together with its children so that the exit button can be
		// tested as well.
		find(container + "sales").SetActiveRecursively(true);
		run("tap " + container + "sales/exit");
		frames(20);
		Assert.False(find(container + "sales").activeSelf);
	}

	[Fact]
	public void G12_testDriveKeepsTheRebuiltCarAndLoadsTheArena()
	{
		garage();
		run("tap " + container + "save/save1");
		run("tap " + container + "test");
		// With the empty slot 1 chosen, the test button leaves scene_main loaded even after two
		// frames.
		frames(2);
		Assert.Equal("scene_main", Application.loadedLevelName);

		run("tap " + container + "save/save0");
		GameObject player = AssembleCenter.player;
		run("tap " + container + "test2");
		// The second test button sets camera type 1 before the arena loads.
		Assert.Equal(1, AssembleCenter.cameraType);
		frames(1);
		Assert.Equal("changJing_leiTai", Application.loadedLevelName);
		Assert.True(player != null);
		// The same player object survives the level load and is reused in the arena; != null uses
		// Unity's check that it was not destroyed.
		Assert.Same(player, AssembleCenter.player);
		Assert.NotNull(player.transform.Find("car/body"));
		Assert.IsType<Cannon>(AssembleCenter.CarComponents[5]);
	}

	[Fact]
	public void G13_dialogsShowThePartAndOpenAndClose()
	{
		garage();
		DialogItemShow show = at<DialogItemShow>(container + "DialogItemShow");
		// The arguments are item id, type id and stage, the order that PartsTests' read-back of
		// fields shows.
		PlayerItemData weapon = new PlayerItemData(0, 14, 7);
		show.setDialogByData(weapon);
		Assert.Equal("Rail Gun", show.itemName.text);
		Assert.Equal("wuQi_dianCiPao_2", show.itemIcon.spriteName);
		Assert.Equal("UI_gongJiLi_1", show.atkLife.spriteName);
		// Attack is shown truncated to an int.
		Assert.Equal("" + (int)weapon.attack, show.atkLifeNum.text);
		Assert.Equal("" + weapon.power, show.powerNum.text);
		Assert.Equal(new[] { false, true, true, true, false }, System.Array.ConvertAll(show.stars, s => s.gameObject.activeSelf));
		// With three stars lit, the star row sits at x = 0; with two stars lit, it moves to x =
		// 43.
		Assert.Equal(new Vector3(0, 23, 0), show.starTotal.localPosition);

		PlayerItemData body = new PlayerItemData(0, 2, 1);
		show.setDialogByData(body);
		Assert.Equal("UI_shengMingZhi_1", show.atkLife.spriteName);
		Assert.Equal("" + (int)body.itemHP, show.atkLifeNum.text);
		Assert.Equal(new[] { true, true, false, false, false }, System.Array.ConvertAll(show.stars, s => s.gameObject.activeSelf));
		Assert.Equal(new Vector3(43, 23, 0), show.starTotal.localPosition);

		DialogGoldShow gold = at<DialogGoldShow>(container + "DialogGoldShow");
		gold.setGoldDialogByMoney(300);
		Assert.Equal(new[] { "MONEY", "UI_jinBi_1", "300" }, new[] { gold.itemName.text, gold.gold.spriteName, gold.gold_num.text });
		gold.setGoldDialogByDiamond(7);
		Assert.Equal(new[] { "DIAMOND", "UI_zuanShi_1", "7" }, new[] { gold.itemName.text, gold.gold.spriteName, gold.gold_num.text });

		DialogBox box = at<DialogBox>(container + "DialogBox");
		box.openScale();
		// IsOpen turns true at once; the scale reaches one after the 15-frame animation.
		Assert.True(box.IsOpen());
		frames(15);
		Assert.Equal(Vector3.one, box.transform.localScale);
		box.closeScale(0.3f);
		// closeScale marks the box closed at once and switches it off after the animation.
		Assert.False(box.IsOpen());
		frames(15);
		Assert.False(box.gameObject.activeSelf);

		DialogItem item = at<DialogItem>(container + "DialogItem");
		item.openNormal();
		Assert.True(item.IsOpen());
		item.closeNormal();
		frames(1);
		// closeNormal destroys the dialog object after one frame; == null uses Unity's
		// destroyed-object check.
		Assert.True(item == null);
	}

	[Fact]
	public void G14_containerOpensAndStacksDialogs()
	{
		garage();
		MainContainer main = MainContainer.instance;
		Assert.Null(main.PeekDialog());
		// On an empty stack, Peek and Pop return null rather than throwing.
		Assert.Null(main.PopDialog());
		// OpenDialog places the panel under the container at unit scale.
		Transform panel = main.OpenDialog(MainContainer.PANEL_NAME_SETTING);
		Assert.Same(main.transform, panel.parent);
		Assert.Equal(Vector3.one, panel.localScale);
		BaseDialog first = panel.GetComponent<DialogBox>();
		BaseDialog second = at<DialogItem>(container + "DialogItem");
		main.PushDialog(first);
		main.PushDialog(second);
		Assert.Equal(2, main.CountDialog());
		// The stack pops last-in first-out and is empty after two pops.
		Assert.Same(second, main.PeekDialog());
		Assert.Same(second, main.PopDialog());
		Assert.Same(first, main.PopDialog());
		Assert.Equal(0, main.CountDialog());
	}

	[Fact]
	public void G15_pressedButtonShrinksAndReleasePlaysTheClick()
	{
		garage();
		Transform gold = find(container + "UI_up/gold").transform;
		run("press " + container + "UI_up/gold");
		frames(20);
		// Pressing shrinks the button to 0.9 over 20 frames; release plays "s_button" and scales
		// it back to 1.
		Assert.Equal(0.9f, gold.localScale.x, 3);
		run("release " + container + "UI_up/gold");
		AudioSource click = System.Array.Find(AudioController.instance.gameObject.GetComponents<AudioSource>(), s => s.clip.name == "s_button");
		Assert.True(click.isPlaying);
		frames(20);
		Assert.Equal(1, gold.localScale.x, 3);
	}

	[Fact]
	public void G16_tutorialHandLoopsAndCarriesAFakeDrag()
	{
		garage();
		NewPlayerGuideHand hand = at<NewPlayerGuideHand>(container + "hand");
		Vector3 origin = hand.transform.localPosition;
		// moveHand1 carries the hand to (-150, 100) from its start within 90 frames, then moves
		// back near the start within 35 more.
		hand.moveHand1();
		frames(90);
		Assert.True((origin + new Vector3(-150, 100, 0) - hand.transform.localPosition).magnitude < 0.01f);
		frames(35);
		Assert.True((origin - hand.transform.localPosition).magnitude < 30);

		// The fake drag holds a type-25 item that moves by itself between frames.
		hand.moveFakeItem1(Vector3.zero, 0);
		Assert.True(NewPlayerGuideHand.fakeItem1);
		Assert.Equal(25, AssembleCenter.currentTypeID);
		Vector3 before = AssembleCenter.movingItem.transform.position;
		frames(2);
		Assert.NotEqual(before, AssembleCenter.movingItem.transform.position);
		// Stopping clears the flag and the held item and leaves the car unchanged, with the cannon
		// still on hole 5.
		hand.stopFakeItem1();
		frames(1);
		Assert.False(NewPlayerGuideHand.fakeItem1);
		Assert.True(AssembleCenter.movingItem == null);
		Assert.IsType<Cannon>(AssembleCenter.CarComponents[5]);
	}

	[Fact]
	public void Slip_theTutorialHandAimsAtTheEmptyWheelHole()
	{
		garage();
		run("drag " + container + "main/item_0_0 1 1");
		fingerDownAndUp(new Vector2(400, 240));
		// The body swap empties every hole, so the hand has an empty wheel hole to point at.
		frames(1);
		NewPlayerGuideHand hand = at<NewPlayerGuideHand>(container + "hand");
		hand.moveHand2();
		frames(95);
		// The hand stops 60 UI units below the marker of wheel hole 0.
		Vector3 marker = AssembleCenter.holo_ui[0].transform.position;
		// 60 UI units become 0.25 world units here, at 240 UI units per world unit.
		Assert.True((marker - new Vector3(0, 60 / 240f, 0) - hand.transform.position).magnitude < 0.005f);
	}

	[Fact]
	public void G17_panelsFollowTheScreenRatio()
	{
		EngineDriver.setScreen(1000, 480);
		garage();
		frames(2);
		// Aspect 1000/480 = 2.083 divided by 5/3 gives a ratio of 1.25, the container's x scale.
		float ratio = (1000f / 480) / (5f / 3);
		Assert.Equal(ratio, find("UI Root/Container").transform.localScale.x, 3);
		// The store clip width grows with the ratio: 800 * 1.25 = 1000.
		Assert.Equal(800 * ratio, at<UIPanel>("UI Root/store").baseClipRegion.z, 2);
		Transform main = find(container + "main").transform;
		Assert.Equal(1, main.lossyScale.x / main.lossyScale.y, 3);
		// Main's own y scale matches the container's x stretch, so its world scale stays square
		// and its clip height shrinks to 200 / 1.25 = 160.
		Assert.Equal(ratio, main.localScale.y, 3);
		Assert.Equal(200 / ratio, at<UIPanel>(container + "main").baseClipRegion.w, 2);

		// A panel drawn at twice the size keeps that size along its scroll axis.
		GameObject panel = new GameObject("panel");
		panel.transform.parent = find("UI Root/Container").transform;
		panel.transform.localScale = new Vector3(2, 2, 2);
		panel.AddComponent<UIPanel>();
		panel.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
		// The world height is recorded before UI_UpdatePanelScale is added, so the height after
		// one frame can be compared with it.
		float height = panel.transform.lossyScale.y;
		panel.AddComponent<UI_UpdatePanelScale>();
		frames(1);
		// After the component runs, the vertical scroll axis keeps its world size and x is made
		// equal to it.
		Assert.Equal(height, panel.transform.lossyScale.y, 5);
		Assert.Equal(height, panel.transform.lossyScale.x, 5);
	}
}
