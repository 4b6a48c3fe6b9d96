/*
 * Moves the player character from the Horizontal and Vertical axes and jumps with the Jump button.
 * Each Update reads input, tests for ground with a box overlap, then steers the rigidbody and
 * drives the animator's running flag. Velocity and facing change only when there is input, the
 * sphere probed just ahead is clear and the player is grounded. Otherwise running is set false and
 * the body keeps its physics velocity.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [Header("Player movement")]
    public float movementSpeed = 3f;    
    public float rotationSpeed = 14f;
    public float acceleration = 30f;
    public bool running = true;
    public float checkSize=0.3f;
    [Range(0,2)]
    public float checkDistance =0.5f;
    public bool showGizmo;
    public float jumpForce = 10f;
    public Animator animator;
    [Header("Physics")]
    public LayerMask groundLayer;
    public Transform groundCheck;
    public bool grounded;
    public Vector3 groundCheckSize;
    [Header("Collision Pre-detection")]
    public LayerMask checkLayer;
    public Transform checkPoint;

    private float horizontal, vertical;
    private Vector3 direction;
    private float speed;
    private Vector3 desiredVelocity;

    private Rigidbody rigidbody;

    private Collider[] colliderBuffer;
    public Vector3 jump;
    void Start()
    {
        // The jump impulse is jump times jumpForce, so with the defaults the upward impulse is 2 ×
        // 10 = 20; Start overwrites any inspector value of jump.
        jump = new Vector3(0f,2f,0f);
        rigidbody = GetComponent<Rigidbody>();
        colliderBuffer = new Collider[1];
    }

    // Update is called once per frame
    void Update()
    {
        Controls();
        GroundCheck();
        Movement();

    }

void OnDrawGizmos()
{
    if (!showGizmo)
    {
        return;
    }

    Gizmos.color = Color.white;
    Gizmos.DrawWireSphere(checkPoint.position,checkSize);

    Gizmos.color = Color.red;
Gizmos.DrawWireCube(groundCheck.position, groundCheckSize);
}

void Controls()
{
    horizontal = Input.GetAxis("Horizontal");
    vertical = Input.GetAxis("Vertical");

}

    void GroundCheck()
    {
        colliderBuffer[0] = null;
        Physics.OverlapBoxNonAlloc(groundCheck.position, groundCheckSize/2, colliderBuffer, transform.rotation, groundLayer);
        grounded = colliderBuffer[0] != null;
    }
    bool CollisionPreDetection()
    {
        colliderBuffer[0] = null;
        Physics.OverlapSphereNonAlloc(checkPoint.position, checkSize, colliderBuffer, checkLayer);
        return colliderBuffer[0] != null;
    }

    void Movement()
    {
        direction.Set(horizontal, 0f, vertical);
        direction = Vector3.ClampMagnitude(direction, 1f);
        desiredVelocity = direction * movementSpeed;

        // The probe keeps its own height and sits checkDistance ahead of the body's x and z in the
        // input direction; with no input it sits at the body's x and z.
        checkPoint.position = new Vector3(transform.position.x, checkPoint.position.y, transform.position.z) + (direction * checkDistance);


        if((horizontal != 0f || vertical != 0f) && !CollisionPreDetection() && grounded){//movement
                animator.SetBool("running", true);
                // MoveTowards changes velocity by at most acceleration × deltaTime per frame,
                // about 0.5 per frame at 30 and 60 fps, so going from rest to speed 3 takes about
                // six frames.
                rigidbody.velocity = Vector3.MoveTowards(rigidbody.velocity,desiredVelocity,acceleration * Time.deltaTime);
                Debug.DrawRay(transform.position, rigidbody.velocity);
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(desiredVelocity), rotationSpeed * Time.deltaTime);
        }else{
            animator.SetBool("running", false);
        }
        if (Input.GetButtonDown("Jump") && grounded)//jump
        {
            Jump();
        }
        
    }

    public void Jump()
    {
        rigidbody.AddForce(jump * jumpForce, ForceMode.Impulse);
        
    }
}
