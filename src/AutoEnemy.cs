/*
 * Pushes a rigidbody forward each physics step, caps its speed at CarSpeed, eases its x position
 * into the 2.5 to 7.5 band, and then forces its speed to 40 when a sensor sees an "Enemy".
 * SensorUse resets and sets enemyAhead, and FixedUpdate reads it straight after calling it, so the
 * flag only reflects the current step.
 */
using UnityEngine;

public class AutoEnemy : MonoBehaviour {

    public Rigidbody rb;
    public float CarSpeed;
    public int givePoint;
    int enemyAhead;
    Vector3 direction;
    RaycastHit hit;

	// Use this for initialization
	void Start () {
        // Start overwrites whatever givePoint was set to in the Inspector.
        givePoint = 1;
        rb = GetComponent<Rigidbody>();
	}
	
	void FixedUpdate () {
        // Speed grows by half each step until the CarSpeed cap below trims it.
        rb.velocity = rb.velocity*1.5f;
        float a = rb.velocity.magnitude;
        rb.AddForce(Vector3.forward * 10);
        // a is measured after the 1.5 scaling, so the cap sees the boosted speed.
        if(a > CarSpeed)
        {
            rb.velocity = rb.velocity.normalized * CarSpeed;
        }
        float clampedX = transform.position.x;
        if(clampedX < 2.5f)
        {
            clampedX = 2.5f;
        }
        if(clampedX > 7.5f)
        {
            clampedX = 7.5f;
        }
        Vector3 position = rb.position;
        // In FixedUpdate, deltaTime is the fixed step, so at 0.02 each call covers 0.2 of the gap;
        // for example, x=1 moves to 1.3.
        position.x = Mathf.Lerp(position.x, clampedX, 10f * Time.deltaTime);
        rb.position = position;
        SensorUse();
        if(enemyAhead == 1)
        {
            // This sets the speed to exactly 40 and overrides the CarSpeed cap, whichever is
            // larger.
            rb.velocity = rb.velocity.normalized * 40;
        }
	}
    void SensorUse()
    {
        enemyAhead = 0;
        float sensorRange = 15;
        // The centre ray follows the object's local forward axis.
        direction = transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(transform.position, direction * sensorRange, Color.green);
        if (Physics.Raycast(transform.position, direction, out hit, sensorRange))
        {
            if (hit.collider.gameObject.tag == "Enemy")
            {
                enemyAhead = 1;
            }
        }
        // The side rays sit 1.2 units off along world x and point along world forward, not along
        // the object's facing.
        Vector3 sideRayOrigin = new Vector3(transform.position.x - 1.2f, transform.position.y, transform.position.z);
        Debug.DrawRay(sideRayOrigin, Vector3.forward * sensorRange, Color.green);
        if (Physics.Raycast(sideRayOrigin, Vector3.forward, out hit, sensorRange))
        {
            if (hit.collider.gameObject.tag == "Enemy")
            {
                enemyAhead = 1;
            }
        }
        sideRayOrigin = new Vector3(transform.position.x + 1.2f, transform.position.y, transform.position.z);
        Debug.DrawRay(sideRayOrigin, Vector3.forward * sensorRange, Color.green);
        if (Physics.Raycast(sideRayOrigin, Vector3.forward, out hit, sensorRange))
        {
            if (hit.collider.gameObject.tag == "Enemy")
            {
                enemyAhead = 1;
            }
        }
    }
}
