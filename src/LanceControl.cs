/*
 * Holds a damage value that starts at 10 and that setDamage replaces.
 */
using UnityEngine;

public class LanceControl : MonoBehaviour
{

    float damage = 10;

    /// <summary>
    /// The int argument is stored in a float field.
    /// </summary>
    public void setDamage (int damage0)
    {
        damage = damage0;
    }

    // Use this for initialization
    void Start ()
    {
        
    }
    
    // Update is called once per frame
    void Update ()
    {
        
    }

    void OnCollisionEnter (Collision collision)
    {
        GameObject tempGameObj = null;
        if (tempGameObj != null)
        {
            tempGameObj.name = name + "_effect";
            
            tempGameObj.transform.position = transform.position;
        }
        
       

    }
}
