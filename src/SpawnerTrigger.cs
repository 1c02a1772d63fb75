/*
 * Does one thing on player entry, chosen by this object's name: it switches the acorn maker, the
 * main acorn spawner and named enemy spawners on or off, or starts the enemy spawner on its
 * parent. Targets are found by exact object name.
 */
using UnityEngine;

public class SpawnerTrigger : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Player") {
            if (gameObject.name == "AcornMakerTrigger") {
                // Find returns null when no active object has that name, so a missing AcornMaker
                // is skipped; the other lookups here are used unchecked.
                if(GameObject.Find("AcornMaker") != null) {
                    GameObject.Find("AcornMaker").GetComponent<AcornMakerManager>().isActive = true;
                }
                GameObject.Find("AcornSpawnerMain").GetComponent<AcornSpawner>().isActive = false;
                GameObject.Find("flowerGrunt_Spawner_PART_05_01").GetComponent<EnemySpawner>().isActive = false;
                return;
            }
            else if (gameObject.name == "AcornMakerDisable") {
                if (GameObject.Find("AcornMaker") != null) {
                    GameObject.Find("AcornMaker").GetComponent<AcornMakerManager>().isActive = false;
                }
                return;
            }

            else if (gameObject.name == "AcornSpawner") {
                GameObject.Find("AcornSpawnerMain").GetComponent<AcornSpawner>().StartSpawning();
                return;
            }

            else if (gameObject.name == "PART_01_SPAWNER_DISABLE") {
                // Clearing isActive pauses these spawners' loops without ending them, and the
                // enable branch resumes them.
                GameObject.Find("flowerGrunt_PART_01_Spawner_01").GetComponent<EnemySpawner>().isActive = false;
                GameObject.Find("flowerGrunt_PART_01_Spawner_02").GetComponent<EnemySpawner>().isActive = false;
                GameObject.Find("flowerGrunt_PART_01_Spawner_03").GetComponent<EnemySpawner>().isActive = false;
                return;
            }

            else if (gameObject.name == "PART_01_SPAWNER_ENABLE") {
                GameObject.Find("flowerGrunt_PART_01_Spawner_01").GetComponent<EnemySpawner>().isActive = true;
                GameObject.Find("flowerGrunt_PART_01_Spawner_02").GetComponent<EnemySpawner>().isActive = true;
                GameObject.Find("flowerGrunt_PART_01_Spawner_03").GetComponent<EnemySpawner>().isActive = true;
                return;
            }

            else if (transform.parent.name.Contains("flowerGrunt")) {
                // Reached only for other names, so such a trigger needs a parent; the parent
                // spawner starts only if it was inactive.
                transform.parent.GetComponent<EnemySpawner>().StartInvoke();
            }
        }
    }
}
