/*
 * Destroys every non-player object that enters its trigger, first lowering the per-part enemy
 * count that EnemySpawner checks before spawning.
 */
using UnityEngine;

public class EnemyDestroyer : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Player") {
            return;
        }
        //decrement enemy count
        if (col.name.Contains("PART_01")) {
            ValuesTracker.Instance.PART_01_FLOWERGRUNT_COUNT--;
        }
        if (col.name.Contains("PART_02")) {
            ValuesTracker.Instance.PART_02_FLOWERGRUNT_COUNT--;
        }

        if (col.name.Contains("PART_04")) {
            ValuesTracker.Instance.PART_04_FLOWERGRUNT_COUNT--;
        }

        if (col.name.Contains("PART_05")) {
            ValuesTracker.Instance.PART_05_FLOWERGRUNT_COUNT--;
        }

        // Objects whose names carry none of these part tags, such as PART_03, are destroyed with
        // no count change.
        Destroy(col.gameObject);
    }
}
