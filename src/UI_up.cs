/*
 * Handles the top bar: each frame it shows the cup, gold and diamond counts and a title for the
 * current screen. The store opens by moving the UI camera to stoerPos, where Start also places the
 * store panel. lastPos remembers the camera's previous position so closeStore can return to it.
 * Gold opens the first goods tab and diamond the second. isOnStore records whether the store is
 * showing.
 */
using UnityEngine;

public class UI_up : MonoBehaviour {

    public UILabel cupNum;
    public UILabel goldNum;
    public UILabel diamondNum;
    public UILabel upLebal;
    public Transform gold;
    public Transform diamond;
    public Transform cup;
    public Transform store;
    public Camera uiCamera;

    public static UI_up instance;
    /// <summary>
    /// The store panel and the camera share this position, so moving the camera here shows the
    /// store.
    /// </summary>
    private Vector3 stoerPos = new Vector3(00, 5000, 0);
    public static Vector3 lastPos = new Vector3(00, 00, 0);
    public static bool isOnStore = false;
    
	void Start () 
    {
        instance = this;

        store.localPosition = stoerPos;
        UIEventListener.Get(gold.gameObject).onClick = openStore;
        UIEventListener.Get(diamond.gameObject).onClick = openStore2;
        diamond.gameObject.AddComponent<UI_ButtonPress>();
        gold.gameObject.AddComponent<UI_ButtonPress>();
    }
    public void openStore(GameObject go)
    {
        
        // Skipped if the camera is already at the store, so lastPos is not overwritten with the
        // store position.
        if (uiCamera.transform.localPosition != stoerPos)
        {
            UI_main.instance.backButton.gameObject.SetActiveRecursively(true);
            lastPos = uiCamera.transform.localPosition;
            Debug.Log("lastPos: " + lastPos);
            uiCamera.transform.localPosition = stoerPos;
            isOnStore = true;
            // The gold button opens goods tab 0.
            MyStoreManager.instance.onTypeChooseClick(MyStoreManager.instance.buttonGoodsType[0].gameObject);
            Platform.HideFeatureView();
        }
    }

    public void openStore2(GameObject go)
    {

        if (uiCamera.transform.localPosition != stoerPos)
        {
            UI_main.instance.backButton.gameObject.SetActiveRecursively(true);
            lastPos = uiCamera.transform.localPosition;
            Debug.Log("lastPos: " + lastPos);
            uiCamera.transform.localPosition = stoerPos;
            isOnStore = true;
            // The diamond button opens goods tab 1.
            MyStoreManager.instance.onTypeChooseClick(MyStoreManager.instance.buttonGoodsType[1].gameObject);
            Platform.HideFeatureView();
        }
    }

    public void closeStore()
    {
        UI_main.instance.setBackButton();
        Debug.Log("lastPos: " + lastPos);
        uiCamera.transform.localPosition = lastPos;
        isOnStore = false;
        // The feature view comes back only on the challengeChoose screen.
        if (MyGameData.currentScreen == MyScreen.challengeChoose)
        {
            Platform.ShowFeatureView();
        }
    }
	void Update () 
    {
        cupNum.text = MyGameData.cup.ToString();
        goldNum.text = MyGameData.money.ToString();
        diamondNum.text = MyGameData.diamond.ToString();
        switch (MyGameData.currentScreen)
        {
            // The bonus screen and unlisted screens keep whatever title was shown last.
            case MyScreen.bonus:
                break;
            case MyScreen.main:
                upLebal.text = "FACTORY";
                break;
            case MyScreen.box:
                upLebal.text = "CHESTS";
                break;
            case MyScreen.edit:
                upLebal.text = "ASSEMBLE";
                break;
            case MyScreen.test:
                upLebal.text = "TEST";
                break;
            case MyScreen.challengeChoose:
                upLebal.text = "CHALLENGE";
                break;
            case MyScreen.challenge:
                upLebal.text = "CHALLENGE";
                break;
            default:
                break;
        }  
	}
    void FixedUpdate()
    {
    }
}
