/*
 * Patrols an enemy between two marker transforms, stopping to turn when it comes within one unit
 * of the marker ahead, and lets it melt for five seconds. Melt and UnMelt start the animations,
 * while Run and OutTurn restore running and flip the facing. These methods share isTurning and
 * isMelted with Update, which skips setting velocity while either flag is set.
 */
using UnityEngine;

public class BlobRunner : MonoBehaviour
{
    Rigidbody2D _rig;
    Animator _anim;
    public float speed;
    public bool isTurning;

    public bool isMelted;

    public Transform StartInterval;

    public Transform EndInterval;

    void Start()
    {
        _rig = GetComponent<Rigidbody2D>();
        _anim = GetComponent<Animator>();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.A))
        {
            Melt();
        }
        if(Input.GetKeyDown(KeyCode.B))
        {
            UnMelt();
        }

        float dist = 0.0f;
        if (this.transform.eulerAngles.y == 0.0f) { dist = Vector2.Distance(this.transform.position, EndInterval.position);  }
        if (this.transform.eulerAngles.y == 180.0f) { dist = Vector2.Distance(this.transform.position, StartInterval.position); }
        // The (int) cast truncates, so a distance of 0.7 starts a turn and 1.2 doesn't; an angle
        // that is neither 0 nor 180 leaves dist at 0 and also starts a turn.
        if((int)dist == 0 && !isTurning)
        {
            TurnAround();
        }

        if (isTurning || isMelted) { return; }
        _rig.velocity = new Vector2(this.transform.right.x * speed, _rig.velocity.y); 
    }

    void TurnAround()
    {
        _rig.velocity = Vector2.zero;
        isTurning = true;
        _anim.Play("blob_turn");
    }

    void OutTurn()
    {
        isTurning = false;
        if (this.transform.eulerAngles.y == 0.0f)
        {
            transform.eulerAngles = new Vector2(0f, 180f);
        }
        else
        {
            transform.eulerAngles = new Vector2(0f, 0f);
        }
    }

    public void Melt()
    {
        SoundManager.Instance.bulb_death.Play();
        transform.GetChild(0).GetComponent<HitBoxTrigger>().isActive = false;
        _anim.Play("blob_melt");
        _rig.velocity = Vector2.zero;
        isMelted = true;
        // UnMelt only plays its animation and re-enables damage; isMelted is cleared later, in
        // Run.
        Invoke("UnMelt", 5.0f);
    }

    void UnMelt()
    {
        _anim.Play("blob_unmelt");
        GetComponent<Enemy>().canTakeDmg = true;
    }

    void Run()
    {
        transform.GetChild(0).GetComponent<HitBoxTrigger>().isActive = true;
        _anim.Play("blob_run");
        // Restarts a turn that was still pending when the melt began.
        this.isMelted = false;
        if(isTurning)
        {
            TurnAround();
        }
    }
}
