/*
 * Starts the parent Lobber's attack when the player enters and clears canAttack when the player
 * leaves.
 */
using UnityEngine;

public class LobberTrigger : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D col) {
       
        if (col.tag == "Player") {
            // With canAttack already true, entry does nothing, so Attack isn't called again.
            if (transform.parent.GetComponent<Lobber>().canAttack) {
			}
			else {
                transform.parent.GetComponent<Lobber>().canAttack = true;
                transform.parent.GetComponent<Lobber>().Attack();
            }

        }

    }

    private void OnTriggerExit2D(Collider2D col) {
        if (col.tag == "Player") {
            transform.parent.GetComponent<Lobber>().canAttack = false;
        }
    }
}
