/*
 * Makes a battle skill button for a special part on the current blueprint. Start hides the button
 * and scans the blueprint's holes for part IDs 7 to 11. It shows the button and sets the icon and
 * cooldown on any match, and it claims the first match whose description is not yet a key in
 * GameLogicControl's button dictionary. A press during the onGame state starts a cooldown, and
 * FixedUpdate drains the radial overlay until the button unlocks. The static buttonIsPressed flag
 * is shared by every instance and is true between a press and its release.
 */
using System;
using UnityEngine;


public class UI_battleButton : UI_myButton {

    private const int peiJian_chanZi_ID = 7;
    private const int peiJian_tuiJinQi_ID = 8;
    private const int peiJian_jiXieZhua = 9;
    private const int peiJian_qiZhongQi = 10;
    private const int peiJian_tanSheQi = 11;
    private BluePrint currentBluePrint;
    private int peijianID;

    private Transform thisButton;

    public static bool buttonIsPressed = false;

    //skill
    private UISprite peijian_button_sprite;


    public Transform cdTr;
    public UISprite cdSprite;
    public UISprite iconSprite;
    public float cdTime = 3f;
    /// <summary>
    /// Counts down each fixed step, but updateCD ends the cooldown from cdSprite.fillAmount, not
    /// from this value.
    /// </summary>
    public float cdCurrentTime = 3f;
    public bool buttonCanBeUsed = true;

    /// <summary>
    /// Clears a press left over from an earlier battle.
    /// </summary>
    private void Awake()
    {
        buttonIsPressed = false;

    }

	// Use this for initialization
	void Start ()
    {
        thisButton = transform;
        peijian_button_sprite = thisButton.GetComponent<UISprite>();
        
        // Stays hidden unless the scan below finds a matching part.
        this.gameObject.SetActiveRecursively(false);
        currentBluePrint = AssembleCenter.currentBluePrint;
        int holeNum = currentBluePrint.getHoleNum();
        Debug.Log("peijian_button_sprite");
        for (int i = 0; i < holeNum; i++)
        {
            int id = currentBluePrint.getWeaponTypeID(i);
            // Only these five part IDs produce a button; other hole contents are skipped.
            if (id == peiJian_chanZi_ID || id == peiJian_jiXieZhua || id == peiJian_qiZhongQi || id == peiJian_tanSheQi
                    || id == peiJian_tuiJinQi_ID)
            {
                peijianID = id;
                // Column 1 of the part's data row serves as the dictionary key and as this
                // object's name.
                String des =  MyGameData.totalCompData[id][1].ToString();
                
                switch (id)
                {
                    case peiJian_chanZi_ID:
                        iconSprite.spriteName = "UI_zhanDou_anNiu_chanZi_1";
                        cdTime = 1f;
                        break;
                    case peiJian_jiXieZhua:
                        iconSprite.spriteName = "UI_zhanDou_anNiu_jiXieZhua_1";
                        cdTime = 3f;
                        break;
                    case peiJian_qiZhongQi:
                        iconSprite.spriteName = "UI_zhanDou_anNiu_huDun_1";
                        cdTime = 6f;
                        break;
                    case peiJian_tanSheQi:
                        iconSprite.spriteName = "UI_zhanDou_anNiu_tanSheQi_1";
                        cdTime = 1f;
                        break;
                    case peiJian_tuiJinQi_ID:
                        iconSprite.spriteName = "UI_zhanDou_anNiu_tuiJinQi_1";
                        cdTime = 3f;
                        break;
                }
                // The button is shown for any matching part, before the check on whether the part
                // is already claimed.
                thisButton.gameObject.SetActiveRecursively(true);
                // If another button already registered this description, the scan moves on to
                // later holes; break ends the scan at the first unclaimed match.
                if (!GameLogicControl.getInstance().getbuttonDictionary().ContainsKey(des))
                {
                    thisButton.gameObject.name = des;
                    GameLogicControl.getInstance().getbuttonDictionary().Add(des, new MybuttonControl(id, des));
                    break;
                }
            }
        }
       
        UIEventListener.Get(this.gameObject).onClick = ClickPeijian;
        UIEventListener.Get(this.gameObject).onPress = PeijianPress;
        // Starts with no cooldown overlay, so the button is usable at once.
        cdSprite.fillAmount = 0;
    }

    public void PeijianPress(GameObject button, bool isPressed)
    {
        // Presses down are ignored outside the onGame state; a release always restores the
        // button, even after the match has ended.
        if (isPressed && BattleControlCenter.myGameState != BattleControlCenter.GameState.onGame)
        {
            return;
        }
        if (isPressed)
        {
            if (!buttonCanBeUsed)
            {
                return;
            }
            buttonIsPressed = true;
            TypeChooseIconScale(button.transform,0.1f,new Vector3(0.9f,0.9f,0.9f));
            // Locks the button and fills the overlay; updateCD unlocks it once the fill drains.
            buttonCanBeUsed = false;
            cdCurrentTime = cdTime;
            cdSprite.fillAmount = 1;
        }
        else
        {
            buttonIsPressed = false;
            TypeChooseIconScale(button.transform, 0.1f, Vector3.one);
        }
    }

    private void ClickPeijian(GameObject gob)
    {
    }
    void FixedUpdate()
    {
        updateCD();
    }
    private void updateCD()
    {
        if (!buttonCanBeUsed)
        {
            cdCurrentTime -= Time.fixedDeltaTime;
            // With cdTime 3 and a 0.02-second fixed step, each step removes about 0.0067 of fill,
            // so the drain takes about 150 steps.
            cdSprite.fillAmount -= Time.fixedDeltaTime / cdTime;
            if (cdSprite.fillAmount <= 0)
            {
                buttonCanBeUsed = true;
            }
        }
    }
    
}
