/*
 * Shows a loading screen whose progress bar fills over a fixed time and then loads the scene
 * chosen by MyGameData.nextScene. Start maps that value to a scene name, sets the bar width to
 * zero and schedules startLoading after 0.3 seconds. From then on, each Update grows the bar until
 * the elapsed time passes totalTime, and then loads the scene. The coroutines follow a real async
 * load of scene_main and pass the reported percentage to SetLoadingPercentage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class UI_Loading : MonoBehaviour
{
    /// <summary>
    /// Scales a 0–100 percentage into barCurrentLen in SetLoadingPercentage; for example, 50 gives
    /// 161.
    /// </summary>
    private float barTotalLen = 322f;
    private float barCurrentLen;
    /// <summary>
    /// Length in seconds of the timed fill; rate is the elapsed time divided by this value.
    /// </summary>
    private float totalTime = 0.6f;
    private float time;

    public UISprite jindutiao;
    private float rate;
    public AsyncOperation asyncOperation;

    private string nextSceneName;

    private bool started = false;

    // Use this for initialization
    void Start()
    {
        Debug.Log("********************************loading****************************************");
        Debug.Log("MyGame.instance.currentScreen~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~: " + MyGameData.currentScreen);        


        // battle_1 and any unlisted value both resolve to scene_leiTai.
        switch(MyGameData.nextScene)
        {
            case MyGameData.NextScene.main:
                nextSceneName = "scene_main";
                break;
            case MyGameData.NextScene.battle_1:
                nextSceneName = "scene_leiTai";
                break;
            case MyGameData.NextScene.battle_2:
                nextSceneName = "scene_feiChuan";
                break;
            case MyGameData.NextScene.battle_3:
                nextSceneName = "scene_jingJiChang";
                break;
            default:
                nextSceneName = "scene_leiTai";
                break;
        }

        
        
        // rate is still 0 here, so the bar starts at width 0 and height 11.
        jindutiao.SetDimensions(Mathf.RoundToInt(859* rate), 11);
        // Update does nothing until this delayed call sets started.
        Invoke("startLoading",0.3f);
    }

    private void startLoading()
    {
        started = true;  
    }
    // Update is called once per frame
    void Update()
    {
        if (started)
        {
            updateFakeLoading();
        }
    }

    private void updateFakeLoading()
    {
        time += Time.deltaTime;
        // For example, 0.15 seconds elapsed gives a rate of 0.25 and a width of RoundToInt(214.75)
        // = 215 pixels.
        rate = time / totalTime;
        if (rate <= 1f)
        {
            jindutiao.SetDimensions(Mathf.RoundToInt(859 * rate), 11);
        }else{
            // Once rate passes 1, the bar stops growing and the chosen scene loads synchronously.
            Application.LoadLevel(nextSceneName);
        }
    }

    private void startTrueLoading()
    {
        LoadGame();
    }

    public void LoadGame()
    {
        // Always targets scene_main, whatever nextSceneName holds.
        StartCoroutine(StartLoading_1("scene_main"));
        
    }


    IEnumerator StartLoading_1(string scene)
    {
        AsyncOperation op = Application.LoadLevelAsync(scene);
        while (!op.isDone)
        {
            // The percentage is sampled at the end of each frame until op.isDone.
            SetLoadingPercentage((int)(op.progress * 100));
            
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator StartLoading4(string scene)
    {
        int displayProgress = 0;
        int toProgress = 0;
        AsyncOperation op = Application.LoadLevelAsync(scene);

        // The displayed value climbs by one per frame toward progress × 100; for example, progress
        // 0.4 takes 40 frames to reach from 0. After progress reaches 0.9, it counts on to 100.
        while (op.progress < 0.9f)
        {
            toProgress = (int)(op.progress * 100);
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetLoadingPercentage(displayProgress);
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }

        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetLoadingPercentage(displayProgress);
            yield return new WaitForEndOfFrame();
        }
    }

    private void SetLoadingPercentage(int displayProgress)
    {
        Debug.Log("displayProgress: " + displayProgress);
        barCurrentLen = ((float)displayProgress / 100.0f) * barTotalLen;
        // The fill comes from time / totalTime, not from displayProgress.
        jindutiao.fillAmount = time / totalTime;
    }
}
