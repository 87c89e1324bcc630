using UnityEngine;
using ControlFreak2;
using UnityEngine.UI;
/// <summary>
/// Physics-driven ball movement from the Control Freak 2 left stick. Each public bool turns on one
/// movement mode, and several can run at once.
/// </summary>
public class CubeController : MonoBehaviour
{
    public float speed;
    Rigidbody rb = default;

    public InputRig.Touch Mytouch;
    public bool ismoving=false;
    Vector3 _target;
    float zpos;
    float xpos;
    public bool impulse;
    public bool Acceleration;
    public bool Force;
    public bool Velocity;
    public bool Translate;
    public bool ismove;
    public GameObject Arrow;
    public static CubeController CC;
    // Use this for initialization
    void Start()
    {
        if (CC == null)
        {
            CC = this;
        }
        rb = GetComponent<Rigidbody>();

    }

    void FixedUpdate()
    {

        float horizontalInput = CF2Input.GetAxis("Horizontal");// horizontal input left stick
        float verticalInput = CF2Input.GetAxis("Vertical"); // vertival input left stick
        Vector3 moveInput = new Vector3(horizontalInput, 0, verticalInput);
        // Any key or touch counts as moving. With no input, the arrow is hidden and velocity is
        // zeroed further down, so the ball stops immediately.
        if (!CF2Input.anyKey)
        {
            ismove = false;
            Arrow.gameObject.SetActive(false);
        }
        if (CF2Input.anyKey)
        {
            ismove = true;
            Arrow.SetActive(true);
        }
        // if velcoity is true: 
        if (Velocity &&ismove)
        {
            rb.AddForce((moveInput) * speed, ForceMode.VelocityChange);
        }
        if (Acceleration)
        {
            rb.AddForce((moveInput) * speed, ForceMode.Acceleration);
        }
        if (impulse)
        {
            // Scaling by fixedDeltaTime makes the impulse a per-step amount instead of a full
            // burst every step.
            rb.AddForce((moveInput) * speed * Time.fixedDeltaTime, ForceMode.Impulse);
        }
        if (Force)
        {
            rb.AddForce(moveInput * speed, ForceMode.Force);
        }
        if (Translate && ismove)
        {

            // Translate moves the transform directly, so it bypasses physics and the velocity
            // reset below; the stick gives a world direction, whatever way the ball has rolled.
            rb.transform.Translate(moveInput * speed, Space.World);
        }
        if (!ismove)
        {
            rb.velocity = Vector3.zero;
        }
        // With no stick input, moveInput is zero and LookRotation receives a zero vector. The
        // arrow is hidden in that case.
        Arrow.transform.rotation = Quaternion.LookRotation(moveInput);
    }
}
