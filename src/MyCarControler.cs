/*
 * Drives the player's car. Start attaches a WheelControler to every wheel, sorts the wheels into
 * front/back and left/right, and makes the shared player object a 5000-mass rigidbody with a
 * convex body collider. In each physics step, checkFloor first refreshes the ground and height
 * flags. carMove then reads the joystick state from GameLogicControl, moves the car through the
 * CarState machine and applies the wheel grip and steering forces. Unless the battle is paused,
 * every filled component slot then runs its control, and every button's pressed-once flag is
 * cleared. carState and delta are static, so all instances share them.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class MyCarControler : MonoBehaviour
{
    /// <summary>
    /// Static, so getCarState and setCarState on any instance read and write the same value.
    /// </summary>
    public static MyCarControler.CarState carState;
    private MyCarControler.CarRotateState carRotateState;
    private float accTime;
    private float slowDownTime;
    private float rotateAccTime;
    private float rotateSlowDownTime;
    private float accRate = 2;
    private float slowDownRate = 2;
    private float rotaTeaccRate = 2;
    private float rotateSlowDownRate = 2;

    private GameObject player;

    private GameObject body;
    private GameObject wheelsFL;
    private GameObject wheelsFR;
    private GameObject wheelsBL;
    private GameObject wheelsBR;

    /// <summary>
    /// While the battle is paused, LateUpdate moves the car back to this position every frame.
    /// </summary>
    public static Vector3 initPos = new Vector3(0, 1, -10);
    public int Forcelevel;

    private float v_magnitude = 20;

    private float a_v_magnitude = 5;

    public bool isTanSheQiWork;

    public bool onFloor;

    public bool tooTigh;

    public bool tooLow;

    /// <summary>
    /// bornPos and the Euler angles below are captured in Start. carMove restores them when the car
    /// leaves the allowed height band.
    /// </summary>
    public Vector3 bornPos;

    public Vector3 bornEuler;
    /// <summary>
    /// Holds the last steering error in degrees, as wrapped by carMove.
    /// </summary>
    public static float delta = 0;

    public MyCarControler.CarState getCarState ()
    {
        return carState;
    }
    
    public void setCarState (MyCarControler.CarState carState0)
    {
        carState = carState0;
    }
    
    void Start ()
    {
        player = AssembleCenter.player;
        bornPos = transform.position;
        bornEuler = transform.localEulerAngles;
        isTanSheQiWork = false;
        
        // WheelControler is added once per wheel by name; the second loop fetches it to set it up.
        foreach (GameObject go  in AssembleCenter.wheelsSelf)
        {
            go.AddComponent("WheelControler");
        }
        foreach (GameObject go in AssembleCenter.wheelsSelf)
        {
            Debug.Log("g.name :" + go.name);
            WheelControler wheelControler = go.GetComponent<WheelControler>();
           
            // The parent's name selects the ray length of the suspension. Wheels under any other
            // parent keep the WheelControler default.
            if (go.transform.parent.name == "lunTai_daLunTai_1")
            {
                wheelControler.steWheelHeight(0.8f);
            }
            else if (go.transform.parent.name == "lunTai_xiaoLunTai_1")
            {
                wheelControler.steWheelHeight(0.5f);
            }
            else if (go.transform.parent.name == "lunTai_lvDai_1")
            {
                wheelControler.steWheelHeight(0.8f);
            }
            
            // A parent with local z greater than 0 marks a front wheel, and a wheel with local x
            // of 0 or more marks a right wheel. Example: parent z = 1.2 and wheel x = -0.6 gives
            // wheelsFL. When several wheels fall in the same quadrant, the last one in the list is
            // kept.
            Vector3 tempParrnt = go.transform.parent.localPosition;
            Vector3 temppos = go.transform.localPosition;
            if (tempParrnt.z > 0)
            {
                if (temppos.x >= 0)
                {
                    wheelsFR = go;
                }
                else
                {
                    wheelsFL = go;
                }
            }
            else
            {
                if (temppos.x >= 0)
                {
                    wheelsBR = go;
                }
                else
                {
                    wheelsBL = go;
                }
            }
        }

        // The Rigidbody is added before any player.rigidbody property is set below.
        player.AddComponent<Rigidbody>();
        player.active = true;
        player.tag = "Player";
        player.rigidbody.mass = 5000;
        player.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        
        player.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        // Body type 1 gives Forcelevel 0, and every other type gives 1.
        int bodyTypeId = AssembleCenter.currentBluePrint.getBodyTypeID();
        if (bodyTypeId == 1)
        {
            Forcelevel = 0;
        }
        else
        {
            Forcelevel = 1;
        }
        body = AssembleCenter.body;
        body.active = true;
        MeshCollider meshCollider = body.AddComponent<MeshCollider>();
        meshCollider.enabled = true;
        meshCollider.convex = true;
        setCenterOfMass(new Vector3(0, 0, 0));

        // This replaces the field's initial 20, so v_magnitude is 15 after Start.
        v_magnitude = 15;
    }

    void FixedUpdate ()
    {
        
        // Must run before carMove, which reads onFloor, tooTigh and tooLow from this step.
        checkFloor();
        
        showCenterOfMass();
        // Game time and carMove keep running while the battle is paused, because the pause check
        // comes after them.
        GameLogicControl.getInstance().gameTime += UnityEngine.Time.fixedDeltaTime;
        carMove(GameLogicControl.getInstance().isJoyStickPressed, GameLogicControl.getInstance().joystickend, 
                GameLogicControl.getInstance().joyStickDir);
        // When paused, the step returns before the button reset below, so pressed-once flags stay
        // set until play resumes.
        if (BattleControlCenter.myGameState == BattleControlCenter.GameState.pasued)
        {
            return;
        }
        for (int i = 0; i < AssembleCenter.holoNum; i++)
        {
            if (AssembleCenter.CarComponents[i] != null)
            {
                AssembleCenter.CarComponents[i].control();
                
            }
        }
        // Clearing the flags at the end of each step means a single press is seen by the
        // components in only one step.
        foreach (System.Collections.Generic.KeyValuePair<string, MybuttonControl> item in GameLogicControl.getInstance().getbuttonDictionary())
        {
            item.Value.setButtonPressedForOnce(false);
        }
    }

    void LateUpdate ()
    {
        if (BattleControlCenter.myGameState == BattleControlCenter.GameState.pasued)
        {
            
            
            // Zeroing both velocities each frame, together with the teleport to (0, 1, -10), holds
            // the car still while the battle is paused.
            gameObject.rigidbody.angularVelocity = Vector3.zero;
            gameObject.rigidbody.velocity = Vector3.zero;
            
            gameObject.transform.position = initPos;
            return;
        }
    }


    void checkFloor ()
    {
        // The probe starts 1 unit above the center of mass. It casts 5 units along the car's down
        // axis and hits only colliders on the "land" layer; the mask sets the bit at that layer's
        // index.
        Vector3 flodrCenter = player.gameObject.rigidbody.centerOfMass + player.transform.position;
        flodrCenter.y++;
        Debug.DrawLine(flodrCenter, flodrCenter + player.transform.up * -5, Color.yellow);
        Ray ray = new Ray(flodrCenter, -player.transform.up);
        onFloor = Physics.Raycast(ray, 5, 1 << LayerMask.NameToLayer("land"));
        // The allowed band is from -10 to 20 inclusive. Outside it, the next carMove call resets
        // the car to its born pose.
        if (transform.position.y > 20)
        {
            tooTigh = true;
        }
        else
        {
            tooTigh = false;
        }
        if (transform.position.y < -10)
        {
            tooLow = true;
        }
        else
        {
            tooLow = false;
        }
    }

    void showCenterOfMass ()
    {
        // Unlike the enemy's version, the lines here follow the car's own up, right and forward
        // axes.
        Vector3 centerOfMass = player.gameObject.rigidbody.centerOfMass + player.transform.position;
        Ray ray = new Ray();
        Debug.DrawLine(centerOfMass, centerOfMass + player.transform.up * 10, Color.blue);
        Debug.DrawLine(centerOfMass, centerOfMass + player.transform.right * 10, Color.blue);
        Debug.DrawLine(centerOfMass, centerOfMass + player.transform.forward * 10, Color.blue);
    }

    void setCenterOfMass (Vector3 p)
    {
        // Logs the center of mass before and after the change.
        Debug.Log("原来的位置： " + player.rigidbody.centerOfMass);
        player.rigidbody.centerOfMass = p;
        Debug.Log("后来的位置： " + player.rigidbody.centerOfMass);
    }

    public void carMove (bool isPressed, Vector2 joystickend, Vector2 dir)
    {
        // Resetting the car returns early, so no drive, grip or steering is applied in that step.
        if (tooTigh || tooLow)
        {
            transform.position = bornPos;
            transform.localEulerAngles = bornEuler;
            return;
        }
        Vector3 forward = player.transform.forward;
        // Flattened but not renormalised, so on a 30 degree pitch the vector's length is about
        // 0.87 and the push is weaker.
        forward.y = 0;
        // Airborne cars and the rocket state skip all driving, grip and steering.
        if (!onFloor )
        {
            return;
        }
        if (carState == CarState.rocket )
        {
            return;
        }
        if (isPressed)
        {
            // A press from stop or slowDown restarts acceleration and resets accTime.
            if (carState == CarState.stop || carState == CarState.slowDown)
            {
                carState = CarState.accelerate;
                accTime = 0;
            }
            if (carState == CarState.accelerate)
            {
                float force0 = delta; 
                // Each force is 15 times the mass, applied at one left and one right point, with
                // the front wheel preferred and the back wheel as fallback. With both sides
                // present, the total is 30 times the mass, which is about 30 m/s² on flat ground
                // whatever the mass.
                Vector3 force = forward * 15 * player.rigidbody.mass;
                if (wheelsFL != null)
                {
                    player.rigidbody.AddForceAtPosition(force, wheelsFL.transform.position);
                }
                else if (wheelsBL != null)
                {
                     player.rigidbody.AddForceAtPosition(force, wheelsBL.transform.position);
                }
                
                if (wheelsFR != null)
                {
                    player.rigidbody.AddForceAtPosition(force, wheelsFR.transform.position);
                }
                else if (wheelsBR != null)
                {
                    player.rigidbody.AddForceAtPosition(force, wheelsBR.transform.position);
                }
                
                // The car switches to uniformMotion at a speed of 30 or more and back to
                // accelerate below 29. The 1-unit gap keeps the state from flipping every step.
                if (player.rigidbody.velocity.magnitude >= 30)
                {
                    carState = CarState.uniformMotion;
                }
            }
            if (carState == CarState.uniformMotion)
            {
                if (player.rigidbody.velocity.magnitude < 29)
                {
                    carState = CarState.accelerate;
                }
            }
        }
        else
        {
            // Releasing the stick turns either moving state into slowDown.
            if (carState == CarState.uniformMotion || carState == CarState.accelerate)
            {
                carState = CarState.slowDown;
            }
            if (carState == CarState.slowDown)
            {
                    
                // This is the speed along the car's forward axis, so reversing also counts as 1 or
                // less and stops the car.
                float p = Vector3.Dot(player.rigidbody.velocity, player.transform.forward);
                if (p <=1)
                {
                    carState = CarState.stop;

                    
                    slowDownTime = 0;
                }
                }
            if (carState == CarState.stop)
            {
                // Horizontal velocity is cleared but vertical velocity is kept, so gravity still
                // acts on a stopped car.
                player.rigidbody.velocity = new Vector3(0, player.rigidbody.velocity.y, 0);
            }
        }
        foreach (GameObject wheelSelf in AssembleCenter.wheelsSelf)
        {
            Vector3 wheelForward = wheelSelf.transform.forward;
            // The velocity is sampled at the car's position, so every wheel sees the same value
            // and only the wheel axes differ.
            var globalPointVelocity = player.rigidbody.GetPointVelocity(player.transform.position);
            float dot2 =  Vector3.Dot(globalPointVelocity, wheelSelf.transform.forward*2000);
            // Sideways slip is resisted at 5000 per unit of speed. Example: a slip of 2 m/s gives
            // a 10000 force against it at that wheel.
            float dot = Vector3.Dot(globalPointVelocity, wheelSelf.transform.right)*5000f;
            if (carState == CarState.slowDown)
            {
                // In slowDown, the rolling term becomes a constant 20000 pushing back along each
                // wheel's forward axis.
                dot2 = 20000f;
            }
            Vector3 dot2vector = -dot2 * wheelSelf.transform.forward;
            Vector3 dotvector = -dot * wheelSelf.transform.right;
            Debug.DrawLine(wheelSelf.transform.position,  wheelSelf.transform.position + dot2vector * 0.001f, Color.red);
            Debug.DrawLine(wheelSelf.transform.position,  wheelSelf.transform.position + dotvector * 0.001f, Color.green);
         
            // During uniformMotion only the sideways grip acts. Rolling resistance is skipped so
            // the car can hold its top speed.
            if (carState != CarState.uniformMotion)
            {
                player.rigidbody.AddForceAtPosition(dot2vector, wheelSelf.transform.position);
            }
            player.rigidbody.AddForceAtPosition(dotvector, wheelSelf.transform.position);
        }
        //turn
        
        if (isPressed)
        {
            // Turns the joystick into a clockwise angle from +y. Examples: (0, 1) gives 0, (1, 0)
            // gives 90 and (-1, 0) gives 360 - 90 = 270.
            float dirAngel = 0;
            if (dir.x >= 0)
            {
                dirAngel = Mathf.Acos(dir.normalized.y) * 180 / 3.1415926f;
            }
            else
            {
                dirAngel = 360 -Mathf.Acos(dir.normalized.y) * 180 / 3.1415926f;
            }
            // Adding the camera's yaw makes steering relative to the camera. The checks below wrap
            // the result into [-180, 180). Example: a target of 350, a car yaw of 10 and a camera
            // yaw of 0 give 340, which becomes -20.
            delta = dirAngel - player.transform.eulerAngles.y;
            float cameraAngle = Camera.main.transform.eulerAngles.y;
            delta += cameraAngle;
            
            if (delta >= 540f)
            {
                delta -= 720;
            }
            if (delta >= 180)
            {
                delta -= 360;
            }
            if (delta < -180)
            {
                delta += 360;
            }
            if (delta < -540)
            {
                delta += 720;
            }

            // Steering is halved when the camera's follow mode is on.
            if (BattleCameraControlByFinger.followMethod)
            {
                delta /= 2;
            }
            // Yaw speed is set directly rather than through torque. Example: a delta of -20 at a
            // 0.02 s step gives -0.8 rad/s.
            player.rigidbody.angularVelocity = Vector3.up * Time.fixedDeltaTime * delta * 2;
            carRotateState = CarRotateState.uniformMotion;
        }
        else
        {
            // On release, a torque against the current spin is applied. Its x and z parts are
            // zeroed so only yaw is damped.
            Vector3 v = -player.rigidbody.angularVelocity  * Time.fixedDeltaTime * slowDownRate * 1000 * player.rigidbody.mass;
            v.x = 0;
            v.z = 0;
            player.rigidbody.AddTorque(v);
        }
    }
    
    
    
    
    
    /// <summary>
    /// An alternative drive that uses the same camera-relative angle, wrapped into (-180, 180]. It
    /// pushes half of 100 times the mass at each front wheel, so both wheelsFL and wheelsFR must be
    /// assigned.
    /// </summary>
    public void carMove2 (bool isPressed, Vector2 joystickend, Vector2 dir)
    {
        if (isPressed)
        {
            float dirAngel = 0;
            if (dir.x >= 0)
            {
                dirAngel = Mathf.Acos(dir.normalized.y) * 180 / 3.1415926f;
            }
            else
            {
                dirAngel = 360 -Mathf.Acos(dir.normalized.y) * 180 / 3.1415926f;
            }
            float delta = dirAngel- player.transform.eulerAngles.y;
            float cameraAngle = Camera.main.transform.eulerAngles.y;
            delta += cameraAngle;
            if (delta > 180)
            {
                delta -= 360;
            }
            if (delta < -180)
            {
                delta += 360;
            }
            Vector3 forward = player.transform.forward;
            forward.y = 0;
            if (isPressed)
            {
                float force0 = delta; 
                Vector3 force = forward * 100 * player.rigidbody.mass;
                Vector3 sideForce = player.transform.up * force0 * 0.5f * player.rigidbody.mass;
                player.rigidbody.AddForceAtPosition(force/2, wheelsFL.transform.position);
                player.rigidbody.AddForceAtPosition(force/2, wheelsFR.transform.position);
            }
        }
    }
    
    public enum CarState
    {
        stop, 
        accelerate, 
        slowDown, 
        uniformMotion, 
        /// <summary>
        /// While carState is rocket, carMove skips all driving, grip and steering.
        /// </summary>
        rocket
    }
    
    public enum CarRotateState
    {
        stop, 
        accelerate, 
        slowDown, 
        uniformMotion
    }
}
