/*
 * Sets up the shared enemy object as a heavy physics body. Each physics step it draws that body's
 * center-of-mass axes and runs the control step of every filled slot in the shared component
 * array. Start adds the Rigidbody, tags the object, gives the body child a convex mesh collider
 * and places a shadow instance under AssembleCenter.car. The center of mass is first lowered by 1
 * on y and then set to the local origin, so the origin is the value that stays. AIcarMove, when
 * called, orbits the enemy around the world origin.
 */
using UnityEngine;

public class EnemyControler : MonoBehaviour
{
    private MyCarControler.CarState enemyState;
    private float accTime;
    private float slowDownTime;
    private float time;

    private GameObject enemy;
    private GameObject enemy_body;
    private GameObject player;
    private bool touchPlayer;

    private float accRate = 2;
    private float slowDownRate = 2;

    public static Vector3 initPos = new Vector3(0, 1, -10);

    public MyCarControler.CarState getCarState ()
    {
        return enemyState;
    }
    
    public void setCarState (MyCarControler.CarState enemyState0)
    {
        enemyState = enemyState0;
    }

    void Start ()
    {
        enemy = AssembleCenter.enemy;
        
        // The Rigidbody is added first because every later enemy.rigidbody access in Start reads
        // this component.
        enemy.AddComponent<Rigidbody>();
        enemy.active = true;
        
        enemy.tag = "Enemy";
        enemy.rigidbody.mass = 5000;
        enemy.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        
        enemy.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        
        enemy.rigidbody.useGravity = true;
        enemy.rigidbody.angularDrag = 1.5f;
        enemy.rigidbody.drag = 1.5f;

        // Looked up by hierarchy path, so a body child must exist under enemy/car when Start runs.
        enemy_body = GameObject.Find("enemy/car/body");
        enemy_body.active = true;
        MeshCollider meshCollider = enemy_body.AddComponent<MeshCollider>();
        meshCollider.enabled = true;
        meshCollider.convex = true;

        GameObject shadow = (GameObject)Instantiate(Resources.Load("yingZi"));
        shadow.name = "shadow";
        shadow.transform.parent = AssembleCenter.car.transform;
        shadow.transform.localRotation = new Quaternion(0, 0, 0, 0);
        shadow.transform.localPosition = new Vector3(0, 0, 0);

        Vector3 tempVector3 = enemy.rigidbody.centerOfMass;
        print("o____centerOfMass: " + tempVector3);
        // Worked example: a center of (0, 0.5, 0) becomes (0, -0.5, 0).
        tempVector3.y = tempVector3.y - 1;
        print("centerOfMass: " + tempVector3);
        enemy.rigidbody.centerOfMass = tempVector3;

        // This overwrites the lowered value set just above, so the center of mass ends at the
        // local origin.
        setCenterOfMass(new Vector3(0, 0, 0));
        player = AssembleCenter.player;
    }

    void FixedUpdate ()
    {
        showCenterOfMass();
        // Only the first holoNum slots are visited, and empty slots are skipped.
        for (int i = 0; i < AssembleCenter.holoNum; i++)
        {
            if (AssembleCenter.CarComponents[i] != null)
            {
                AssembleCenter.CarComponents[i].control();
                
            }
        }
    }
    
    private void showCenterOfMass ()
    {
        
        // The local center of mass is added to the world position without being rotated, and the
        // lines are drawn along world axes.
        Vector3 centerOfMass = enemy.gameObject.rigidbody.centerOfMass + enemy.transform.position;
        Ray ray = new Ray();
        Debug.DrawLine(centerOfMass, centerOfMass + Vector3.up * 10, Color.blue);
        Debug.DrawLine(centerOfMass, centerOfMass + Vector3.right * 10, Color.blue);
        Debug.DrawLine(centerOfMass, centerOfMass + Vector3.forward * 10, Color.blue);
        
    }

    void setCenterOfMass (Vector3 p)
    {
        Debug.Log("原来的位置： " + enemy.rigidbody.centerOfMass);
        enemy.rigidbody.centerOfMass = p;
        Debug.Log("后来的位置： " + enemy.rigidbody.centerOfMass);
    }

    public void AIcarMove ()
    {
        time += Time.fixedDeltaTime;
        // Turns 100 degrees per second of fixed time about the vertical axis through the origin,
        // for example 2 degrees per call at a 0.02 s step.
        enemy.transform.RotateAround(Vector3.zero, Vector3.up, Time.fixedDeltaTime*100);
    }
}
