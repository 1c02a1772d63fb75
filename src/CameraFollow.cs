/*
 * Eases the camera each frame toward the Player-tagged object, matching the player's x and staying
 * at its starting y plus OffsetY. Start records that y, and OffsetY begins as the gap between
 * player and camera. UpateOffset switches to a new offset with slower easing, and a repeat call
 * with the same offset puts the speed back to 0.5.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {


    Transform player;
    bool isFollowing;
    float currentY;
    float setY;
    bool changed;
    float speedChange;

    public bool isParallaxCamera;

    [Header("Offsets")]
    [Space(10)]
    public float OffsetY;

    float currentOffsetTarget;

    // Use this for initialization
    void Start () {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        currentY = player.position.y;
        // Abs makes the target always sit above setY, even if the camera began below the player.
        OffsetY = Mathf.Abs(player.position.y - this.transform.position.y);
        setY = currentY;
        speedChange = .5f;
    }

    // Update is called once per frame
    void Update()
    {

        // The camera stays put from x 234.82 onward, or while the player is dying.
        if (transform.position.x >= 234.82f || PlayerControl.Instance.playerState == PlayerControl.PlayerState.die)
            return;

        // After a revive the player followed is gone: follow the new one.
        if (player == null)
            player = GameObject.FindGameObjectWithTag("Player").transform;

        if (transform.position.x <= -0.80f)
        {
            isFollowing = false;
        }

        // This check runs after the -0.80 one, so when both hold, following stays on.
        if (player.position.x >= transform.position.x)
        {
            isFollowing = true;

        }

        if (!isFollowing)
            return;

        // A parallax camera overrides any speed set by UpateOffset with 0.3 on every followed
        // frame.
        if (isParallaxCamera)
            speedChange = 0.3f;

        
        // A fixed Lerp fraction closes that share of the gap each frame; for example, 0.5 halves
        // the remaining distance, and z stays at -10.
        this.transform.position = Vector3.Lerp(transform.position, new Vector3(player.position.x, setY + OffsetY, -10f), speedChange);

        if(currentOffsetTarget != 0 && OffsetY == currentOffsetTarget)
        {
            speedChange = 0.5f;
        }

    }

    public void UpateOffset(float offset)
    {
        if(OffsetY == offset)
        {
            speedChange = 0.5f;
            return;
        }

        OffsetY = offset;
        speedChange = .11f;

    }


}
