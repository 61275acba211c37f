/*
 * Moves a Rigidbody over map geometry: Update samples six keys into flags, and FixedUpdate
 * raycasts down to find the floor, places the body at floor plus a hover height and steps it along
 * its own axes. Up and down work only while the body's y lies inside limits measured from the last
 * floor height.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public Rigidbody Target;
    public Transform LookAt;
    public LayerMask MapLayerMask;
    public KeyCode forwardKeycode = KeyCode.W;
    public KeyCode backwardKeycode = KeyCode.S;
    public KeyCode leftKeycode = KeyCode.A;
    public KeyCode rightKeycode = KeyCode.D;
    public KeyCode upKeycode = KeyCode.Space;
    public KeyCode downKeycode = KeyCode.LeftControl;
    private bool forward;
    private bool backward;
    private bool left;
    private bool right;
    private bool up;
    private bool down;
    private float floorHeight;
    /// <summary>
    /// Height is never clamped itself; Update stops up and down once y passes floor plus these
    /// bounds.
    /// </summary>
    private float maxHeight = 1.5f;
    private float minHeight = 0.2f;
    private float height = 1.5f;


    void Awake()
    {

    }

    void Reset()
    {
        forward = false;
        backward = false;
        left = false;
        right = false;
        up = false;
        down = false;
    }

    // Update is called once per frame
    void Update()
    {
        forward = Input.GetKey(forwardKeycode);
        backward = Input.GetKey(backwardKeycode);
        right = Input.GetKey(rightKeycode);
        left = Input.GetKey(leftKeycode);
        up = Input.GetKey(upKeycode) && Target.transform.position.y < (floorHeight + maxHeight);
        down = Input.GetKey(downKeycode) && Target.transform.position.y > (floorHeight + minHeight);
    }

    void LateUpdate()
    {

    }

    void FixedUpdate()
    {
        RaycastHit hit;
        // Casts up to 10 units along the body's down axis; on a miss floorHeight keeps its last
        // value, zero at start.
        if (Physics.Raycast(Target.position, -Target.transform.up, out hit, 10.0f, MapLayerMask))
        {
            floorHeight = hit.point.y;
        }
        Vector3 pos = new Vector3(Target.transform.position.x, floorHeight + height, Target.transform.position.z);
        // Each step moves 0.05 units, so at a 50 Hz fixed rate that is 2.5 units per second.
        pos += forward ? Target.transform.forward * 0.05f : Vector3.zero;
        pos -= backward ? Target.transform.forward * 0.05f : Vector3.zero;
        pos += right ? Target.transform.right * 0.05f : Vector3.zero;
        pos -= left ? Target.transform.right * 0.05f : Vector3.zero;
        // Height changes after pos is built, so they show in the next step.
        height += up ? 0.02f : 0.0f;
        height -= down ? 0.02f : 0.0f;
        Target.MovePosition(pos);
    }
}
