/*
 * Provides a raycast suspension for one wheel of the car whose root object holds the Rigidbody. In
 * each physics step it casts a ray down the wheel's up axis for wheelHeight plus dampTravel. On a
 * hit, it turns the hit distance into a compression and a damper term from the car's point
 * velocity, pushes the car up at the wheel and moves the wheel mesh. With no hit, it pushes the
 * car down with a quarter of the car's weight. MyCarControler sets wheelHeight per wheel type.
 */
using UnityEngine;

public class WheelControler : MonoBehaviour
{
    // The car itself
    GameObject player;
    float shouldBePosY;

    float fullCompressionSpringForce;
    Rigidbody carRigid;
    Vector3 forcePos;
    Vector3 originalPosition;
    Vector3 carRotation;
    bool onGround;
    public RaycastHit hitGround;
    Vector3 tempVector3;
    Vector3 localVelo;
    Transform tr;
    Vector3 groundNormal;
    float damperForce;
    float originLen = 1f;

    float compression;
    float WheelHeightChange;
    ParticleEmitter skidSmoke;
    float FloatingStartTime;
    bool floatingflag;
    float BounceStartTime;
    public float dampForce = 10000f;
    public float dampTravel = 0.05f;

    public float wheelRadius = 1f;
    public float wheelWidth = 0.25f;
    public float wheelHeight = 0.8f;

    public float intensityFactor = 1f;
    int lastSkidmark = -1;
    public float BounceRatio = 3f;
    public bool isRearWheel = true;
    public bool isTouchGround = false;

    void Start ()
    {
        // The root object is the one whose Rigidbody is read just below.
        player = gameObject.transform.root.gameObject;
        shouldBePosY = gameObject.transform.position.y;
        originalPosition = gameObject.transform.localPosition;

        /* Get the rigid body*/
        carRigid = player.gameObject.rigidbody;
        // A quarter of the car's weight, shared across four wheels. Example: mass 5000 at gravity
        // -9.81 gives 12262.5.
        fullCompressionSpringForce = carRigid.mass * -UnityEngine.Physics.gravity.y * 0.25f;
        forcePos = originalPosition;

        tr = transform;
        // Replaces the inspector value with the same quarter weight.
        dampForce = carRigid.mass * -UnityEngine.Physics.gravity.y * 0.25f;
	
    }
    void FixedUpdate ()
    {
        wheelsControl();
    }
    int printCount;
    void wheelsControl ()
    {
        printCount++;

        // Recomputed each step so the force follows any change in the car's mass.
        fullCompressionSpringForce = carRigid.mass * -UnityEngine.Physics.gravity.y * 0.25f;
        Debug.DrawLine(transform.position, transform.position - transform.up*(dampTravel + wheelHeight), Color.yellow); 
        // With the defaults, the ray is 0.8 + 0.05 = 0.85 long.
        onGround = Physics.Raycast(transform.position, -transform.up, out hitGround, dampTravel + wheelHeight);

        if (onGround)
        {
            
            dampTravel = 0.05f;
            tempVector3 = carRigid.GetPointVelocity(tr.position);
            localVelo = tr.InverseTransformDirection(tempVector3);
            groundNormal = tr.InverseTransformDirection(hitGround.normal);
            damperForce = Vector3.Dot(localVelo, groundNormal) * dampForce;
            // Example with wheelHeight 0.8: a hit at 0.8 gives 1, a hit at 0.85 gives 0, and a hit
            // at 0.75 gives 2, which is capped to 1.2 below.
            compression = 1 - (hitGround.distance - wheelHeight) / dampTravel;
            // Zero at compression 1 or more. At compression 0 it is -0.05, and the mesh drops by
            // half of that, 0.025.
            WheelHeightChange = -Mathf.Clamp01(1f - compression) * dampTravel;
            tr.localPosition = new Vector3(originalPosition.x, originalPosition.y + WheelHeightChange * 0.5f, originalPosition.z);
            if (compression > 1.2f)
            {
                compression = 1.2f;
            }
            if (compression < -1.2f)
            {
                compression = -1.2f;
            }
            // Example at compression 1 with mass 5000: 12262.5 × 3 = 36787.5 up, minus the damper.
            // Moving toward the ground makes the damper negative, which adds push.
            tempVector3 = (fullCompressionSpringForce * BounceRatio * compression - damperForce) * tr.up;
            carRigid.AddForceAtPosition(tempVector3, tr.position);
            FloatingStartTime = Time.time;


        }
        else
        {
            // Airborne wheels add an extra downward pull of a quarter of the car's weight.
            tempVector3 = -fullCompressionSpringForce * 1 * tr.up;
            carRigid.AddForceAtPosition(tempVector3, tr.position);
        }

        isTouchGround = onGround;
        
    }

    /// <summary>
    /// A larger height lengthens the ray, so the wheel holds the car higher.
    /// </summary>
    public void steWheelHeight (float height0)
    {
        wheelHeight = height0;
    }
}
