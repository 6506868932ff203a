/*
 * Handles touch on the assembly screen through FingerGestures. OnEnable subscribes the handlers
 * and OnDisable removes them; only down, drag-move and up do any work, forwarding to touchDown,
 * touchDrag and touchUp. Each of these first maps screen pixels to an 800x480 reference space. A
 * drag either moves the picked-up item or rotates the camera from AssembleCenter.first to the new
 * point. A release drops the held item, either replacing the whole car body or re-placing a part
 * in its holo slot, and then reactivates the placed items.
 */
using UnityEngine;

// 使用手势识别框架FingerGestures处理触摸输入
// 手指按下时记录位置；拖动时，如果玩家拿起了一个零件则移动它，否则旋转背景板的摄像机
// 手指离开时放置拿起的零件或车身
public class UI_draggingItem : MonoBehaviour
{
	/// <summary>
	/// Set in each OnEnable, so it refers to the instance enabled most recently.
	/// </summary>
	public static UI_draggingItem instance;

    public UI_draggingItem()
    {
    }
	
	void OnEnable()
	{
		instance = this;
		// Each subscription here has a matching removal in OnDisable; without it, the static
		// events would keep calling a disabled or destroyed instance.
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp += OnFingerUp;
		
		FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += OnFingerDragEnd;

		FingerGestures.OnFingerSwipe += OnFingerSwipe;
		FingerGestures.OnFingerTap += OnFingerTap;
		
		FingerGestures.OnFingerStationaryBegin += OnFingerStationaryBegin;
		FingerGestures.OnFingerStationary += OnFingerStationary;
		FingerGestures.OnFingerStationaryEnd += OnFingerStationaryEnd;
		FingerGestures.OnFingerLongPress += OnFingerLongPress;
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp -= OnFingerUp;
		
		FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
		
		FingerGestures.OnFingerSwipe -= OnFingerSwipe;
		FingerGestures.OnFingerTap -= OnFingerTap;
		
		FingerGestures.OnFingerStationaryBegin -= OnFingerStationaryBegin;
		FingerGestures.OnFingerStationary -= OnFingerStationary;
		FingerGestures.OnFingerStationaryEnd -= OnFingerStationaryEnd;
		FingerGestures.OnFingerLongPress -= OnFingerLongPress;
	}
	
	void OnFingerDown( int fingerIndex, Vector2 fingerPos )
	{
		touchDown(fingerPos);
	}
	void OnFingerUp( int fingerIndex, Vector2 fingerPos, float timeHeldDown )
	{
		touchUp(fingerPos);
	}
	void OnFingerDragBegin( int fingerIndex, Vector2 fingerPos, Vector2 startPos )
	{
	}
	void OnFingerDragEnd( int fingerIndex, Vector2 fingerPos )
	{
	}
	void OnFingerDragMove( int fingerIndex, Vector2 fingerPos, Vector2 delta )
	{
		touchDrag(fingerPos);
	}
	void OnFingerSwipe( int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity )
	{
	}
	void OnFingerTap( int fingerIndex, Vector2 fingerPos, int tapCount )
	{
	}
	void OnFingerStationaryBegin( int fingerIndex, Vector2 fingerPos )
	{
	}
	void OnFingerStationary( int fingerIndex, Vector2 fingerPos, float elapsedTime )
	{
	}
	void OnFingerStationaryEnd( int fingerIndex, Vector2 fingerPos, float elapsedTime )
	{
	}
	void OnFingerLongPress( int fingerIndex, Vector2 fingerPos )
	{
	}

    Vector3 GetWorldPos(Vector2 screenPos)
    {
        Camera cam = Camera.main;
        // The depth is the z distance between this object and the main camera, so the returned
        // point lies at this object's depth.
        return cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - cam.transform.position.z)));
    }

    // 当手指按下时记录按下的位置到AssembleCenter.first变量。在移动手指时通过该变量和当前的手指位置就可以计算出旋转的方向和距离
    public void touchDown(Vector3 pos)
    {
        adjustScreenVector3(ref pos);
        AssembleCenter.first = (Vector2)pos;
        Debug.Log("old+++++++++++++++++++++++++++++++++++++++++++++++++++++++");
    }

    // 移动手指时使用该方法完成对于零件的移动或背景板的旋转
    public void touchDrag(Vector3 pos)
    {
        adjustScreenVector3(ref pos);
        Debug.Log("old+++++++++++++++++++++++++++++++++++++++++++++++++++++++");
        if (AssembleCenter.itemSelected)//如果物体已被拿起，则移动物体
        {
            // The held item is placed 50 reference units above the finger, so a touch at (400,
            // 200) moves it to (400, 250).
            pos.y += 50;
            AssembleCenter.movingItemLogic(pos);
        }
        else if (MyGameData.currentScreen != MyScreen.edit)
        {
            return;
        }
        else if (MyGameData.mainCameraState != MainCameraState.idle)
        {
            return;
        }
        else//如果物体未被拿起，则旋转背景板
        {
            AssembleCenter.second = pos;
            AssembleCenter.newRotateCamera(AssembleCenter.first, AssembleCenter.second, AssembleCenter.horizontalSpeed, AssembleCenter.verticalSpeed);
            // first moves up to second after each step, so the next rotation uses only the
            // movement since the previous drag event.
            AssembleCenter.first = AssembleCenter.second;
        }
    }

    // 当手指离开屏幕时放置拿起的零件或车身，并做善后处理
    public void touchUp( Vector3 pos )
    {
        adjustScreenVector3(ref pos);
        if (AssembleCenter.itemSelected)//如果有零件物体被拿起，则进行一些零件上下相关检测工作，然后进行善后处理
        {
            // The flag is cleared and the held objects are destroyed first, on every path of the
            // drop.
            AssembleCenter.itemSelected = false;
            Destroy(AssembleCenter.movingItem);
            Destroy(AssembleCenter.movingItem_holo_ui);
            
            if (AssembleCenter.isMovingNewBody)
            {
                // The drop zone in reference space is x from 200 to 600 and y from 100 to 400,
                // bounds excluded. For example, (400, 250) replaces the body, while (150, 250)
                // keeps the old car and only clears the flag.
                if (pos.x > 200 && pos.x < 600 && pos.y > 100 && pos.y < 400)//如果整个车被拿走，并且在可放置的背景板上
                {
                    Debug.Log("=======DestroyBody========");
                    // Removes every slot's placed item, holo object, holo UI and re-put copy
                    // before the body is replaced.
                    for(int i=0;i<AssembleCenter.holoNum;i++) 
                    {
						Destroy(AssembleCenter.hasPutItem[i]);
                        Destroy(AssembleCenter.holo_ob[i]);
                        Destroy(AssembleCenter.holo_ui[i]);
                        Destroy(AssembleCenter.rePutItem[i]);
                    }

					Destroy(AssembleCenter.car); 
					// A new empty object named car under the player receives the body built from
					// movingCarBodyInfo at movingItemStage.
					AssembleCenter.car = new GameObject();
					AssembleCenter.car.active = true;
					AssembleCenter.car.transform.name = "car" ;
					AssembleCenter.car.transform.parent = AssembleCenter.player.transform;
                    Debug.Log("=======NewBody========");
					AssembleCenter.createBodyByInfo(AssembleCenter.movingCarBodyInfo, 
                                                    AssembleCenter.movingItemStage);
					
					// The same new BluePrint is stored both in the current slot of bluePrint and
					// as currentBluePrint.
					AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum] = new BluePrint(
                                                                         AssembleCenter.movingCarBodyInfo);
                }
                AssembleCenter.isMovingNewBody = false;
                // Returning here skips the reactivation loop at the end for a body drop.
                return;
            }
            else if (AssembleCenter.isItemRePut)//如果是零件重放，并且在有效位置，则
            {
                // Only slot currentHoloNum keeps its re-put copy, which replaces the previously
                // placed item; the re-put copies of all other slots are destroyed.
                for (int i = 0; i < AssembleCenter.holoNum; i++)
                {
                    if (i == AssembleCenter.currentHoloNum)
                    {
						int count = i;
						Destroy(AssembleCenter.hasPutItem[count]);
						AssembleCenter.hasPutItem[count] = AssembleCenter.rePutItem[count];
						AssembleCenter.hasPutItem[count].name = AssembleCenter.movingItem.name;
						
						// The type comes from column 2 of the component's data row, and int.Parse
						// throws if that cell is not numeric.
						int type = int.Parse(MyGameData.totalCompData[
						    AssembleCenter.movingItemTypeID][2]); //type == 1 代表非武器类配件
						Debug.Log("type: "+type);
						GameObject part = AssembleCenter.hasPutItem[count].transform.GetChild(0).gameObject;
						// For a weapon, the factory gets the first child object and its name. For
						// a non-weapon, it gets the placed item itself by ref, so the array entry
						// may be replaced.
						if(type != 1)
							AssembleCenter.CarComponents[count] = WeaponFactory.producePlayerWeapon 
								                                        (AssembleCenter.player, 
								                                         AssembleCenter.currentPlayerItemID,
								                                         AssembleCenter.movingItemTypeID,
								                                         type,
								                                         AssembleCenter.hasPutItem[count].transform.GetChild(0).name,
								                                         ref part);
						else
							AssembleCenter.CarComponents[count] = WeaponFactory.producePlayerWeapon 
								                                        (AssembleCenter.player, 
								                                         AssembleCenter.currentPlayerItemID,
								                                         AssembleCenter.movingItemTypeID,
								                                         type,
								                                         AssembleCenter.hasPutItem[count].name,
								                                         ref AssembleCenter.hasPutItem[count]);
								
						
						// The slot is recorded in the new component, its holo info and the current
						// blueprint, so all three describe the same part.
						AssembleCenter.CarComponents[count].setHoloID(count);
						AssembleCenter.holoInfo[count].setAlreadyPut(true);
						AssembleCenter.holoInfo[count].setName(AssembleCenter.hasPutItem[count].name);
						AssembleCenter.holoInfo[count].setPos(AssembleCenter.hasPutItem[count].transform.localPosition);
						AssembleCenter.holoInfo[count].setID(AssembleCenter.currentTypeID);
						
						AssembleCenter.currentBluePrint.setWeaponTypeID(count, AssembleCenter.currentTypeID);
						AssembleCenter.currentBluePrint.setItemID(count, AssembleCenter.currentPlayerItemID);
                    }
					else
					{
						Destroy(AssembleCenter.rePutItem[i]);
					}
                }
            }else{
				// When the drop was neither a body nor a re-put, every re-put copy is discarded.
				for (int i = 0; i < AssembleCenter.holoNum; i++)
                {
					Destroy(AssembleCenter.rePutItem[i]);
                }
			}
			
			// After any part drop, every placed item is reactivated along with its children.
			for(int i = 0; i<AssembleCenter.holoNum;i++){
                if (AssembleCenter.hasPutItem[i].gameObject != null)
					AssembleCenter.hasPutItem[i].SetActiveRecursively (true);
			}
        }
    }
	
	void adjustScreenVector3(ref Vector3 pos){
		// Maps to 800x480 reference space: on a 1920-pixel-wide screen, x = 960 becomes 400.
		pos.x = pos.x / Screen.width *800;
		pos.y = pos.y / Screen.height *480;
	}
}
