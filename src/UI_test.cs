/*
 * Launches a test drive once a car body has been selected. Pressing the object named "test" or
 * "test2" sets camera type 0 or 1. It then rebuilds the car from the current blueprint, keeps the
 * player object alive and loads changJing_leiTai.
 */
using UnityEngine;

public class UI_test : MonoBehaviour
{

    public UIEventListener areaBtn = new UIEventListener();
    void Awake()
    {
        areaBtn.onPress += OnBtnPress;
    }
    void Start ()
    {
	
	}

	void Update ()
    {
	
	}

    public void OnBtnPress(GameObject obj, bool isPress)
    {
        if (isPress)
        {
            // Presses are ignored until a body is selected.
            if (!AssembleCenter.bodySelected) return;
            

            if (this.name == "test")
            {
                Debug.Log("test");
                AssembleCenter.cameraType = 0;
                AssembleCenter.destoryCurrentCar();
                AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum]);
                // Marks the newly built player to survive the scene load, so it reaches the test
                // scene.
                DontDestroyOnLoad(AssembleCenter.player);
                Application.LoadLevel("changJing_leiTai");
                
               
            }
            else if (this.name == "test2")
            {
                Debug.Log("test2");
                AssembleCenter.cameraType = 1;
                AssembleCenter.destoryCurrentCar();
                AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum]);
                DontDestroyOnLoad(AssembleCenter.player);
                Application.LoadLevel("changJing_leiTai");
            }
        }
    }
}
