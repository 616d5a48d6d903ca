/*
 * Handles the player's ground jump, one air jump, held-jump extension and a timed wall climb, and
 * feeds state flags to the animator. Update acts on Space presses using the isGrounded value from
 * the last FixedUpdate. FixedUpdate refreshes the ground and wall checks, extends a held jump,
 * sets rising and falling from vertical velocity, and runs the climb. Only ground contact restores
 * the air jump and the climb time.
 */
using UnityEngine;

public class Jumping : MonoBehaviour
{
    public float jumpVelocity;
    public bool isGrounded;
    public Transform groundDetect;
    public float checkRadius;
    public LayerMask ground;
    private bool singleJump;
    private float jumpCounter;
    public float jumpTime;
    private bool ifDoubleJumped;
    public float doubleJumpHeight;
    private bool isJumping;
    public ParticleSystem doubleParticles;
    private Rigidbody2D rb;
    public Transform wallDetect;
    private bool isWalled;
    public float checkRadius2;
    public float climbScale;
    public float climbVelocity;
    private float climbCounter;
    public float climbTime;
    private bool hasClimbed;
    public Animator animator;
    private bool jumping;
    private bool isRising;
    private bool isFalling;
    public AudioSource jumpSound;
    public AudioSource doubleJump;
    private bool jumpIsUp;
    private float jumps;
    public float movement;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        jumpCounter = jumpTime;
        climbCounter = climbTime;
    }

    // Update is called once per frame
    void Update()
    {
        float bottomPoint = transform.position.y - 0.8f;
        if(isGrounded == true)
        {
            ifDoubleJumped = false;
        }
        // A ground jump sets singleJump so FixedUpdate can keep lifting while Space is held; in
        // the air, only one extra jump is allowed until grounded again.
        if(Input.GetKeyDown(KeyCode.Space) && isGrounded == true)
        {
            rb.velocity = Vector2.up*jumpVelocity;
            singleJump = true;
            Instantiate(jumpSound, transform.position, Quaternion.identity);
        } else if (Input.GetKeyDown(KeyCode.Space) && isGrounded == false && ifDoubleJumped == false)
        {
            rb.velocity = Vector2.up*doubleJumpHeight;
            ifDoubleJumped = true;
            Instantiate(doubleJump, transform.position, Quaternion.identity);
            Instantiate(doubleParticles, new Vector3(transform.position.x, bottomPoint, transform.position.z), Quaternion.identity);
        }
        animator.SetBool("Is Jumping", isJumping);
        animator.SetBool("Is Grounded", isGrounded);
        animator.SetBool("If Double Jumped", ifDoubleJumped);
        animator.SetBool("Is Falling", isFalling);
    }

    void FixedUpdate()
    {
        // The box size is localScale divided by checkRadius; for example, scale (1,1) and
        // checkRadius 4 give a 0.25 by 0.25 box.
        isGrounded = Physics2D.OverlapBox(groundDetect.position, transform.localScale/checkRadius, 0, ground);
        movement = rb.velocity.x;
        // Holding Space after a ground jump reapplies jumpVelocity each step until jumpCounter
        // runs out; once Space is released, the counter refills.
        if(Input.GetKey(KeyCode.Space) && singleJump == true)
        {
            if(jumpCounter > 0)
            {
                rb.velocity = Vector2.up*jumpVelocity;
                jumpCounter -= Time.deltaTime;
            } else
            {
                singleJump = false;
            }
        } else
        {
            jumpCounter = jumpTime;
            singleJump = false;
        }
        // An exact zero vertical speed counts as neither rising nor falling.
        if(rb.velocity.y == 0)
        {
            isJumping = false;
            isFalling = false;
        }
        if(rb.velocity.y > 0)
        {
            isJumping = true;
            isFalling = false;
        }
        if(rb.velocity.y < 0)
        {
            isFalling = true;
            isJumping = false;
        }
        isWalled = Physics2D.OverlapCircle(wallDetect.position, checkRadius2, ground);
        // Needs a wall, Left Shift and Space together; the player lifts at climbVelocity under
        // gravity climbScale for about climbTime seconds, and then hasClimbed stops it.
        if(isWalled == true && hasClimbed == false && Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.Space)) 
        {
            if(climbCounter >= 0) 
            {
                rb.gravityScale = climbScale;
                rb.velocity = Vector2.up*climbVelocity;
                climbCounter -= Time.deltaTime;
            }
            else 
            {
                hasClimbed = true;
            }
        }else
        {
                // Releasing a key or leaving the wall restores gravity 3 and clears hasClimbed,
                // but climbCounter refills only on ground, so a spent climb stays spent in the
                // air.
                hasClimbed = false;
                rb.gravityScale = 3f;
        }
        if(isGrounded == true)
        {
            hasClimbed = false;
            climbCounter = climbTime;
        }
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(groundDetect.position, transform.localScale/checkRadius);
        Gizmos.DrawWireCube(wallDetect.position, transform.localScale/checkRadius2);
    }
}
