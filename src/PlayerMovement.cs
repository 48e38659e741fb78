/*
 * Moves the player from raw axis input and drives a staged progression of the map. Update reads
 * input, updates the animator while in the walk state, keeps the player inside the camera view,
 * then advances the stage machine. FixedUpdate applies the resulting velocity to the rigidbody.
 * Progression alternates between opening a shop once a nature condition holds and placing a
 * factory once Border has set the matching flag in ispassed.
 */
using UnityEngine;

public enum PlayerState
{
    walk,
    interact
}

public class PlayerMovement : MonoBehaviour
{
    public float speed;
    private Rigidbody2D myRigidbody;
    private Vector2 moveDirection;
    private Animator animator;
    public PlayerState currentState;
    public int stage;
    public GameObject player;
    public bool[] ispassed;

    void Start()
    {
        currentState = PlayerState.walk;
        animator = GetComponent<Animator>();
        myRigidbody = GetComponent<Rigidbody2D>();
        animator.SetFloat("moveX", 0);
        animator.SetFloat("moveY", -1);
        // Four flags, one per border item, indexed by item id minus one. They are created here, so
        // a Border collision before Start would find no array.
        ispassed = new bool[4];
    }

    // Update is called once per frame
    void Update()
    {
        ProcessInputs();
        if (currentState == PlayerState.walk)
        {
            UpdateAnimationAndMove();
        }

        // Converting to viewport space and clamping to 0..1 pins the player's pivot inside the
        // visible screen. This overrides any physics motion that carried it past the edge.
        Vector3 PlayerPosition = Camera.main.WorldToViewportPoint(transform.position);
        PlayerPosition.x = Mathf.Clamp01(PlayerPosition.x);
        PlayerPosition.y = Mathf.Clamp01(PlayerPosition.y);
        transform.position = Camera.main.ViewportToWorldPoint(PlayerPosition);

        gameIntelligence();
    }

    void FixedUpdate()
    {
        // Normalizing keeps diagonal speed equal to straight speed. Input (1, 1) becomes about
        // (0.71, 0.71), and zero input stays zero.
        moveDirection.Normalize();
        myRigidbody.velocity = new Vector2(moveDirection.x * speed, moveDirection.y * speed);
    }

    void ProcessInputs()
    {
        float moveX = Input.GetAxisRaw("Horizontal");
        float moveY = Input.GetAxisRaw("Vertical");

        moveDirection = new Vector2(moveX, moveY);
    }

    void UpdateAnimationAndMove()
    {
        if (moveDirection != Vector2.zero)
        {
            animator.SetFloat("moveX", moveDirection.x);
            animator.SetFloat("moveY", moveDirection.y);
            animator.SetBool("moving", true);
            
        }
        else
        {
            animator.SetBool("moving", false);
        }
    }

    private void gameIntelligence()
    {
        // Only one branch can fire per call, so the stage advances at most one step per frame.
        // Stage 0 needs nature at or below 100, while the later shop stages need it at or above
        // 100; at exactly 100 both conditions hold.
        if (GetComponent<PlayerNature>().currentNature <= 100 && stage == 0)
        {
            GenerateMap.instance.generateBoutique(0, 0, "chaussure");
            stage += 1;
        }
        else if (stage == 1 && ispassed[0])
        {
            GenerateMap.instance.generateUsine(0, 1);
            stage += 1;
        }
        else if (GetComponent<PlayerNature>().currentNature >= 100 && stage == 2)
        {
            GenerateMap.instance.generateBoutique(0, 2, "baton");
            stage += 1;
        }
        else if (stage == 3 && ispassed[1])
        {
            GenerateMap.instance.generateUsine(1, 1);
            stage += 1;
        }
        else if (GetComponent<PlayerNature>().currentNature >= 100 && stage == 4)
        {
            GenerateMap.instance.generateBoutique(1, 2, "rechaud");
            stage += 1;
        }
        else if (stage == 5 && ispassed[2])
        {
            GenerateMap.instance.generateUsine(2, 0);
            stage += 1;
        }
        else if (GetComponent<PlayerNature>().currentNature >= 100 && stage == 6)
        {
            GenerateMap.instance.generateBoutique(2, 1, "tente");
            stage += 1;
        }
        else if (stage == 7 && ispassed[3])
        {
            // This moves the stage to 8. No branch tests stage 8, so no further tiles are
            // generated after this.
            GenerateMap.instance.generateUsine(1, 0);
            stage += 1;
        }
    }
}
