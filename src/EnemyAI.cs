/*
 * Chases the target while it is within moveRange, jumps when ground lies within rayRange to either
 * side, and faces the way it moved. It turns into enemyPart once the linked lamp is lit. Chasing
 * moves the transform directly, while the Rigidbody2D supplies gravity and jumps.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public GameObject target;
    public float speed;
    public float moveRange;
    private Rigidbody2D rb;
    public float jumpHeight;
    private bool isGrounded;
    public Transform groundDetector;
    public float checkRadius;
    public LayerMask ground;
    public float rayRange;
    public GameObject lamp;
    private bool lampLit;
    public GameObject enemyPart;
    public Vector3 movement;
    private Vector3 lastPosition;
    private bool isRight;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }
    void Update() {
        // Polled every frame; once the lamp's isLitUp is set, the enemy is swapped for an
        // enemyPart at its position.
        if(lamp.GetComponent<LampLight>().isLitUp) {
            Instantiate(enemyPart, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
    void FixedUpdate()
    {
        isGrounded = Physics2D.OverlapCircle(groundDetector.position, checkRadius, ground);
        if(Vector2.Distance(transform.position, target.transform.position) < moveRange) {
            transform.position = Vector2.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
        }
        // A ground-layer hit on either side while standing sets velocity to straight up at
        // jumpHeight, which also zeroes any horizontal velocity.
        RaycastHit2D hit = Physics2D.Raycast(groundDetector.transform.position, Vector2.left, rayRange, ground);
        RaycastHit2D hit2 = Physics2D.Raycast(groundDetector.transform.position, Vector2.right, rayRange, ground);
        if(hit == true && isGrounded == true) {
            rb.velocity = Vector2.up*jumpHeight;
        }
        if(hit2 == true && isGrounded == true) {
            rb.velocity = Vector2.up*jumpHeight;
        }
        // The enemy's own velocity over the last step; its sign sets the facing.
        movement = (transform.position - lastPosition)/Time.deltaTime;
        lastPosition = transform.position;
        // With exactly zero x movement neither branch runs, and the last facing stays.
        if(movement.x < 0) {
            GetComponent<SpriteRenderer>().flipX = true;
            isRight = false;
        }
        if(movement.x > 0) {
            GetComponent<SpriteRenderer>().flipX = false;
            isRight = true;
        }
    }
}
