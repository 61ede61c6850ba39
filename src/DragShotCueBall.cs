using UnityEngine;
/// <summary>
    /// Controls the behavior of the cue ball in a billiards game.
    /// </summary>
public class DragShotCueBall : MonoBehaviour
{
    private float power = 3f;

    private Camera cam;
    private Rigidbody2D rb;
    private SpriteRenderer spriteRenderer;
    private CircleCollider2D circleCollider;


    private Vector2 force; // velocity
    private Vector3 StartPoint; // starting position
    private Vector3 EndPoint; // end position
    private Vector3 CuePosition; 

    public AudioSource CueHit;

    public Texture2D cueCursor;

    public AudioSource HitEdge;   // Audio source for the edge hitting sound
    public AudioSource HitBall;   // Audio source for ball collision sound
    public AudioSource HitHoles;

    public Vector2 MinPower; // Minimum force or power that was determined after playing the game
    public Vector2 MaxPower; // Maximum force or power that was determined after playing the game

    private bool isDisable = false;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        circleCollider = GetComponent<CircleCollider2D>();

        cam = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        // Shots are accepted only when the ball is fully still and not waiting to be placed again
        // after being potted.
        if (rb.velocity.magnitude == 0 && !isDisable)
        {
            DragNShoot();
        }

        if (isDisable)
        {
            PlaceBall();
        }
    }

    private void DragNShoot()
    {
        if (Input.GetMouseButtonDown(0)) // gets mouse input
        {
            StartPoint = cam.ScreenToWorldPoint(Input.mousePosition);
            StartPoint.z = 0;
        }
        // A release with no matching press in this state uses whatever StartPoint was last stored.
        if (Input.GetMouseButtonUp(0))
        {
            EndPoint = cam.ScreenToWorldPoint(Input.mousePosition);
            EndPoint.z = 0;

            // The drag is measured from press to release and reversed, so the ball travels away
            // from the pull. Each axis is clamped separately; for example a drag of (5, -1) with
            // limits of -2 to 2 gives (2, -1), then times 3 gives an impulse of (6, -3).
            force = new Vector2(Mathf.Clamp(StartPoint.x - EndPoint.x, MinPower.x, MaxPower.x), Mathf.Clamp(StartPoint.y - EndPoint.y, MinPower.y, MaxPower.y));
            rb.AddForce(force * power, ForceMode2D.Impulse); //forces the start and end points after clamping and the force times by the added artificial power of 3
            CueHit.Play();
        }
    }

    private void PlaceBall()
    {
        // The cursor is set every frame during placement, showing the cue cursor with its hotspot
        // at the texture centre.
        Cursor.SetCursor(cueCursor, new Vector2(cueCursor.width / 2, cueCursor.height / 2), CursorMode.ForceSoftware);

        // Pressing shows the ball and moves it under the pointer; releasing ends placement and
        // restores the default cursor, so the ball stays where it was pressed.
        if (Input.GetMouseButtonDown(0))
        {
            spriteRenderer.enabled = true;
            circleCollider.enabled = true;
            CuePosition = cam.ScreenToWorldPoint(Input.mousePosition);
            CuePosition.z = 0;
            transform.position = CuePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isDisable = false;
            Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) // engine based methods for colliding objects
    {
        if (collision.gameObject.tag == "Edge")
        {
            HitEdge.Play();
        }

        if (collision.gameObject.tag == "Balls")
        {
            HitBall.Play();
        }

        // A potted cue ball does not change the ball count; it is hidden, stopped and flagged so
        // the next click places it again.
        if (collision.gameObject.tag == "Holes")
        {
            isDisable = true;
            HitHoles.Play();

            spriteRenderer.enabled = false;
            circleCollider.enabled = false;
            rb.velocity = Vector2.zero;
        }
    }
}
