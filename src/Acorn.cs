/*
 * Moves a projectile sideways each frame while it is flying and casts a ray straight down from it.
 * When that ray meets the player's tag or a collider named JUMP_BOX or STAND_BOX, DropAcorn stops
 * the projectile once and lets gravity take it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Acorn : MonoBehaviour
{
    private Rigidbody2D _rig;
    public float speed;

    public bool isFlying;

    public bool isDroped;

    public float rayCastDist;

    void Start()
    {
        _rig = GetComponent<Rigidbody2D>();
        // Facing angle 0 negates speed, so a speed of 0.05 moves -0.05 along right each frame.
        if(this.transform.eulerAngles.y == 0.0f)
        {
            this.speed = -this.speed;
        }
    }

    void Update()
    {
        if(isFlying)
        {
            transform.Translate(transform.right * speed);
        }
        RaycastHit2D hit = Physics2D.Raycast(this.transform.position, -(this.transform.up), rayCastDist);
        if (hit.collider != null)
        {
            if (hit.collider.tag == "Player" || hit.collider.name == "JUMP_BOX" || hit.collider.name == "STAND_BOX")
            {
                if (!isDroped)
                {
                    DropAcorn();
                }
            }
        }
    }

    void DropAcorn()
    {
        var xDropShift = 0.0f;
        // Shifts 0.4 in +x when facing 180 and -0.4 otherwise; isDroped keeps the drop from
        // repeating.
        if(this.transform.eulerAngles.y == 180.0f)
        {
            xDropShift = 0.4f;
        }
        else
        {
            xDropShift = -0.4f;
        }
        transform.position = new Vector2(transform.position.x + xDropShift, transform.position.y);
        isDroped = true;
        _rig.velocity = Vector2.zero;
        _rig.gravityScale = 1.5f;
        isFlying = false;
        gameObject.GetComponent<Animator>().Play("acorn_drop");
        SoundManager.Instance.acorn_drop.Play();
    }
}
