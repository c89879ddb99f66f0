/*
 * Accelerates a Rigidbody from the Horizontal and Vertical input axes, with z position frozen.
 * Each frame it adds axis × acceleration × deltaTime to the velocity: at full axis, acceleration 1
 * and 60 fps, that is 1/60 per frame, about 1 unit/s gained per second. Every collision is
 * forwarded to each delegate in collision_callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class EECS494FunBallController : MonoBehaviour
{
    public float acceleration = 1;

    public delegate void VoidFunctionCollisionParam(Collision coll);
    public List<VoidFunctionCollisionParam> collision_callbacks = new List<VoidFunctionCollisionParam>();

    private Rigidbody rb;
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
    }

    // Update is called once per frame
    void Update()
    {

        rb.velocity += new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) * acceleration * Time.deltaTime;
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Callbacks run in list order, and each one receives the same Collision.
        foreach (VoidFunctionCollisionParam fxn in collision_callbacks)
        {
            fxn.Invoke(collision);
        }
    }
}
