/*
 * Hits the player on contact with this trigger while isActive is set.
 */
using UnityEngine;

public class HitBoxTrigger : MonoBehaviour {

    public bool isActive = true;


    private void Start() {
        
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if(!isActive) {
            return;
        }
        if (col.tag == "Player") {
            PlayerControl.Instance.Hit(transform);
        }
    }
    /// <summary>
    /// A player who stays inside is hit again only once not hit, vulnerable and out of the outHit
    /// state, while entry hits without these checks.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col) {
        if (!isActive) {
            return;
        }
        if (col.tag == "Player" && 
            !PlayerControl.Instance.isHit &&
            PlayerControl.Instance.isVulnerable &&
            PlayerControl.Instance.playerState != PlayerControl.PlayerState.outHit) {
            PlayerControl.Instance.Hit(transform);
        }
    }
}
