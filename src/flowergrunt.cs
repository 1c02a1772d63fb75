/*
 * Drives the flowergrunt enemy through floating, running, jumping and turning states. A floating
 * grunt falls slowly, starts its pre-landing animation when a downward ray finds Ground, and faces
 * the player on landing. A running grunt stops and starts a jump when a forward ray hits CutTree
 * or a jump_over object, and it resumes running after landing. Hitting the turn hitbox stops it,
 * and Run later flips its facing.
 */
using UnityEngine;

public class flowergrunt : MonoBehaviour
{
    [Header("Enemy Attributes")]
    [Space(10)]
    public float movementSpeed;
    public float jumpForce;
    public float rayCastDist;

    [Header("Enemy States")]
    [Space(10)]
    public bool isFloating;
    public bool isRunning;
    public bool isTurning;
    public bool isJumping;
    public bool isLandFloatReady;
    public bool isJumpTransition;

    Rigidbody2D _rig;
    Animator _anim;

    // Start is called before the first frame update
    void Start()
    {
        _rig = GetComponent<Rigidbody2D>();
        _anim = GetComponent<Animator>();

        // Gravity 0.2 makes the fall slow; Run sets it back to 1.
        if (isFloating)
        {
            _anim.Play("flowergrunt_float");
            _rig.gravityScale = .2f;

            Invoke("playFloatSound", 1);
        }
    }

    void playFloatSound()
    {
        SoundManager.Instance.flowergrunt_float.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isFloating && isRunning)
        {
            // transform.right flips with the 0 or 180 degree Y rotation, so the ray points the way
            // the grunt faces.
            RaycastHit2D hit2d = Physics2D.Raycast(transform.position, transform.right, rayCastDist);

            if (hit2d.collider != null)
            {
                if (hit2d.collider.name == "CutTree" || hit2d.collider.name.Contains("jump_over")){
                    // This flag stops the jump start from replaying every frame while the ray
                    // keeps hitting the obstacle.
                    if (!isJumpTransition)
                    {
                        JumpTransition();
                    }
                }
            }
        }

        if (isJumping)
        {
            // A vertical speed at or below zero means the rise is over.
            if (_rig.velocity.y <= 0)
            {
                OutJump();
            }
        }

        if (isFloating)
        {
            RaycastHit2D hit2d = Physics2D.Raycast(transform.position, -transform.up, 2);

            if (hit2d.collider != null)
            {
                if (hit2d.collider.name == "Ground")
                {
                    if (!isLandFloatReady)
                    {
                        LandReady();
                    }
                }
            }

        }
        else
        {
            if (isJumping)
            {
                // Mathf.Sign(transform.right.x) is +1 when facing right and -1 when rotated 180,
                // for example giving -3 while jumping left.
                _rig.velocity = new Vector2(Mathf.Sign(transform.right.x)*3, _rig.velocity.y);
            }

            if (isRunning)
            {
                _rig.velocity = new Vector2(Mathf.Sign(transform.right.x)*movementSpeed, _rig.velocity.y);
            }
        }
    }

    void JumpTransition()
    {
        isJumpTransition = true;
        // Zero speed holds the grunt in place while isRunning stays set, because Update still
        // writes the horizontal velocity.
        movementSpeed = 0;
        _anim.Play("flowergrunt_jump_A");
    }

    void OutJump()
    {
        isJumpTransition = false;
        _anim.Play("flowergrunt_jump_B_2");
    }

    void Jump()
    {
        isJumping = true;
        isJumpTransition = false;
        isRunning = false;
        // Only the vertical velocity is replaced, so horizontal motion carries into the jump.
        _rig.velocity = new Vector2(_rig.velocity.x, jumpForce);
    }

    void Run()
    {
        isFloating = false;
        isRunning = true;
        movementSpeed = 5;

        if (isTurning)
        {
            if (transform.eulerAngles.y == 0){
                transform.eulerAngles = new Vector2(0, 180);
            }else
            {
                transform.eulerAngles = new Vector2(0, 0);
            }

            isTurning = false;
        }

        _anim.Play("flowergrunt_run");
        _rig.gravityScale = 1;
    }

    void LandReady()
    {
        isLandFloatReady = true;
        _anim.Play("flowergrunt_float_before_land");
    }

    void Land()
    {
        if (isJumping)
        {
            movementSpeed = 0;

            isJumping = false;
            // Running resumes at speed 0 until Run sets the speed back to 5.
            isRunning = true;

            _anim.Play("flowergrunt_jump_C");
        }else if (isFloating)
        {
            if (PlayerControl.Instance.playerState != PlayerControl.PlayerState.die)
            {
                float playerPositionX = GameObject.FindWithTag("Player").transform.position.x;

                // Example: a player at x 4 and a grunt at x 1 give Y rotation 0, facing right
                // toward the player.
                if (playerPositionX > transform.position.x)
                {
                    transform.eulerAngles = new Vector2(0, 0);
                }
                else
                {
                    transform.eulerAngles = new Vector2(0, 180);
                }
            }

            _anim.Play("flowergrunt_float_land");
        }
    }

    void Turn()
    {
        _anim.Play("flowergrunt_turn");

        isRunning = false;
        isTurning = true;
        _rig.velocity = Vector2.zero;
    }

    void OnCollisionEnter2D(Collision2D col)
    {

        if (col.collider.name == "flowergrunt_turn_hitbox")
        {
            Turn();
        }
        

        // Land runs for an object named Ground or any collider tagged Edge; it does nothing unless
        // the grunt is jumping or floating.
        if (col.gameObject.name == "Ground" || col.collider.tag == "Edge")
        {
            Land();
        }
        
    }
}
