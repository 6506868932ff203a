using UnityEngine;

public class MyGlobal : MonoBehaviour
{
    public static bool gameStarted = false;
    public static float enemy_hp = 100;
    public static int player_hp = 100;
    public static bool isWin = false;
    public static bool isLost = false;
    public static bool fire_missile = false;
    public static bool fire_gatlin = false;
    public static Vector3 forwardForce = Vector3.zero;
    public static Vector3 rubForce = Vector3.zero;
    public static float max_vel = 10;
    private GameObject enemy;

    public static void setfactor ()
    {
       
    }

    // Use this for initialization
    void Start ()
    {
        enemy = GameObject.Find("enemy");
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Breaks the enemy into pieces only once, and only on a win; isWin guards it because
        // enemy_hp is held at 0 every frame afterwards.
        if (enemy_hp <= 0 )
        {
            if ( !isWin && !isLost )
            {
                isWin = true;
                Debug.Log("win~~~~~~~~~~~~~~");
                // The list also holds the enemy root, so the root gets its own rigidbody too.
                Transform[] enemyChilds = enemy.GetComponentsInChildren<Transform>();
                foreach (  Transform child in enemyChilds )
                {
                    Debug.Log("lj:" + child.name);
                    GameObject childGo = child.gameObject;
                    childGo.AddComponent<Rigidbody>();
                    // Children are unparented so each piece flies on its own.
                    child.parent = null;
                    Vector3 bombPosition = enemy.transform.position;
                    bombPosition.y += 2;
                    childGo.rigidbody.AddExplosionForce(500, bombPosition, 100);
                    
                }
                
            }
            enemy_hp = 0;
        }
        // Losing also forces enemy_hp to 0, so no more hits count; the loss is no win.
        if (player_hp <= 0)
        {
            isLost = true;
            enemy_hp = 0;
            Debug.Log("You lost");
        }
    }
}
