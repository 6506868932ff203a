/*
 * Lowers the rigidbody's centre of mass one unit when play starts.
 */
using UnityEngine;

public class Car_Parameter : MonoBehaviour
{

    void Start()
    {
        // 向下移动车辆的重心位置
        this.rigidbody.centerOfMass = new Vector3(0, -1, 0);
    }

    void Update()
    {
    


    }
}
