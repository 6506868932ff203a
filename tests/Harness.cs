// The tests' shared start: a fresh engine, game statics and saved prefs for each case, and the start's commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Harness : IDisposable
{
	protected readonly Commands commands = new Commands();
	readonly string prefsFolder;

	protected Harness()
	{
		EngineDriver.reset();
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		Scenes.register();
		EngineDriver.setScreen(800, 480);
		prefsFolder = Path.Combine(Path.GetTempPath(), "carTests_" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = prefsFolder;
		UnityEngine.Random.seed = 7;
		MyGameData.isInit = false;
		// The body samples are drawn when the hole data is first cached: drawn anew, each case repeats.
		BluePrintControl.totalHolesStringData.Clear();
		MyGameData.isSmallPhone = false;
		MyGameData.currentScreen = MyScreen.main;
		MyGameData.nextScene = MyGameData.NextScene.main;
		MyGameData.mainCameraState = MainCameraState.idle;
		MyGameData.MusicOn = true;
		MyGameData.SoundOn = true;
		AssembleCenter.movingItem = null;
		AssembleCenter.itemSelected = false;
		AssembleCenter.isMovingNewBody = false;
		AssembleCenter.isItemRePut = false;
		AssembleCenter.movingItemScreenPos = Vector3.zero;
		AssembleCenter.bodySelected = false;
		AssembleCenter.currentBluePrintNum = 0;
		AssembleCenter.currentTypeID = -1;
		AssembleCenter.cameraType = 0;
		AssembleCenter.player = null;
		AssembleCenter.enemy = null;
		UI_data.chooseItemType = Values.ItemType.wuqi;
		UI_up.isOnStore = false;
		UI_battleButton.buttonIsPressed = false;
		NewPlayerGuide.isOnGuide = false;
		NewPlayerGuideHand.fakeItem1 = false;
		NewPlayerGuideHand.fakeItem2 = false;
		MyCarControler.carState = MyCarControler.CarState.stop;
		BattleControlCenter.wudiMethod = false;
		BattleCameraControlByFinger.followMethod = false;
		GameLogicControl.diospose();
		Platform.featureViewShowing = false;
		MyGlobal.enemy_hp = 100;
		MyGlobal.player_hp = 100;
		MyGlobal.isWin = false;
		MyGlobal.isLost = false;
	}

	public void Dispose()
	{
		EngineDriver.reset();
		try { Directory.Delete(prefsFolder, true); } catch (IOException) { }
	}

	/// <summary>Runs a start command; a command that answers with an error fails the test.</summary>
	protected string run(string line)
	{
		string answer = commands.run(line);
		Assert.False(answer.StartsWith("error"), line + " -> " + answer);
		return answer;
	}

	protected void frames(int n) { EngineDriver.runFrames(n); }

	protected static GameObject find(string path) { return Commands.find(path); }

	protected static T at<T>(string path) where T : Component { return find(path).GetComponent<T>(); }

	/// <summary>The garage as the start loads it, with its scripts started.</summary>
	protected void garage()
	{
		EngineDriver.loadLevelNow("scene_main");
		frames(1);
	}

	/// <summary>The arena reached through the garage's test-drive button, its scripts started.</summary>
	protected void arena()
	{
		run("load changJing_leiTai");
		frames(1);
	}

	/// <summary>Plays the arena past the four-second GO countdown.</summary>
	protected void arenaOnGame()
	{
		arena();
		frames(205);
		Assert.Equal(BattleControlCenter.GameState.onGame, BattleControlCenter.myGameState);
	}

	/// <summary>A number of the data tables.</summary>
	protected static float number(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	protected static PlayerItemManager items { get { return MyGameData.playerItemManager; } }
}
