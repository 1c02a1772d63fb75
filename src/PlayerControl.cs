/*
 * Controls the player character. Update reads keyboard and cross-platform input each frame and
 * turns it into calls on the movement methods, which set playerState, the direction and duck
 * flags, the collider shape and the animation. Update applies horizontal velocity only in running
 * states, while Jump, Dash and Hit write velocity directly and the collision callbacks set or
 * clear the airborne state. Hit and Die handle damage, knockback, timed invulnerability and
 * removal, and Shoot spawns bullets under fire-rate timers.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Only run, shoot_run and outHit let Update apply horizontal velocity and let OnMoveLeft or
    /// OnMoveRight turn the character.
    /// </summary>
    public enum PlayerState
    {
        idle,
        run,
        dash,
        jump,
        duck,
        die,
        outHit,
        shoot,
        shoot_run,
        shoot_duck,
    }

    public enum ShootingType
    {
        peashot,
        spread,
    }

    /// <summary>
    /// When isMobileInput is false, Update returns before the axis, jump, second shooting block and
    /// auto-shoot toggle.
    /// </summary>
    [Header("Debug Stuff")]
    [Space(5)]
    public bool isMobileInput;

    /// <summary>
    /// Skips the health loss in Hit; Start also turns it on when the stored godmode value is
    /// nonzero.
    /// </summary>
    public bool GOD_MODE;

    /// <summary>
    /// While true, Update returns right after the finish-line step; Hit sets it for 0.5 seconds
    /// unless the hitter is tagged FallBlock.
    /// </summary>
    public bool isControlDisabled;

    /// <summary>
    /// HitForce is the upward knockback speed; hitters not tagged Enemy add 12 to it.
    /// </summary>
    [Header("Hit Effects")]
    [Space(10)]
    public float HitForce;

    /// <summary>
    /// Set by Hit only while vulnerable and cleared by outHit; while set, most actions return early
    /// unless hitBlock is FallBlock.
    /// </summary>
    public bool isHit;

    /// <summary>
    /// While this is false, Hit ignores hitters not tagged FallBlock; Hit clears it, and
    /// SetVulnerable restores it delayAfterVulnerable seconds later.
    /// </summary>
    public bool isVulnerable;

    public float delayAfterVulnerable;

    [Header("States Box Colliders Sizes")]
    [Space(10)]
    public BoxCollider2D Standing_Box;

    public BoxCollider2D Jumping_Box;

    public BoxCollider2D Duck_Box;

    [Header("Shooting Attributes")]
    [Space(10)]
    public GameObject Bullet;

    /// <summary>
    /// Minimum seconds between pea shots. nextFire holds the Time.time that must be passed, so with
    /// a rate of 0.5, a shot at 3.0 sets it to 3.5.
    /// </summary>
    public float fireRate = 0.5f;

    public float nextFire;

    public GameObject Shooting_FX;

    [Space(5)]
    public GameObject SpreadBullet;

    public float SpreadfireRate = 0.5f;

    public float SpreadnextFire;

    [Space(5)]
    public ShootingType shootType;

    public bool isAutoShooting;
    
    [Header("Shooting Points")]
    [Space(10)]
    public Transform Hand_Standing;

    public Transform Hand_Ducking;

    public Transform Hand_Running;

    /// <summary>
    /// One spread bullet spawns at each point, and the point names adjust each bullet's lifetime.
    /// </summary>
    public Transform[] SpreadPoints;

    /// <summary>
    /// Assigned in Shoot only when the player is standing still or idle on the ground; otherwise
    /// the previous point is reused.
    /// </summary>
    [Space(5)]
    public Transform currentShootingPoint;

    public Vector3 Hand_Standing_Offset;

    public Vector3 Hand_Ducking_Offset;

    public static PlayerControl Instance;


    /// <summary>
    /// DashTime is the Time.time at which Update ends the current dash, and DashInterval is the
    /// dash's length.
    /// </summary>
    [Header("Bla bla !")]
    [Space(10)]
    private float DashTime;

    public float DashInterval;

    private float timeStart;

    public GameObject dead_player;

    public Rigidbody2D _rig;

    public Animator _ani;

    private int shotCount = 1;

    /// <summary>
    /// While true, Update forces rightward movement at movementSpeed, even when controls are
    /// disabled.
    /// </summary>
    public bool isInFinishLine;

    /// <summary>
    /// Refreshed every frame by a 0.8-unit ray ahead; a dash started while blocked has zero
    /// velocity.
    /// </summary>
    public bool isBlocked;

    public bool isMovingRight;

    public bool isMovingLeft;

    public bool isDucking;

    /// <summary>
    /// Set by Jump and when a collision is left fast enough; cleared only by landing on something
    /// tagged Edge or Platform.
    /// </summary>
    public bool isJumping;

    public bool isDashing;

    /// <summary>
    /// Set by OutDash and cleared on landing; it blocks a new dash and makes OutMoveLeft and
    /// OutMoveRight return early.
    /// </summary>
    public bool isOutDashing;

    public bool isHoldingShoot;

    public float movementSpeed;

    public float inAirMovementSpeed;

    public float jumpForce;

    public float dashForce;

    /// <summary>
    /// X of the latest contact point; isMove becomes true only once the player's x is greater than
    /// it.
    /// </summary>
    public float PosGround;

    /// <summary>
    /// Update applies horizontal velocity only while true; touching a collider named Edge clears
    /// it.
    /// </summary>
    public bool isMove;

    public bool isAttack;

    /// <summary>
    /// Tag of the last hitter; FallBlock lets movement, ducking and shooting continue while isHit
    /// is set.
    /// </summary>
    private string hitBlock = string.Empty;

    private BoxCollider2D normalState;

    public BoxCollider2D duckState;

    public int health;

    public PlayerState playerState;

    /// <summary>
    /// True when the latest collision had a nearly upward normal on an object whose name contains
    /// Miles; the landing check accepts it.
    /// </summary>
    private bool isOffsetPlatform;

    /// <summary>
    /// Set by a mostly sideways contact; the next OnCollisionExit2D clears it and skips its
    /// airborne check.
    /// </summary>
    private bool isOnSide;

    private bool isStanding;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        GameObject.Find("AdsManager").GetComponent<AdsManager>().RequestAd();
        OutMoveLeft();
        OutMoveRight();
        this.isHoldingShoot = false;
        this.isAutoShooting = false;
        SoundManager.Instance.MainMusic.Play();
        this.timeStart = Time.timeSinceLevelLoad;
        if (gameObject.name != "revive_player")
        {
            // An object named revive_player keeps the GameManager state; any other player calls
            // resetAll before health is read from baseHealth.
            GameManager.Instance.resetAll();
        }
        this.health = GameManager.Instance.baseHealth;
        HealthUI.Instance.UpdateHealth(this.health);
        if(PlayerPrefs.GetInt("godmode") != 0)
        {
            GOD_MODE = true;
        }
    }

    private void Update()
    {
        //check for blocks
        if(Physics2D.Raycast(transform.position, transform.right, 0.8f).collider != null)
        {
            // isBlocked is true only when the first collider hit is named CutTree or Blocked.
            if(Physics2D.Raycast(this.transform.position, this.transform.right, 0.8f ).collider.name == "CutTree" || Physics2D.Raycast(this.transform.position, this.transform.right, 0.8f ).collider.name == "Blocked")
            {
                isBlocked = true;
            }
            else
            {
                isBlocked = false;
            }
        }
        else
        {
            isBlocked = false;
        }

        //Special movement when hitting any kind of finish-line
        if (isInFinishLine)
        {
            OnMoveRight();
            _rig.velocity = new Vector2(Mathf.Sign(transform.right.x) * movementSpeed, _rig.velocity.y);
        }

        if (this.isControlDisabled == true)
        {
            return;
        }

        #region Actual Movement
        // For example, a dash started at 2.0 with DashInterval 0.3 ends on the first frame at or
        // after 2.3.
        if (isDashing == true && Time.time >= this.DashTime)
        {
            OutDash();
        }
        // Sets horizontal velocity along the facing: inAirMovementSpeed while jumping, nothing
        // while dashing so the dash velocity stays, and movementSpeed otherwise.
        if (playerState == PlayerState.run || playerState == PlayerState.shoot_run || playerState == PlayerState.outHit || (isHit && hitBlock == "FallBlock"))
        {
            if (isMove)
            {
                if (isJumping && !isDashing)
                {
                    _rig.velocity = new Vector2(Mathf.Sign(transform.right.x) * inAirMovementSpeed, _rig.velocity.y);
                }
                else if (isDashing)
                {
                }
                else
                {
                    _rig.velocity = new Vector2(Mathf.Sign(transform.right.x) * movementSpeed, _rig.velocity.y);
                }
            }
        }
        #endregion

        if (isAutoShooting)
        {
            Shoot();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            PlayerPrefs.DeleteAll();
        }

        if(CrossPlatformInputManager.GetButtonDown("Dash"))
        {
            Dash();
        }
        if(CrossPlatformInputManager.GetButtonDown("Coins"))
        {
            PlayerPrefs.SetInt("coins", 350);
            GameManager.Instance.PlayerCoins = 350;
        }

        // These shooting checks run on every platform and repeat below for mobile input. A second
        // Shoot in the same frame spawns nothing, since Time.time does not exceed the new
        // nextFire.
        if (CrossPlatformInputManager.GetButton("PeaShoot"))
        {
            shootType = ShootingType.peashot;
            isHoldingShoot = true;
            Shoot();
        }

        if (CrossPlatformInputManager.GetButton("SpreadShoot") && GameManager.Instance.SpreadItem)
        {
            shootType = ShootingType.spread;
            isHoldingShoot = true;
            Shoot();
        }

        if (CrossPlatformInputManager.GetButtonUp("PeaShoot") || CrossPlatformInputManager.GetButtonUp("SpreadShoot"))
        {
            // Releasing either button removes the muzzle effect by name and returns to Idle.
            Destroy(GameObject.Find("Shooting_FX"));
            this.isHoldingShoot = false;
            Idle();
        }

        if (!isMobileInput) { return; }

        //These inputs are values from -1 to +1
        float x = CrossPlatformInputManager.GetAxis("Horizontal");
        float y = CrossPlatformInputManager.GetAxis("Vertical");

        
        // Any positive or negative x moves the player. For x = 0.3, the player moves right and
        // OutMoveLeft then releases left; x = 0 releases both directions.
        if (x > 0)
        {
            OnMoveRight();
        }
        if (x < 0)
        {
            OnMoveLeft();
        }

        // Both tests hold only at y <= -0.8, and OutDuck needs y >= -0.5, so a value like -0.6
        // keeps the current duck state.
        if (y <= -0.5f && y <= -0.8f)
        {
            Duck();
        }

        if (y >= -0.5f)
        {
            OutDuck();
        }

        if (x >= 0)
        {
            OutMoveLeft();
        }

        if (x <= 0)
        {
            OutMoveRight();
        }

        if (CrossPlatformInputManager.GetButtonDown("Dash"))
        {
            Dash();
        }

        if (CrossPlatformInputManager.GetButtonDown("Jump"))
        {
            Jump();
        }
        #region Shooting solution
        if (CrossPlatformInputManager.GetButton("PeaShoot"))
        {
            this.shootType = ShootingType.peashot;
            isHoldingShoot = true;
            Shoot();
        }

        if (CrossPlatformInputManager.GetButton("SpreadShoot") && GameManager.Instance.SpreadItem)
        {
            this.shootType = ShootingType.spread;
            isHoldingShoot = true;
            Shoot();
        }

        if (CrossPlatformInputManager.GetButtonUp("PeaShoot") || CrossPlatformInputManager.GetButtonUp("SpreadShoot"))
        {
            Destroy(GameObject.Find("Shooting_FX"));
            if(!isAutoShooting)
            {
                isHoldingShoot = false;
            }
            Idle();
        }
        if (CrossPlatformInputManager.GetButtonDown("AutoShoot") && GameManager.Instance.autoShootItem)
        {
            // Toggles auto-shooting; turning it off also removes the effect and goes to Idle.
            isHoldingShoot = !isHoldingShoot;
            if(isHoldingShoot)
            {
                isAutoShooting = true;
            }
            else
            {
                isAutoShooting = false;
                Destroy(GameObject.Find("Shooting_FX"));
                Idle();
            }
        }
        #endregion
    }

    #region Basic movement
    //Called when player has input on left
    public void OnMoveLeft()
    {
        // Ignored while dashing or after a hit that is not from a FallBlock.
        if ((isHit && hitBlock != "FallBlock") || isDashing == true) { return; }
        SetNormalCollier();
        this.isMovingLeft = true;

        if (!isMove)
        {
            if (PosGround < transform.position.x) 
            {
                isMove = true;
            }

        }
        if(playerState == PlayerState.idle) { playerState = PlayerState.run; }
        if ((playerState == PlayerState.run || playerState == PlayerState.shoot_run || playerState == PlayerState.outHit))
        {
            // Facing is set on both the root and the first child. In the air, in outHit or during
            // a hit, only the facing changes, not the state or animation.
            transform.eulerAngles = new Vector2(0f, 180f);
            transform.GetChild(0).transform.eulerAngles = new Vector2(0f, 180f); //Get the child (sprite) to rotate player correctly

            if (isJumping || playerState == PlayerState.outHit || isHit == true)
            {
                return;
            }
            if (isHoldingShoot)
            {
                playerState = PlayerState.shoot_run;
                _ani.Play("run_shoot");
            }
            else if (isOutDashing == false)
            {
                playerState = PlayerState.run;
                _ani.Play("running");
            }
        }
    }
    public void OnMoveRight()
    {
        if ((isHit && hitBlock != "FallBlock") || isDashing == true) { return; }
        SetNormalCollier();
        this.isMovingRight = true;

        if (!isMove)
        {
            if (PosGround < transform.position.x)
            {
                isMove = true;
            }

        }
        if (playerState == PlayerState.idle) { playerState = PlayerState.run; }
        if ((playerState == PlayerState.run || playerState == PlayerState.shoot_run || playerState == PlayerState.outHit))
        {
            transform.eulerAngles = new Vector2(0f, 0f);
            transform.GetChild(0).transform.eulerAngles = new Vector2(0f, 0f);//Get the child (sprite) to rotate player correctly
            if (isJumping || playerState == PlayerState.outHit || isHit == true)
            {
                return;
            }
            if (isHoldingShoot)
            {
                playerState = PlayerState.shoot_run;
                _ani.Play("run_shoot");
            }
            else if(isOutDashing == false)
            {
                playerState = PlayerState.run;
                _ani.Play("running");
            }
        }
    }
    public void OutMoveLeft()
    {
        isMovingLeft = false;
        if (isOutDashing == true) { return; }
        // From a running state, falls back to a still-held right direction, then to Duck, then to
        // Idle.
        if (playerState == PlayerState.run || playerState == PlayerState.shoot_run)
        {
            if (isMovingRight == true)
            {
                OnMoveRight();
            }
            else if (isDucking == true)
            {
                Duck();
            }
            else
            {
                Idle();
            }
        }
    }
    public void OutMoveRight()
    {
        isMovingRight = false;
        if (isOutDashing == true) { return; }
        if (playerState == PlayerState.run || playerState == PlayerState.shoot_run)
        {
            if (isMovingLeft == true)
            {
                OnMoveLeft();
            }
            else if (isDucking == true)
            {
                Duck();
            }
            else
            {
                Idle();
            }
        }
    }
    public void Idle()
    {
        if ((isHit && hitBlock != "FallBlock") || isDashing == true) { return; }
        SetNormalCollier();
        this.playerState = PlayerState.idle;
        this._rig.velocity = new Vector2(0, _rig.velocity.y);
        // A held duck wins over idle and keeps the direction flags.
        if (isDucking == true)
        {
            Duck();
            return;
        }
        this.isMovingLeft = false;
        this.isMovingRight = false;
        this.isDucking = false;

        if (!isJumping)
        {
            // Restarts the idle clip from its first frame on layer 0, but not in the air.
            this._ani.Play("idle", 0, 0f);
        }
    }
    public void Duck()
    {
        if (isHit && hitBlock != "FallBlock") { return; }
        // Holding shoot gives shoot_duck, whose animation comes from Shoot. The duck clip and the
        // stop happen only on the ground.
        if(isHoldingShoot)
        {
            playerState = PlayerState.shoot_duck;
        }
        else
        {
            this.playerState = PlayerState.duck;
        }
        SetDuckCollider();
        this.isDucking = true;
        if (!isJumping)
        {
            this._rig.velocity = Vector2.zero;

            if (this.playerState == PlayerState.duck) { _ani.Play("duck"); }
        }
    }
    public void OutDuck()
    {
        // Update's mobile input calls this every frame while y >= -0.5, so it returns unless a
        // duck is active; from a duck state it ends in Idle.
        if (this.isDucking == false) { return; }
        this.isDucking = false;

        if (playerState == PlayerState.duck || playerState == PlayerState.shoot_duck)
        {
            if (isDucking == true)
            {
                Duck();
            }
            else
            {
                Idle();
            }
        }
    }
    public void Die()
    {
        if(playerState == PlayerState.die)
        {
            return;
        }
        // The position is stored before the object is destroyed.
        ValuesTracker.Instance.playerPosition = transform.position;
        SoundManager.Instance.death.Play();
        // The corpse spawns as a child to take the player's position and rotation, then is
        // detached and given a fixed scale.
        GameObject go = Instantiate(this.dead_player, this.transform);
        go.transform.parent = null;
        go.transform.localScale = new Vector3(0.01133334f, 0.01133334f, 0.01133334f);
        GameObject.Find("UI_Manager").GetComponent<UIManager>().ShowGameOver();
        GameObject.Find("AdsManager").GetComponent<AdsManager>().PopUpAd();
        // A missing death key reads as 0, so the first death stores 1.
        int deathCounter = PlayerPrefs.GetInt("death");
        deathCounter++;
        PlayerPrefs.SetInt("death", deathCounter);
        OutMoveLeft();
        OutMoveRight();
        this.playerState = PlayerState.die;
        Destroy(gameObject);
    }

    #endregion

    public void Jump()
    {
        // Allowed only from run, idle or shoot_run, on the ground, and not while hit or dashing;
        // sets vertical speed to jumpForce and keeps the horizontal speed.
        if (playerState == PlayerState.run || (playerState == PlayerState.idle) || (playerState == PlayerState.shoot_run))
        {
            if (isJumping == false && isHit == false && isDashing == false)
            {
                SetNormalCollier();
                isJumping = true;
                _rig.velocity = new Vector2(_rig.velocity.x, jumpForce);
                _ani.Play("jumping");
                SoundManager.Instance.jump.Play();
            }
        }
    }

    public void Dash()
    {
        // One dash per landing: isOutDashing stays set from OutDash until OnCollisionEnter2D
        // clears it.
        if (isDashing == true || isOutDashing == true) { return; }

        SoundManager.Instance.dash.Play();
        isMovingLeft = false;
        isMovingRight = false;
        _ani.Play("dash");
        isDashing = true;
        // Kinematic bodies ignore gravity, so the dash keeps a constant velocity of dashForce
        // times the facing x, which is negative when facing left.
        _rig.bodyType = RigidbodyType2D.Kinematic;
        _rig.velocity = Vector2.zero;
        if (isBlocked) //if player has a block 
        {
            _rig.velocity = Vector2.zero;
        }
        else
        {
            _rig.velocity = new Vector2((dashForce * this.transform.right.x), 0f);
        }

        DashTime = Time.time + DashInterval;
    }

    public void OutDash()
    {
        // Returns to a dynamic body with zero velocity; the jumping clip plays until landing.
        isOutDashing = true;
        _ani.Play("jumping");
        _rig.velocity = Vector2.zero;
        isDashing = false;
        _rig.bodyType = RigidbodyType2D.Dynamic;
    }

    public void Hit(Transform transform)
    {
        // The parameter hides the component's own transform. A FallBlock hit always runs, and
        // other hits run only while vulnerable.
        if (transform.tag != "FallBlock" && isVulnerable == false) { return; }
        this.hitBlock = transform.tag;
        SoundManager.Instance.hit.Play();
        GameObject GO = GameObject.Find("Shooting_FX");
        if (GO != null)
        {
            Destroy(GameObject.Find("Shooting_FX"));
        }
        if (transform.gameObject.tag != "FallBlock")
        {
            Invoke("EnableControls", 0.5f);
            this.isControlDisabled = true;
        }
        OutMoveLeft();
        OutMoveRight();
        // Cancels any dash; OutDash also sets isOutDashing, so no dash is possible until landing.
        isDashing = false;
        OutDash();
        
        if(isVulnerable)
        {
            isHit = true;
        }
        isHoldingShoot = false;
        
        if(isVulnerable) { _ani.Play("invulnerable", 1); }
        if (transform.tag == "FallBlock" || transform.tag == "Enemy")
        {
            if(isVulnerable) { _ani.Play("on_hit"); }
        }
        _rig.velocity = Vector2.zero;
        // Reflecting across up flips only y, so bump.x equals the hitter's right.x; an enemy
        // facing right (x = 1) pushes the player at x = -1.
        Vector2 bump = Vector2.Reflect(transform.right, Vector2.up);
        if(transform.gameObject.tag == "Enemy")
        {
            _rig.velocity = new Vector2(-bump.x, HitForce);
        }
        else
        {
            // Other hitters push straight up; a HitForce of 8 gives 20.
            _rig.velocity = new Vector2(0, HitForce + 12.0f);
        }

        if (!GOD_MODE)
        {
            if(isVulnerable)
            {
                health--;
                HealthUI.Instance.UpdateHealth(this.health);
            }
        }
        if (health == 0)
        {
            Die();
        }

        // Both checks read isVulnerable before it is cleared, so the restore timer is set only for
        // a hit taken while vulnerable.
        if(isVulnerable)
        {
            Invoke("SetVulnerable", delayAfterVulnerable);
        }
        if(isVulnerable) { isVulnerable = false; }
    }

    private void EnableControls()
    {
        isControlDisabled = false;
    }

    private void SetTriggerBack()
    {
        GetComponent<BoxCollider2D>().isTrigger = false;
    }

    /// <summary>
    /// Plays the vulnerable clip on layer 1 and ends the invulnerable window.
    /// </summary>
    private void SetVulnerable()
    {
        _ani.Play("vulnerable", 1);
        isVulnerable = true;
    }

    public void outHit()
    {
        // Flags are cleared first, so a body still moving vertically enters outHit with the
        // jumping clip, and any other case calls Idle.
        this.isHit = false;
        this.isMovingLeft = false;
        this.isMovingRight = false;
        this.isDucking = false;
        this.isHoldingShoot = false;
        if (this._rig.velocity.y != 0)
        {
            this._ani.Play("jumping");
            this.playerState = PlayerState.outHit;
        }
        else if (this.isMovingLeft) { OnMoveLeft(); }
        else if (this.isMovingRight) { OnMoveRight(); }
        else if (this.isDucking) { Duck(); }
        else { Idle(); }
    }

    public void Shoot()
    {
        // Blocked after a hit unless the hit came from a FallBlock.
        if ( (isHit && hitBlock != "FallBlock")) { return; }
        isHoldingShoot = true;
        //If player is idle than play fire animation instantly
        if (this._rig.velocity == Vector2.zero || playerState == PlayerState.idle)
        {
            // Chooses the hand only for idle or shoot_duck on the ground.
            if (isJumping == false)
            {
                if (playerState == PlayerState.idle)
                {
                    currentShootingPoint = Hand_Standing;
                    _ani.Play("player_shoot_stand");
                }
                if (playerState == PlayerState.shoot_duck)
                {
                    currentShootingPoint = Hand_Ducking;
                    _ani.Play("duck_shoot");
                }
            }
        }

        GameObject check = GameObject.Find("Shooting_FX");
        // Mirrors the standing offset by facing. With an offset of (0.3, 0.1, 0), facing right
        // reflects it to (-0.3, 0.1, 0), which is then negated to (0.3, 0, 0); facing left, the
        // normal is zero, leaving (0.3, 0.1, 0), which becomes (-0.3, 0, 0).
        Vector3 offset = Vector3.Reflect(Hand_Standing_Offset, new Vector3(Mathf.Max(0f, this.transform.right.x), 0f, 0f));
        offset = new Vector3(offset.x * -1f, 0, 0);
        // This unbraced if owns the whole inner if/else, so the trailing else runs when jumping
        // and removes the effect.
        if (isJumping == false)

            if (check == null)
            {
                GameObject FX = Instantiate(Shooting_FX, currentShootingPoint);
                FX.gameObject.name = "Shooting_FX";
            }
            else
            {
                if (currentShootingPoint == Hand_Standing) { check.transform.position = currentShootingPoint.transform.position + offset; }
                if (currentShootingPoint == Hand_Ducking) { check.transform.position = currentShootingPoint.transform.position + Hand_Ducking_Offset; }

            }
        else
        {
            if (check != null)
            {
                Destroy(GameObject.Find("Shooting_FX"));
            }
        }
        #region PeaShooter
        if (this.shootType == ShootingType.peashot)
        {
            if (Time.time > nextFire)
            {
                SoundManager.Instance.peaShoot.Play();
                nextFire = Time.time + fireRate;
                GameObject ShootingBullet;
                // Shots alternate 0.2 units above and below the hand; shotCount starts at 1, so the
                // first shot goes up.
                if (shotCount % 2 == 0)
                {
                    ShootingBullet = Instantiate(Bullet, currentShootingPoint.position + new Vector3(0, -0.2f, 0) , this.transform.rotation);
                    shotCount++;
                }
                else
                {
                    ShootingBullet = Instantiate(Bullet, currentShootingPoint.position + new Vector3(0, 0.2f, 0), this.transform.rotation);
                    shotCount++;
                }
                ShootingBullet.transform.parent = null;
                Destroy(ShootingBullet, 1f);
            }
        }
        #endregion

        #region SpreadShooter
        if (this.shootType == ShootingType.spread)
        {
            if (Time.time > SpreadnextFire)
            {
                SpreadnextFire = Time.time + SpreadfireRate;
                foreach (Transform point in SpreadPoints)
                {
                    GameObject SpreadBul = Instantiate(SpreadBullet, point.transform);
                    // Top and bottom bullets live 0.1 longer, and bullets from points whose names
                    // contain Middle live 0.1 shorter.
                    if(point.gameObject.name == "SpreadShootPointTop" || point.gameObject.name == "SpreadShootPointBot")
                    {
                        SpreadBul.GetComponent<SpreadBullet>().delayBeforeDestroy += .1f;
                    }
                    else if(point.gameObject.name.Contains("Middle"))
                    {
                        SpreadBul.GetComponent<SpreadBullet>().delayBeforeDestroy -= .1f;
                    }
                    SpreadBul.transform.parent = null;
                }
            }
        }
        #endregion
    }

    private void SetDuckCollider()
    {
        this.GetComponent<BoxCollider2D>().offset = Duck_Box.offset;
        this.GetComponent<BoxCollider2D>().size = Duck_Box.size;
    }

    private void SetNormalCollier()
    {
        this.GetComponent<BoxCollider2D>().offset = Standing_Box.offset;
        this.GetComponent<BoxCollider2D>().size = Standing_Box.size;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.name.Contains("MovingPlatform"))
        {
            // Parenting carries the player with the platform; OnCollisionExit2D drops any parent.
            transform.parent = col.transform;
        }
        var yContactPointNormal = col.contacts[0].normal.y;
        // Normal y is rounded to two decimals through a string, so 0.897 becomes 0.90 and passes
        // the 0.9 threshold.
        if (float.Parse(yContactPointNormal.ToString("F2")) >= 0.900f && col.gameObject.name.Contains("Miles"))
        {
            isOffsetPlatform = true;
        }
        else
        {
            isOffsetPlatform = false;
        }

        //sides
        if ((int)((Mathf.Abs(col.contacts[0].normal.x) + 0.1f)) != 0)
        {
            // |normal.x| + 0.1 truncates to nonzero only from 0.9 up: 0.95 gives 1, and 0.8 gives
            // 0.
            isOnSide = true;
        }

        // Landing needs an exactly upward first normal or an offset platform, plus the tag Edge or
        // Platform. It then restores the held direction, the duck or idle.
        if (col.contacts[0].normal == Vector2.up || isOffsetPlatform)
        {
            if (col.gameObject.tag == "Edge" || col.gameObject.tag == "Platform")
            {
                isJumping = false;
                isOutDashing = false;
                if (this.playerState != PlayerState.die)
                {
                    this.playerState = PlayerState.idle;
                    if (isMovingLeft) { OnMoveLeft(); }
                    else if (isMovingRight) { OnMoveRight(); }
                    else if (isDucking) { Duck(); }
                    else
                    {
                        Idle();
                    }
                }
                
            }
        }
    }
    private void OnCollisionStay2D(Collision2D col)
    {
        if(col.contacts.Length != 0)
        {
            if ((int)((Mathf.Abs(col.contacts[0].normal.x) + 0.1f)) != 0)
            {
                isOnSide = true;
            }
        }
        if (col.collider.name == "Edge")
        {
            isMove = false;
        }
        if(col.contacts.Length != 0)
        {
            PosGround = col.contacts[0].point.x;
        }

    }
    private void OnCollisionExit2D(Collision2D col)
    {
        transform.parent = null;
        // Bullets, hits, objects whose names contain Sides and side contacts skip the airborne
        // check, and isOnSide is consumed here.
        if (col.gameObject.tag == "bullet" || isHit || col.gameObject.name.Contains("Sides") || isOnSide)
        {
            isOnSide = false;
            return;
        }
        // Takes the absolute vertical speed, rounded to eight decimals through a string; a value
        // in any listed range marks the player airborne.
        var yVelocity = Mathf.Abs(float.Parse(_rig.velocity.y.ToString("F8")));
        if (yVelocity == 0.9810001f || (yVelocity >= 1.086815f && yVelocity <= 1.096582f) || (yVelocity >= 1.283979 && yVelocity <= 1.332172f) || (yVelocity >= 1.507926f && yVelocity <= 1.554361f) || yVelocity == 0.981f || (yVelocity >= 0.9638035f && yVelocity <= 9.962628E+06))
        {
            isJumping = true;
            _ani.Play("jumping");
        }
        // Any speed of 2 or more also marks the player airborne.
        if (yVelocity < 2) { return; }
        isJumping = true;
        _ani.Play("jumping");
    }
}
