/*
 * Handles one of three blueprint save slots; the slot index comes from the object name. Each frame
 * the slot shows at full opacity if selected and at 0.6 otherwise. Pressing an unselected slot
 * makes its blueprint current and rebuilds the displayed car from it.
 */
using UnityEngine;

public class UI_save : MonoBehaviour
{

    public UIEventListener areaBtn = new UIEventListener();
    private int key;
    private UITexture uiTexture;
    void Awake()
    {
        areaBtn.onPress += OnBtnPress;


        // Names other than save0–save2 leave key at 0, which ties them to slot 0.
        if (this.name == "save0")
        {
            key =0;
        }
        else if (this.name == "save1")
        {
            key = 1;
        }
        else if (this.name == "save2")
        {
            key = 2;
        }

        uiTexture=(UITexture)this.GetComponent("UITexture");
    }
    void Start()
    {
    }

    void Update()
    {
        if (AssembleCenter.currentBluePrintNum == key)
        {
            uiTexture.alpha = 1;
        }
        else
        {
            uiTexture.alpha = 0.6f;
        }
    }

    public void OnBtnPress(GameObject obj, bool isPress)
    {
        if (isPress)
        {
            // Pressing the slot that is already selected does nothing, so the car is not rebuilt.
            if (AssembleCenter.currentBluePrintNum != key)
            {
                AssembleCenter.currentBluePrintNum = key;
                AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[key];
                AssembleCenter.destoryCurrentCar();
                AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[key]);
            }
        }
    }
}
