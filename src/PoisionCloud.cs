/*
 * Aims once at the player's position in Start, then moves each frame along its negative right axis
 * at speed.
 */
using UnityEngine;

public class PoisionCloud : MonoBehaviour
{
    Vector3 target;
    Rigidbody2D _rig;
    public float speed;

    void Start()
    {
        _rig = GetComponent<Rigidbody2D>();

        if (PlayerControl.Instance.playerState == PlayerControl.PlayerState.die)
        {
            return;
        }

        target = GameObject.FindWithTag("Player").transform.position;

        // This vector points from the player to the cloud, so negative right heads toward the
        // player; a dead player leaves the spawn rotation unchanged.
        Vector2 direction = transform.position - target;

        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    // Update is called once per frame
    void Update()
    {
        _rig.velocity = -transform.right * speed;
    }
}
