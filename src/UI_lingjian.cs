/*
 * On press, reads this object's name as a part ID and records it as AssembleCenter.currentTypeID.
 * When nothing is being dragged and the ID is below 5, it also loads the matching sample car body
 * info.
 */
using System;
using UnityEngine;

public class UI_lingjian : MonoBehaviour
{

    public UIEventListener areaBtn = new UIEventListener();
    private GameObject car;
    private GameObject ui_camera;
    private int id;
    private string path;
    private GameObject mainCamera;
    // Use this for initialization
    void Awake()
    {
        areaBtn.onPress += OnBtnPress;

    }
    void Start ()
    {
    
    }
	// Update is called once per frame
	void Update ()
    {
	
	}
    public void OnBtnPress(GameObject obj, bool isPress)
    {
        if (isPress)
        {
            Debug.Log("name:_" + this.name);
            // The name must be an integer string; int.Parse throws otherwise.
            id = int.Parse(this.name);
            String type_name = MyGameData.totalCompData[id][2].ToString();
            String prefab_name = MyGameData.totalCompData[id][1].ToString();
            AssembleCenter.currentTypeID = id;
            if (AssembleCenter.movingItem == null)
            {
                // IDs 0–4 index carBodyInfoSample; higher IDs only set currentTypeID.
                if (id < 5)
                {
                    AssembleCenter.movingCarBodyInfo = BluePrintControl.carBodyInfoSample[id];
                }
            }
            else
            {
                return;
            }
        }
    }
}
