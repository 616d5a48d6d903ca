/*
 * FixedUpdate reads the Horizontal axis and sets x velocity to input times speed, keeping vertical
 * velocity. Update uses that stored input to flip the sprite only when the direction's sign
 * changes. It also sends the input's absolute value to the animator as Speed. Zero input keeps the
 * current facing.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed;
    private float moveInput;
    private bool isRight;
    public Animator animator;
    public Vector3 playerHolder;
    public FlipScript flip;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        isRight = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(moveInput < 0 && isRight == true)
        {
            isRight = false;
            GetComponent<SpriteRenderer>().flipX = true;
        }
        if(moveInput > 0 && isRight == false)
        {
            isRight = true;
            GetComponent<SpriteRenderer>().flipX = false;
        }
        animator.SetFloat("Speed",Mathf.Abs(moveInput));
    }
    void FixedUpdate()
    {
        moveInput = Input.GetAxis("Horizontal");
        rb.velocity = new Vector2(moveInput * speed, rb.velocity.y);
    }
}
