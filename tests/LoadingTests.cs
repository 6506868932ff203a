// The loading screen (L1 of JOBS.md) and its choice of the next scene.
using UnityEngine;
using Xunit;

public class LoadingTests : Harness
{
	[Fact]
	public void L1_barWaitsThenFillsAndTheNextSceneLoads()
	{
		MyGameData.nextScene = MyGameData.NextScene.main;
		EngineDriver.loadLevelNow("scene_loading");
		UISprite bar = Commands.find("UI Root/Container/loading/jindutiao").GetComponent<UISprite>();
		frames(14);
		Assert.Equal(0, bar.width);
		frames(16);
		// The bar stays empty for 14 frames, is partly filled after 30, and the next scene loads
		// by 60.
		Assert.InRange(bar.width, 859 / 4, 859 * 3 / 4);
		Assert.Equal("scene_loading", Application.loadedLevelName);
		frames(30);
		Assert.Equal("scene_main", Application.loadedLevelName);
		Assert.NotNull(AssembleCenter.body);
	}

	[Fact]
	public void Rule_anUnknownNextSceneGivesLeiTai()
	{
		garage();
		// Kept across loads so that the arena reached from loading registers this player as car 0.
		Object.DontDestroyOnLoad(AssembleCenter.player);
		// 9 is cast into NextScene as a value the loader does not list.
		MyGameData.nextScene = (MyGameData.NextScene)9;
		EngineDriver.loadLevelNow("scene_loading");
		frames(60);
		Assert.Equal("scene_leiTai", Application.loadedLevelName);
		Assert.Same(AssembleCenter.player, BattleControlCenter.allCars[0]);
	}
}
