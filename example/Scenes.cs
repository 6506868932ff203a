// The scenes the game loads, built as a scene file would hold them: objects, scripts and the fields the editor assigns.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each scene builder creates its roots inactive through root, fills them with child, button and
/// label, then activate wakes the roots in the order they were made; the roots list is shared and
/// emptied at the end of each build.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Every arena name uses the same builder; the load command also checks this list to decide
	/// whether the garage car must be got first.
	/// </summary>
	public static readonly string[] arenas = { "changJing_leiTai", "scene_leiTai", "scene_feiChuan", "scene_jingJiChang" };

	// Roots made inactive while the scene is built; activated in order at the end, as a loaded scene wakes.
	static readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>Registers a builder for every scene the game loads.</summary>
	public static void register()
	{
		EngineDriver.registerScene("scene_main", buildMain);
		EngineDriver.registerScene("scene_loading", buildLoading);
		foreach (string arena in arenas)
		{
			EngineDriver.registerScene(arena, buildArena);
		}
	}

	/// <summary>The garage: the car stage, its cameras and the NGUI screens around it.</summary>
	public static void buildMain()
	{
		// From (7.35, 7, 7.35), yaw 225 and pitch 30 give a forward of about (-0.612, -0.5,
		// -0.612); after 12 units this reaches (0, 1, 0), so the camera aims just above the
		// origin.
		mainCamera(new Vector3(7.35f, 7, 7.35f), new Vector3(30, 225, 0));
		GameObject moving = root("UI_moving_Camera");
		moving.AddComponent<Camera>();
		// With pitch 30, 12 units from this point along its forward lands on the origin: 0.5 × 12
		// = 6 down and 0.866 × 12 = 10.392 ahead.
		moving.transform.position = new Vector3(0, 6, -10.392f);
		moving.transform.eulerAngles = new Vector3(30, 0, 0);
		root("car");
		GameObject ui = uiRoot();
		GameObject container = child(ui, "Container");
		container.AddComponent<MainContainer>();
		child(container, "Assemble");

		GameObject store = child(ui, "store");
		UIPanel storePanel = store.AddComponent<UIPanel>();
		// NGUI's clip region is centre then size: here the full 800 by 480 layout, centred.
		storePanel.baseClipRegion = new Vector4(0, 0, 800, 480);
		store.AddComponent<SubPanelPosition>();
		MyStoreManager storeManager = store.AddComponent<MyStoreManager>();
		// Both arrays are sized before the loop fills one tab button and one list per index.
		storeManager.buttonGoodsType = new Transform[2];
		storeManager.goodsList = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			storeManager.buttonGoodsType[i] = button(store, "goodsType" + i).transform;
			storeManager.goodsList[i] = child(store, "goods" + i).transform;
		}
		GameObject main = child(container, "main");
		// A strip 800 wide and 200 high, centred 150 units below the middle of the layout.
		main.AddComponent<UIPanel>().baseClipRegion = new Vector4(0, -150, 800, 200);
		main.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Horizontal;
		UI_main mainScreen = main.AddComponent<UI_main>();
		main.AddComponent<UI_UpdatePanelScale>();
		mainScreen.backButton = button(container, "back").transform;
		mainScreen.assembleButton = button(container, "assemble").transform;
		UI_up up = child(container, "UI_up").AddComponent<UI_up>();
		up.cupNum = label(up.gameObject, "cupNum");
		up.goldNum = label(up.gameObject, "goldNum");
		up.diamondNum = label(up.gameObject, "diamondNum");
		up.upLebal = label(up.gameObject, "upLebal");
		up.cup = button(up.gameObject, "cup").transform;
		up.gold = button(up.gameObject, "gold").transform;
		up.diamond = button(up.gameObject, "diamond").transform;
		up.store = store.transform;
		// The UI camera is the child that uiRoot created.
		up.uiCamera = ui.transform.Find("Camera").GetComponent<Camera>();

		GameObject save = child(container, "save");
		GameObject chooseCar = child(container, "chooseCar");
		for (int i = 0; i < 3; i++)
		{
			// Both parents get children named save0 to save2, so a path must name the parent to
			// pick one.
			GameObject slot = child(save, "save" + i);
			slot.AddComponent<UITexture>();
			slot.AddComponent<UI_save>().areaBtn = UIEventListener.Get(slot);
			slot = child(chooseCar, "save" + i);
			slot.AddComponent<UITexture>();
			slot.AddComponent<UI_chooseCar>().areaBtn = UIEventListener.Get(slot);
		}
		GameObject itemType = child(container, "itemType");
		for (int i = 1; i <= 4; i++)
		{
			GameObject tab = button(itemType, "ui_" + i);
			// The four tabs sit at x = -150 + 60i: -90, -30, 30 and 90.
			tab.transform.localPosition = new Vector3(-150 + i * 60, -48, 0);
			tab.AddComponent<UI_chooseItemtype>();
		}
		GameObject parts = child(container, "lingjian");
		for (int id = 0; id < 29; id++)
		{
			// Buttons are named "0" to "28", so a path such as "UI Root/Container/lingjian/5"
			// picks one.
			GameObject part = button(parts, id.ToString());
			part.AddComponent<UI_lingjian>().areaBtn = UIEventListener.Get(part);
		}
		foreach (string name in new string[] { "test", "test2" })
		{
			// The load command presses "test" to get a car before an arena.
			GameObject test = button(container, name);
			test.AddComponent<UI_test>().areaBtn = UIEventListener.Get(test);
		}
		option(container);
		UI_sales sales = child(container, "sales").AddComponent<UI_sales>();
		sales.daojishi = label(sales.gameObject, "daojishi");
		sales.exit = button(sales.gameObject, "exit").transform;
		sales.buy = button(sales.gameObject, "buy").transform;
		button(container, "hand").AddComponent<NewPlayerGuideHand>();

		DialogItemShow itemShow = child(container, "DialogItemShow").AddComponent<DialogItemShow>();
		itemShow.itemName = label(itemShow.gameObject, "itemName");
		itemShow.itemIcon = button(itemShow.gameObject, "itemIcon").GetComponent<UISprite>();
		itemShow.atkLife = button(itemShow.gameObject, "atkLife").GetComponent<UISprite>();
		itemShow.atkLifeNum = label(itemShow.gameObject, "atkLifeNum");
		itemShow.power = button(itemShow.gameObject, "power").GetComponent<UISprite>();
		itemShow.powerNum = label(itemShow.gameObject, "powerNum");
		itemShow.starTotal = child(itemShow.gameObject, "starTotal").transform;
		for (int i = 0; i < 5; i++)
		{
			// stars is filled in place, so DialogItemShow must already hold at least five slots.
			itemShow.stars[i] = button(itemShow.starTotal.gameObject, "star" + i).transform;
		}
		DialogGoldShow goldShow = child(container, "DialogGoldShow").AddComponent<DialogGoldShow>();
		goldShow.itemName = label(goldShow.gameObject, "itemName");
		goldShow.itemIcon = button(goldShow.gameObject, "itemIcon").GetComponent<UISprite>();
		goldShow.gold = button(goldShow.gameObject, "gold").GetComponent<UISprite>();
		goldShow.gold_num = label(goldShow.gameObject, "gold_num");
		child(container, "DialogBox").AddComponent<DialogBox>();
		child(container, "DialogItem").AddComponent<DialogItem>();

		GameObject center = root("AssembleCenter");
		center.AddComponent<AssembleCenter>();
		center.AddComponent<UI_draggingItem>();
		// AssembleCenter is the last root made, so it wakes after the UI it works with.
		activate();
	}

	/// <summary>The loading screen between the garage and the arenas.</summary>
	public static void buildLoading()
	{
		GameObject ui = uiRoot();
		GameObject container = child(ui, "Container");
		UI_Loading loading = child(container, "loading").AddComponent<UI_Loading>();
		loading.jindutiao = button(loading.gameObject, "jindutiao").GetComponent<UISprite>();
		// The sprite starts 0 wide and 11 high.
		loading.jindutiao.SetDimensions(0, 11);
		activate();
	}

	/// <summary>A battle arena: a floor on layer land, the cameras, the battle HUD and the battle's control centre.</summary>
	public static void buildArena()
	{
		mainCamera(new Vector3(0, 20, -30), new Vector3(30, 0, 0));
		// The ring: a thin deck the wheels stand on, over its base, both on layer land. A car rests
		// with its root about 1.2 under its wheels' ground, so its floor ray (from one unit above the
		// root) starts inside the deck and finds the base.
		GameObject floor = root("floor");
		floor.layer = LayerMask.NameToLayer("land");
		// The deck collider is 0.2 thick and centred at y = -0.1, so its top lies at 0, where the
		// ground words below sit just above.
		floor.AddComponent<BoxCollider>().size = new Vector3(200, 0.2f, 200);
		floor.transform.position = new Vector3(0, -0.1f, 0);
		GameObject stand = child(floor, "base");
		stand.layer = floor.layer;
		stand.AddComponent<BoxCollider>().size = new Vector3(200, 2, 200);
		// Relative to the deck, the base is centred at -1.5 and spans -2.5 to -0.5, leaving a gap
		// of 0.3 under the deck's bottom at -0.2.
		stand.transform.localPosition = new Vector3(0, -1.4f, 0);

		GameObject ground = root("GroundEffect");
		GroundEffect effect = ground.AddComponent<GroundEffect>();
		for (int i = 0; i < 4; i++)
		{
			effect.battleCarWord[i] = child(ground, "word_" + i).transform;
			// Words sit on x 0 at z -20, -10, 0 and 10, triangles on x 10 at z -15, -5, 5 and 15;
			// both arrays must already hold four slots.
			effect.battleCarWord[i].localPosition = new Vector3(0, 0.1f, -20 + i * 10);
			effect.sanjiao[i] = child(ground, "sanjiao_" + i).transform;
			effect.sanjiao[i].localPosition = new Vector3(10, 0.1f, -15 + i * 10);
		}

		GameObject ui = uiRoot();
		GameObject container = child(ui, "Container");
		GameObject hud = child(container, "UI_zhanDou");
		GameObject bar = child(hud, "UI_zhanDou_xueTiao");
		child(bar, "UI_zhanDou_xueTiao_di");
		bar.AddComponent<player_hpUI>().blood_red = button(bar, "blood_red").GetComponent<UISprite>();
		UI_gameTime time = child(hud, "gameTime").AddComponent<UI_gameTime>();
		time.timeLabel = label(time.gameObject, "timeLabel");
		time.daojishi = button(hud, "daojishi").GetComponent<UISprite>();
		UI_battleButton skill = button(hud, "skill").AddComponent<UI_battleButton>();
		skill.cdSprite = button(skill.gameObject, "cd").GetComponent<UISprite>();
		skill.cdTr = skill.cdSprite.transform;
		skill.iconSprite = button(skill.gameObject, "icon").GetComponent<UISprite>();
		// Kept so the control centre can hook the pause dialog to it.
		GameObject pauseButton = button(hud, "pause");

		DialogPause pause = child(container, "DialogPause").AddComponent<DialogPause>();
		pause.backToGame = button(pause.gameObject, "backToGame").transform;
		pause.options = button(pause.gameObject, "options").transform;
		pause.exit = button(pause.gameObject, "exit").transform;
		pause.diban = button(container, "diban").transform;
		pause.ui_option = option(container);
		// Hidden until the pause button opens them.
		pause.gameObject.SetActive(false);
		pause.diban.gameObject.SetActive(false);
		pause.ui_option.gameObject.SetActive(false);
		ui.AddComponent<car_hp>();

		// Being the last root, the control centre is activated after the floor, cameras and HUD
		// exist.
		BattleControlCenter center = root("BattleControlCenter").AddComponent<BattleControlCenter>();
		center.pauseButton = pauseButton.transform;
		center.dialogPause = pause;
		activate();
	}

	// ---- pieces ----

	static UI_option option(GameObject parent)
	{
		UI_option option = child(parent, "option").AddComponent<UI_option>();
		option.soundButton = button(option.gameObject, "sound").transform;
		option.musicButton = button(option.gameObject, "music").transform;
		option.sound_on_off = label(option.soundButton.gameObject, "sound_on_off");
		option.music_on_off = label(option.musicButton.gameObject, "music_on_off");
		option.sound_icon = button(option.soundButton.gameObject, "sound_icon").GetComponent<UISprite>();
		option.music_icon = button(option.musicButton.gameObject, "music_icon").GetComponent<UISprite>();
		option.exit = button(option.gameObject, "exit").transform;
		return option;
	}

	static GameObject mainCamera(Vector3 position, Vector3 euler)
	{
		GameObject camera = root("Main Camera");
		// The MainCamera tag is what Camera.main looks up, which BattleControlCenter uses.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = position;
		camera.transform.eulerAngles = euler;
		return camera;
	}

	// NGUI's root with its UI camera, which keeps the container stretched to the screen. As NGUI's
	// root of a 480-high layout, it is scaled 2/480: a world unit holds 240 UI units.
	static GameObject uiRoot()
	{
		GameObject ui = root("UI Root");
		// 2/480 is about 0.00417 per UI unit, so the 480-unit layout is 2 world units high.
		ui.transform.localScale = Vector3.one * (2f / 480);
		GameObject camera = child(ui, "Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<NuiCamera>();
		return ui;
	}

	static GameObject root(string name)
	{
		GameObject go = new GameObject();
		go.name = name;
		// Kept inactive and unparented until activate, so no script wakes while the scene is half
		// built.
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	static GameObject child(GameObject parent, string name)
	{
		GameObject go = new GameObject();
		go.name = name;
		go.transform.parent = parent.transform;
		// Reset after parenting so the child sits at its parent's origin.
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static GameObject button(GameObject parent, string name)
	{
		GameObject go = child(parent, name);
		// A button is only a sprite named after the object, with no collider of its own.
		go.AddComponent<UISprite>().spriteName = name;
		return go;
	}

	static UILabel label(GameObject parent, string name)
	{
		return child(parent, name).AddComponent<UILabel>();
	}

	static void activate()
	{
		foreach (GameObject go in roots)
		{
			go.SetActive(true);
		}
		// Emptied so the next scene's build starts with no roots.
		roots.Clear();
	}
}
