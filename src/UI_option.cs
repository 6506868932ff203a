/*
 * Handles the options dialog that toggles music and sound. Each toggle flips the MyGameData flag,
 * updates the label and icon, and saves both settings through MyPrefsControl.writeSound. Start
 * brings the display in line with the current flags. Closing shrinks the dialog to zero and
 * deactivates it when the tween finishes. Awake publishes the instance in a static field.
 */
using UnityEngine;


public class UI_option : BaseDialog
{
    public Transform soundButton;
    public Transform musicButton;
    public UILabel sound_on_off;
    public UILabel music_on_off;
    public UISprite sound_icon;
    public UISprite music_icon;
    public Transform exit;

    public static UI_option instance;
    private Vector3 originScale = Vector3.one;
    void Awake()
    {
        instance = this;
    }

    void Start () 
    {
        UIEventListener.Get(exit.gameObject).onClick = exitClick;
        UIEventListener.Get(musicButton.gameObject).onClick = setMusic;
        UIEventListener.Get(soundButton.gameObject).onClick = setSound;

        UIEventListener.Get(soundButton.gameObject).onPress = ButtonPress;
        UIEventListener.Get(musicButton.gameObject).onPress = ButtonPress;

        exit.gameObject.AddComponent<UI_ButtonPress>();

        // The label and icon show the saved state before any click.
        if (MyGameData.MusicOn)
        {
            music_on_off.text = "ON";
            music_icon.spriteName = "UI_yinYue_kaiQi";
            music_icon.MakePixelPerfect();
        }
        else
        {
            music_on_off.text = "OFF";
            music_icon.spriteName = "UI_yinYue_guanBi";
            music_icon.MakePixelPerfect();
        }

        if (MyGameData.SoundOn)
        {
            sound_on_off.text = "ON";
            sound_icon.spriteName = "UI_yinXiao_kaiQi";
            sound_icon.MakePixelPerfect();
        }
        else
        {
            sound_on_off.text = "OFF";
            sound_icon.spriteName = "UI_yinXiao_guanBi";
            sound_icon.MakePixelPerfect();
        }
	}
	
    private void exitClick(GameObject go)
    {
        closeScale(0.3f);
    }

    private void setMusic(GameObject go)
    {
        if (MyGameData.MusicOn)
        {
            MyGameData.MusicOn = false;
            music_on_off.text = "OFF";
            music_icon.spriteName = "UI_yinYue_guanBi";
            music_icon.MakePixelPerfect();
            AudioController.instance.stopAll();
            AudioController.instance.play(AudioType.s_button);
        }
        else
        {
            MyGameData.MusicOn = true;
            music_on_off.text = "ON";
            music_icon.spriteName = "UI_yinYue_kaiQi";
            music_icon.MakePixelPerfect();
            AudioController.instance.play(AudioType.s_button);
            // Turning music on restarts the track for the current screen: m_main on the main
            // screen, otherwise one chosen by quickSceneNum (0 arena, 1 ship, 2 rome, and any
            // other value arena).
            if (MyGameData.currentScreen == MyScreen.main)
            {
                AudioController.instance.play(AudioType.m_main);
            }
            else
            {
                switch (AssembleCenter.quickSceneNum)
                {
                    case 0:
                        AudioController.instance.play(AudioType.m_arena);
                        break;
                    case 1:
                        AudioController.instance.play(AudioType.m_ship);
                        break;
                    case 2:
                        AudioController.instance.play(AudioType.m_rome);
                        break;
                    default:
                        AudioController.instance.play(AudioType.m_arena);
                        break;
                }
            }
        }
        // Saved after either branch, so each toggle is saved at once.
        MyPrefsControl.writeSound();
    }

    private void setSound(GameObject go)
    {
        if (MyGameData.SoundOn)
        {
            // Turning sound off plays no click sound; only switching it on does.
            MyGameData.SoundOn = false;
            sound_on_off.text = "OFF";
            sound_icon.spriteName = "UI_yinXiao_guanBi";
            sound_icon.MakePixelPerfect();

        }
        else
        {
            sound_icon.spriteName = "UI_yinXiao_kaiQi";
            sound_icon.MakePixelPerfect();
            MyGameData.SoundOn = true;
            sound_on_off.text = "ON";
            AudioController.instance.play(AudioType.s_button);
        }
        MyPrefsControl.writeSound();
    }

    public override void closeScale(float time)
    {
        BeforeClose();
        isOpen = false;
        // The tween lasts 70% of time, so 0.3 gives 0.21 seconds. Deactivation waits for its
        // finish callback, but AfterClose runs right after the tween starts.
        TweenScale scale = TweenScale.Begin(gameObject, time * 0.7f, Vector3.zero);
        scale.SetOnFinished(new EventDelegate.Callback(() =>
        {
            gameObject.SetActiveRecursively(false);
        }));
        AfterClose();
    }
	void Update () 
    {
	
	}
    protected override void BeforeClose()
    {

    }
    protected override void AfterClose()
    {

    }


    private void ButtonPress(GameObject button, bool isPressed)
    {
        if (isPressed)
        {
            // A pressed button shrinks to 0.9 of originScale, which is Vector3.one; release
            // restores it.
            TypeChooseIconScale(button.transform, 0.3f, originScale * 0.9f);
        }
        else
        {
            TypeChooseIconScale(button.transform, 0.3f, originScale);
        }
    }
    public void TypeChooseIconScale(Transform trMove, float duration, Vector3 scale)
    {
        // The tween always lasts 0.3 seconds; duration is not read.
        TweenScale.Begin(trMove.gameObject, 0.3f, scale);
    }
}
