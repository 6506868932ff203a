using UnityEngine;

public class DianCiPaoControl : MonoBehaviour
{
    public Transform effe;

    public Transform tr;

    // Use this for initialization
    void Start ()
    {
        tr = transform;
    }

    // Update is called once per frame
    void Update ()
    {
        // Copies the effe world pose each frame; the world euler angles are written as local ones.
        tr.position = new Vector3(effe.position.x, effe.position.y, effe.position.z);

        tr.localEulerAngles = effe.eulerAngles;
    }
}
