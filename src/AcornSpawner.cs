/*
 * Drops acorn prefabs from two spawn points in turn on a repeating timer once StartSpawning is
 * called, and isActive gates both the start and every drop.
 */
using UnityEngine;

public class AcornSpawner : MonoBehaviour {

    public GameObject AcornObj;
    public Transform RightSpawner;
    public Transform LeftSpawner;
    public bool isActive;

    private bool spawnFromLeft;

    public float StartInterval;
    public float RepeatInterval;

    GameObject SpawnedAcorn;

    /// <summary>
    /// Only the first call while inactive schedules the repeat, so repeated calls don't register a
    /// second timer; the first drop comes StartInterval seconds later.
    /// </summary>
    public void StartSpawning() {
        if (!isActive) {
            isActive = true;
            InvokeRepeating("SpawnAcorn", StartInterval, RepeatInterval);
        }
    }


    /// <summary>
    /// Clearing isActive makes each tick return early, but the repeating invoke keeps firing.
    /// </summary>
    void SpawnAcorn() {

        if (!isActive) {
            return;
        }

        // spawnFromLeft starts false, so drops go right, left, right and so on; left acorns are
        // turned 180 degrees about Y.
        if (spawnFromLeft) {
            // Spawning under the spawner copies its position, then the acorn is detached and set
            // to z = 0.
            SpawnedAcorn = Instantiate(AcornObj, LeftSpawner);
            SpawnedAcorn.transform.parent = null;
            SpawnedAcorn.transform.position = new Vector3(SpawnedAcorn.transform.position.x, SpawnedAcorn.transform.position.y, 0f);
            SpawnedAcorn.transform.localScale = new Vector3(0.01035844f, 0.01035844f, 0.01035844f); ;
            SpawnedAcorn.transform.eulerAngles = new Vector2(0, 180);
            spawnFromLeft = false;
        }
        else {
            SpawnedAcorn = Instantiate(AcornObj, RightSpawner);
            SpawnedAcorn.transform.parent = null;
            SpawnedAcorn.transform.position = new Vector3(SpawnedAcorn.transform.position.x, SpawnedAcorn.transform.position.y, 0f);
            SpawnedAcorn.transform.localScale = new Vector3(0.01035844f, 0.01035844f, 0.01035844f); ;
            SpawnedAcorn.transform.eulerAngles = new Vector2(0, 0);
            spawnFromLeft = true;
        }
    }
}
