/*
 * Displays the battle clock as mm:ss and the pre-game countdown sprite, both read from
 * BattleControlCenter on every fixed step. During preGame the sprite is picked by the whole-second
 * band that totalTime falls in. Outside preGame, or while the player guide runs, the sprite is
 * disabled. An air sound plays on Start unless the guide is active.
 */
using DG.Tweening;
using UnityEngine;


public class UI_gameTime : MonoBehaviour {

    public UILabel timeLabel;
    public UISprite daojishi;
    private int daojishiNum=3;

    void Start()
    {
        if (!NewPlayerGuide.isOnGuide)
        {
            AudioController.instance.play(AudioType.s_air_01);
        }
    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        showPreDaoJiShi();

        int t = (int)BattleControlCenter.gameDaoJiShiTime;
        // For example, 125.7 truncates to 125, giving min 2 and seconds 5, which shows as "02:05".
        // Minutes above 99 show three digits.
        int min_second = (t % 60);
        int min = (t / 60);
        string min_second_str = "" + min_second;
        string min_str = "" + min;

        if (min_second <= 9)
            min_second_str = "0" + min_second_str;
        if (min <= 9)
            min_str = "0" + min_str;

        timeLabel.text = min_str + ":" + min_second_str;
        
    }

    private void showPreDaoJiShi()
    {
        if (BattleControlCenter.myGameState == BattleControlCenter.GameState.preGame)
        {
            // daojishiNum steps down by one per fixed step while totalTime is in [1, 2); the
            // sprite choice below does not read it.
            if (daojishiNum == 3)
            {
                if(BattleControlCenter.totalTime>=1.0f &&BattleControlCenter.totalTime< 2.0f)    
                    daojishiNum = 2;
            }
            else if (daojishiNum == 2)
            {
                if(BattleControlCenter.totalTime>=1.0f &&BattleControlCenter.totalTime< 2.0f)
                    daojishiNum = 1;
            }
            else if (daojishiNum == 1)
            {
                if (BattleControlCenter.totalTime >= 1.0f && BattleControlCenter.totalTime < 2.0f)
                    daojishiNum = 0;
            }
            // Bands run [0,1) for UI_GO_1 up to [3,4) for UI_GO_4; outside 0–4 the sprite is left
            // as it was.
            if(BattleControlCenter.totalTime>=0.0f && BattleControlCenter.totalTime<1.0f)    
            {
                daojishi.spriteName = "UI_GO_" + (1);
                daojishi.MakePixelPerfect();
            }
            else if(BattleControlCenter.totalTime>=1.0f &&BattleControlCenter.totalTime< 2.0f)    
            {
                daojishi.spriteName = "UI_GO_"+(2);
                daojishi.MakePixelPerfect();
            }
            else if(BattleControlCenter.totalTime>=2.0f &&BattleControlCenter.totalTime< 3.0f)    
            {
                daojishi.spriteName = "UI_GO_"+(3);
                daojishi.MakePixelPerfect();
            }
            else if(BattleControlCenter.totalTime>=3.0f &&BattleControlCenter.totalTime< 4.0f)    
            {
                daojishi.spriteName = "UI_GO_"+(4);
                daojishi.MakePixelPerfect();
            }
        }else{
            if(daojishi.enabled)
            {
                daojishi.enabled = false;
            }
        }

        // The guide hides the sprite even during preGame.
        if (NewPlayerGuide.isOnGuide && daojishi.enabled)
        {
            daojishi.enabled = false;
        }
    }
}
