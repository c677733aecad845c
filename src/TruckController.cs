/*
 * Drives a vehicle with six wheel colliders from arrow keys or touch flags and keeps the visible
 * wheel meshes in step with those colliders. Each frame, Update mirrors the body's pose onto the
 * move transform and applies throttle, brake and steering through moveCar. It puts the body back
 * at resetPoint if it drops below Y 0, spins all six wheel meshes by their colliders' rpm, and
 * then seats four of them on the ground with wheelPossision. The touch methods only toggle the
 * forward and reverse flags that moveCar reads alongside the keys.
 */
using UnityEngine;

public class TruckController : MonoBehaviour
{
    public Transform resetPoint;
    public WheelCollider FrontLeftWheel, FrontRightWheel;
    public WheelCollider RearLeftWheel, RearRightWheel;
    public WheelCollider MiddleLeftWheel, MiddleRightWheel;
    public float maxTroque = 140f;
    public float revMaxTroque = 100f;
    public float topSpeed = 150f;
    public float decellarationSpeed = 30f;
    public Transform FL, FR, RL, RR, ML, MR,move;
    public WheelFrictionCurve FrontleftCorve, FrontrightCorve;
    public WheelFrictionCurve RearleftCorve, RearrightCorve;
    private float mySidewayFriction;
    private float myForwordFriction;
    private float slipSidewayFriction;
    private float slipForwordFriction;
    public float speed;
    public bool leftCheck, rightCheck;
    bool forCheck, revCheck;
    float currentSpeed1;
    float currentsteer1;
    public float currentSpeed, currentsteer;
    private float speedFactor;
    public Vector3 centerofMass1;
    public Rigidbody rb;
    public bool staight;
    public GameObject[] g1;
    Quaternion rotation;
    private void Awake()
    {
    }
   /// <summary>
   /// Sets the rigidbody's centre of mass from centerofMass1 and then caches rb, which moveCar's
   /// AddForce calls rely on.
   /// </summary>
   void Start()
    {
            staight = true;
            GetComponent<Rigidbody>().centerOfMass = centerofMass1;
            rb = GetComponent<Rigidbody>();
            Debug.Log(FrontLeftWheel.transform.up);
    }
    // Update is called once per frame
    private void Update()
    {
        move.transform.position = transform.position;
        move.transform.rotation = transform.rotation;
        moveCar();
        // Below Y 0 the body is moved to resetPoint. Only the position changes, so the rotation
        // and the Rigidbody's velocity carry over.
        if(transform.position.y<0)
        {
            transform.position = resetPoint.position;
        }
        // Dividing rpm by 60 gives revolutions per second, multiplying by 360 gives degrees per
        // second, and the result is scaled by frame time. For example, 120 rpm is 720 degrees per
        // second, or 14.4 degrees in a 0.02 s frame. The middle pair spins here, but
        // wheelPossision does not reposition it.
        FL.Rotate((FrontLeftWheel.rpm / 60) * 360 * Time.deltaTime, 0f, 0f);
        FR.Rotate((FrontRightWheel.rpm / 60) * 360 * Time.deltaTime, 0f, 0f);
        RL.Rotate((RearLeftWheel.rpm / 60) * 360 * Time.deltaTime, 0f, 0f);
        RR.Rotate((RearRightWheel.rpm / 60) * 360 * Time.deltaTime, 0f, 0f);
        ML.Rotate((MiddleLeftWheel.rpm / 60) * 360 * Time.deltaTime, 0f, 0f);
        MR.Rotate((MiddleRightWheel.rpm / 60) * 360 * Time.deltaTime, 0f, 0f);
        wheelPossision();
    }
    /// <summary>
    /// For each corner wheel, casts a ray down the collider's up axis for radius plus suspension
    /// travel, so radius 0.5 with suspension 0.3 casts 0.8. On a hit, the mesh centre goes one
    /// radius above the hit point so the tyre meets the ground. On a miss, it hangs at full
    /// suspension extension below the collider.
    /// </summary>
    public void wheelPossision()
    {
        RaycastHit hit;
        Vector3 wheelPos;
        if (Physics.Raycast(FrontLeftWheel.transform.position, -FrontLeftWheel.transform.up, out hit, FrontLeftWheel.radius + FrontLeftWheel.suspensionDistance))
        {
            wheelPos = hit.point + FrontLeftWheel.transform.up * FrontLeftWheel.radius;
        }
        else
            wheelPos = FrontLeftWheel.transform.position - FrontLeftWheel.transform.up * FrontLeftWheel.suspensionDistance;
        FL.transform.position = wheelPos;

        if (Physics.Raycast(RearLeftWheel.transform.position, -RearLeftWheel.transform.up, out hit, RearLeftWheel.radius + RearLeftWheel.suspensionDistance))
        {
            wheelPos = hit.point + RearLeftWheel.transform.up * RearLeftWheel.radius;
        }
         else
            wheelPos = RearLeftWheel.transform.position - RearLeftWheel.transform.up * RearLeftWheel.suspensionDistance;
        RL.transform.position = wheelPos;


        if (Physics.Raycast(FrontRightWheel.transform.position, -FrontRightWheel.transform.up, out hit, FrontRightWheel.radius + FrontRightWheel.suspensionDistance))
        {
            wheelPos = hit.point + FrontRightWheel.transform.up * FrontRightWheel.radius;
        }
        else
            wheelPos = FrontRightWheel.transform.position - FrontRightWheel.transform.up * FrontRightWheel.suspensionDistance;
        FR.transform.position = wheelPos;

        if (Physics.Raycast(RearRightWheel.transform.position, -RearRightWheel.transform.up, out hit, RearRightWheel.radius + RearRightWheel.suspensionDistance))
        {
            wheelPos = hit.point + RearRightWheel.transform.up * RearRightWheel.radius;
        }
        else
            wheelPos = RearRightWheel.transform.position - RearRightWheel.transform.up * RearRightWheel.suspensionDistance;
        RR.transform.position = wheelPos;
    }
    void FixedUpdate()
    {
    }

    public void moveCar()
    {
        // Forward drive comes from the touch flag or the up arrow, and the km/h speed is checked
        // against topSpeed. Below it, the rear colliders get maxTroque with brakes released, plus
        // a force of the same magnitude along the body's right axis. Above it, torque is cut and
        // decellarationSpeed is applied as brake torque.
        if (forCheck ||Input.GetKey(KeyCode.UpArrow))
        {
            speed = GetComponent<Rigidbody>().velocity.magnitude*3.6f;
            Debug.Log("Truck speed:"+ speed);
            if (speed <= topSpeed)
            {
                RearLeftWheel.motorTorque = maxTroque;
                RearRightWheel.motorTorque = maxTroque;
                rb.AddForce(transform.right * (maxTroque));
                RearLeftWheel.brakeTorque = 0;
                RearRightWheel.brakeTorque = 0;
            }
            else
            {
                RearLeftWheel.motorTorque = 0;
                RearRightWheel.motorTorque = 0;
                RearLeftWheel.brakeTorque = decellarationSpeed;
                RearRightWheel.brakeTorque = decellarationSpeed;
            }
        }
        else if (revCheck ||Input.GetKey(KeyCode.DownArrow))
        {

            // Wheel-based speed estimate, rounded and used in this class only for the log. Radius
            // 0.5 at 100 rpm gives 6 × 0.5 × 100 × 60 / 1000 = 18.
            currentSpeed = 6 * RearLeftWheel.radius * RearLeftWheel.rpm * 60 / 1000;
            currentSpeed = Mathf.Round(currentSpeed);
            Debug.Log("Reverse current speed:" + currentSpeed);
            // m/s × 3.6 gives km/h, as going forward, so 10 m/s reads 36 against topSpeed.
            speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
            if (speed <= topSpeed)
            {

                // Reverse puts negated revMaxTroque on the rear colliders and pushes along the
                // body's negative up axis rather than its right axis.
                RearLeftWheel.motorTorque = revMaxTroque * -1;
                RearRightWheel.motorTorque = revMaxTroque * -1;
                RearLeftWheel.brakeTorque = 0;
                RearRightWheel.brakeTorque = 0;
                rb.AddForce(transform.up* (revMaxTroque * -1));
            }
            else
            {
                RearLeftWheel.motorTorque = 0;
                RearRightWheel.motorTorque = 0;
                RearLeftWheel.brakeTorque = decellarationSpeed;
                RearRightWheel.brakeTorque = decellarationSpeed;
            }
        }
        else
        {
            // With no drive input, motor torque is cleared and decellarationSpeed is held as brake
            // torque, so the truck slows rather than rolling freely.
            speed = GetComponent<Rigidbody>().velocity.magnitude * 2.6f;
            RearLeftWheel.motorTorque =0;
            RearRightWheel.motorTorque = 0;
            RearLeftWheel.brakeTorque = decellarationSpeed;
            RearRightWheel.brakeTorque = decellarationSpeed;
        }
        // Left and right both apply currentsteer unchanged to the front colliders, so the
        // direction of the turn comes from whatever sets that public value. With neither flag set,
        // the wheels straighten and currentsteer is cleared to 0.
        if (leftCheck )
        {
            speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
            currentsteer1 = currentsteer;
            FrontLeftWheel.steerAngle = currentsteer;
            FrontRightWheel.steerAngle = currentsteer;
        }
        else if (rightCheck)
        {
            speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
            currentsteer1 = currentsteer;
            FrontLeftWheel.steerAngle = currentsteer;
            FrontRightWheel.steerAngle = currentsteer;
        }
        else
        {
            FrontLeftWheel.steerAngle = 0;
            FrontRightWheel.steerAngle = 0;
            currentsteer = 0;
        }
    }
    /// <summary>
    /// Touch counterpart of the up arrow: forCheck stays true, and moveCar keeps driving forward
    /// until touchUpForword clears it. If both flags are set, forward wins because moveCar tests it
    /// first.
    /// </summary>
    public void touchDownForword()
    {
        forCheck = true;
        Debug.Log("Yes car move...!");
    }
    public void touchUpForword()
    {
        forCheck = false;
        Debug.Log("Yes car stop...!");
    }

    /// <summary>
    /// Same pattern for reverse through revCheck, which touchUpBack clears.
    /// </summary>
    public void touchDownBack()
    {
        revCheck = true;
        Debug.Log("Yes car move back...!");
    }
    public void touchUpBack()
    {
        revCheck = false;
        Debug.Log("Yes car stop...!");
    }
}
