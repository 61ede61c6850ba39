/*
 * Each object ball plays a sound when it strikes an edge, another ball or a hole, all found by
 * tag. On entering a hole it hides itself, stops, and lowers the count kept on the pool table's
 * BallsCounting component.
 */
using UnityEngine;
    /// <summary>
    /// Controls the behavior of the ball in a billiards game.
    /// </summary>
public class BallController : MonoBehaviour
{
    // Variables 
    public bool isMoving = false;

    public GameObject poolTable;  
     
    public AudioSource HitEdge;   
    public AudioSource HitBall;  
    public AudioSource HitHoles;

    private SpriteRenderer spriteRenderer;
    private CircleCollider2D circleCollider;
    private Rigidbody2D rb;

    /// <summary>
    /// This count is shared by every ball on the table; BallsCounting shows the end menu once it
    /// reaches zero.
    /// </summary>
    private BallsCounting balls; 

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();                         
        circleCollider = GetComponent<CircleCollider2D>();                      
        rb = GetComponent<Rigidbody2D>();

        balls = poolTable.GetComponent<BallsCounting>();                         
    }

    private void Update() // Rerun every frame 
    {
        // Any nonzero speed, however small, counts as moving.
        if (rb.velocity.magnitude > 0)
        {
            isMoving = true;
            return;
        }
        isMoving = false;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Edge")
        {
            HitEdge.Play();
        }

        if (collision.gameObject.tag == "Balls")
        {
            HitBall.Play();
        }

        if (collision.gameObject.tag == "Holes")
        {
            HitHoles.Play();

            spriteRenderer.enabled = false;
            // With its collider off, the pocketed ball cannot collide with anything again, so it
            // is only counted once.
            circleCollider.enabled = false;
            rb.velocity = Vector2.zero;

            // Starting from 15, the fifteenth pocketed ball brings the count to 0 and ends the
            // game.
            balls.numberOfBalls--;
            Debug.Log(balls.numberOfBalls);
        }
    }
}
