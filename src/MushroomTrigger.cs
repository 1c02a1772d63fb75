/*
 * Lets the parent mushroom attack while the player is inside; each entry sets canAttack and calls
 * Attack, and exit clears it.
 */
using UnityEngine;

public class MushroomTrigger : MonoBehaviour {


    private void OnTriggerEnter2D(Collider2D col) {

        if (col.gameObject.tag == "Player") {
            transform.parent.GetComponent<mushroom>().canAttack = true;
            transform.parent.GetComponent<mushroom>().Attack();
        }

    }

    private void OnTriggerExit2D(Collider2D col) {
        if (col.gameObject.tag == "Player") {
            transform.parent.GetComponent<mushroom>().canAttack = false;
        }
    }
}
