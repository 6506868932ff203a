/*
 * Moves a thrown piece. At Start the root copies the car's rotation. Each physics step, its first
 * child is translated in its own space by (x, 0, 1) with x = type·cos(10t), and the grandchild
 * spins.
 */
using UnityEngine;

public class daFeiBiaoControl : MonoBehaviour
{
    float damage = 20;
    int type; //-1:left 1:right
    float releaseTime;
    Vector3 initPos;
    Vector3 carDir;
    float x;
    float z;
    GameObject child;
    GameObject grandChild;
    public Transform fatherCar;

    public void setFatherCar (Transform tr)
    {
        fatherCar = tr;
    }

    // Use this for initialization
    void Start ()
    {
        child = gameObject.transform.GetChild(0).gameObject;
        grandChild = child.transform.GetChild(0).gameObject;
        gameObject.tag = "ziDan_daFeiBiao_1";
        gameObject.transform.rotation = fatherCar.rotation;
        initPos = gameObject.transform.position;
        carDir = fatherCar.forward;
        // An object named "left" gets type -1, and any other name gets 1, which mirrors both the
        // weave and the spin.
        if ( name == "left")
        {
            type = -1;
        }
        else
        {
            type = 1;
        }

    }
    
    void FixedUpdate ()
    {
        if ( gameObject == null )
        {
            return;
        }
        releaseTime += Time.fixedDeltaTime;
        z = releaseTime*10;
        // Example: at t = 0, x is ±1. The weave repeats every 2π/10 ≈ 0.63 s, and the forward move
        // is 1 unit per step.
        x = 0 + 1f*Mathf.Cos(z)*type;
        
        Vector3 tempPosition = new Vector3(x, 0, 1);
        if ( child == null || grandChild == null )
        {
            return;
        }
        child.transform.Translate(tempPosition);
        // The spin direction follows type, so left and right pieces turn opposite ways.
        grandChild.transform.RotateAroundLocal(-Vector3.up*type, 0.2f);
    }
}
