/*
 * Runs the in-game pause dialog. Start wires the click handlers of the three buttons, adds a
 * press-scale effect to each button, and shows the platform feature view. Resuming closes the
 * dialog with a shrink tween, hides the feature view and diban, and calls
 * BattleControlCenter.restartGame. Exiting also destroys the player, disposes game logic, picks
 * the screen to return to from the current one, and loads scene_loading with main as the next
 * scene. openScale and closeScale are the grow-in and shrink-out tweens, and they set isOpen.
 */
using UnityEngine;

public class DialogPause : BaseDialog {
    
	//************************************************************************
	// public variable area

	/* gameobjects & components */  
	public Transform backToGame;
	public Transform options;
	public Transform exit;

	public Transform diban;
		
	public UI_option ui_option;
	//************************************************************************
	// MonoBehaviour functions area

	public DialogPause() {
	}

	void Start () {
		UIEventListener.Get(backToGame.gameObject).onClick =  resumeGame;
		UIEventListener.Get(options.gameObject).onClick =  openOptions;
		UIEventListener.Get(exit.gameObject).onClick =  exitGame;


		backToGame.gameObject.AddComponent<UI_ButtonPress>();
		options.gameObject.AddComponent<UI_ButtonPress>();
		exit.gameObject.AddComponent<UI_ButtonPress>();

        Platform.ShowFeatureView();
	}

	public void resumeGame (GameObject gob) {
		closeScale(0.1f);
        Platform.HideFeatureView();

		diban.gameObject.active = false;

		BattleControlCenter.restartGame();
	}

	void openOptions(GameObject gob){
		ui_option.gameObject.SetActiveRecursively(true);
		ui_option.openScale();
		return;
	}

	void exitGame(GameObject gob){
        Platform.HideFeatureView();
        BattleControlCenter.restartGame();

		Destroy(AssembleCenter.player);

		GameLogicControl.diospose();

		// For any screen other than challenge, test or quick, currentScreen is left unchanged.
		if(MyGameData.currentScreen == MyScreen.challenge) {
			MyGameData.setScreen(MyScreen.challengeChoose);
		}else if(MyGameData.currentScreen == MyScreen.test) {
			MyGameData.setScreen(MyScreen.edit);
		}else if(MyGameData.currentScreen == MyScreen.quick) {
			MyGameData.setScreen(MyScreen.main);
		}

		// Platform.Instance is kept across the scene load, while this dialog's whole root
		// hierarchy is destroyed.
		Object.DontDestroyOnLoad(Platform.Instance);
		Destroy(transform.root.gameObject);
		MyGameData.nextScene = MyGameData.NextScene.main;
		Application.LoadLevel("scene_loading");

	}
	
	void Update () {

	}

	protected override void BeforeClose() {   
	} 
	protected override void AfterClose() {   
	}

	public override void closeScale(float time){
		BeforeClose();

		isOpen = false;
		// The dialog shrinks to zero over 70% of time, so a call with 0.1 takes 0.07 s. The object
		// is deactivated only when the tween finishes, but AfterClose runs right away.
		TweenScale a = TweenScale.Begin(gameObject, time*0.7f,Vector3.zero  );
		a.SetOnFinished(() => {
			gameObject.SetActiveRecursively(false);
		});
		AfterClose();
	}

	public void openScale () {
		Debug.Log("new open ");
		float time = 0.18f;
		// The dialog starts at half size and grows to 1.15 in 0.126 s (70% of 0.18). It then
		// settles to 1 in 0.054 s, which gives a small overshoot.
		transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		TweenScale a = TweenScale.Begin(gameObject, time*0.7f,Vector3.one* 1.15f  );
		a.SetOnFinished(() => {
			TweenScale b = TweenScale.Begin(gameObject, time*0.3f, Vector3.one);
		});
		AfterOpen ();
	}


	public void AfterOpen () {
		isOpen = true;
        Platform.ShowFullScreenSmall();
        Platform.ShowFeatureView();
	}

}
