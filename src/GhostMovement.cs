/*
 * Moves the ghost character from the Horizontal2 and Vertical2 axes and lets it fire bullets with
 * Left Control. Each Update reads input, tests for ground with a box overlap, steers the
 * rigidbody, then tries to shoot and runs down the cooldown. Movement probes a sphere just ahead
 * in the input direction and changes velocity and facing only when that probe is clear and the
 * ghost is grounded. Both overlap tests share one single-slot collider buffer.
 */
using UnityEngine;

public class GhostMovement : MonoBehaviour
{
    [Header("Player movement")]
    public float movementSpeed = 3f;    
    public float rotationSpeed = 14f;
    public float acceleration = 30f;

    public float coolDown = 3f;
    public float coolDownTimer;
    public int recoilForce = 10;
    public float checkSize=0.3f;
    [Range(0,2)]
    public float checkDistance =0.5f;
    public bool showGizmo;
    public float jumpForce = 10f;
    public GameObject bulletPrefab;
    public Transform shootingPoint;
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
    private void Shoot(){
        if(coolDownTimer <= 0 &&  Input.GetKeyDown(KeyCode.LeftControl)){
            Debug.Log("Fire");
            // The cooldown restarts on each shot, and Update subtracts deltaTime until it reaches
            // zero, so with coolDown 3 the next shot is allowed about three seconds later.
            coolDownTimer =coolDown;
            GameObject bullet = Instantiate(bulletPrefab, shootingPoint.position, Quaternion.LookRotation(transform.forward));
            Rigidbody bulletRb = bullet.GetComponent<Rigidbody>();
            // ForceMode.Force applies recoilForce along the ghost's facing for one step; the
            // bullet prefab needs a Rigidbody for GetComponent to return one.
            bulletRb.AddForce(transform.forward * recoilForce, ForceMode.Force);
        }
    }
    void Start()
    {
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
        Shoot();
        if (coolDownTimer > 0)
        {
            coolDownTimer -= Time.deltaTime;
        }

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
    horizontal = Input.GetAxis("Horizontal2");
    vertical = Input.GetAxis("Vertical2");

}

    void GroundCheck()
    {
        colliderBuffer[0] = null;
        // OverlapBoxNonAlloc takes half extents, so halving groundCheckSize makes the tested box
        // match the red gizmo cube.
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
        // Clamping keeps diagonals from being faster: input (1,0,1) has length about 1.41 and
        // becomes about (0.71,0,0.71), so desiredVelocity stays at movementSpeed.
        direction = Vector3.ClampMagnitude(direction, 1f);
        desiredVelocity = direction * movementSpeed;

        checkPoint.position = new Vector3(transform.position.x, checkPoint.position.y, transform.position.z) + (direction * checkDistance);


        if(horizontal != 0f || vertical != 0f){//movement
            if (!CollisionPreDetection())
            {


            if(grounded){
                rigidbody.velocity = Vector3.MoveTowards(rigidbody.velocity,desiredVelocity,acceleration * Time.deltaTime);
                Debug.DrawRay(transform.position, rigidbody.velocity);
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(desiredVelocity), rotationSpeed * Time.deltaTime);
                
                }
            }
        }

        
        
    }
}
