/*
 * Spawns enemy prefabs at this object's position on a fixed interval, capped per level part by
 * counters in ValuesTracker that EnemyDestroyer lowers. The part is read from this object's name,
 * and a hard-coded table gives the cap and the spawned object's name. Clearing isActive pauses
 * spawning without ending the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

    public float DelayBeforeStart;
    public float interval;
    public GameObject EnemyGameObject;
    public bool isActive = true;

    GameObject flowergrunt;


    /// <summary>
    /// With isActive left true, spawning begins DelayBeforeStart seconds after load; otherwise it
    /// waits for StartInvoke.
    /// </summary>
    private void Start() {
        if (isActive) {
            Invoke("StartSpawning", DelayBeforeStart);
        }
    }

    /// <summary>
    /// Acts only when inactive, so a spawner already started from Start isn't scheduled again here.
    /// </summary>
    public void StartInvoke() {
        if (isActive) {
            return;
        }
        isActive = true;
        Invoke("StartSpawning", DelayBeforeStart);
    }

    void StartSpawning() {
        StartCoroutine(Spawn());
    }
    /// <summary>
    /// The cap check runs before the first wait, so a spawn can happen at once. Spawners of one
    /// part share a counter: with three PART_01 spawners and a count of 2, the first to tick spawns
    /// and lifts it to 3, and all of them skip until a destroyer lowers it.
    /// </summary>
    IEnumerator Spawn() {
        while (true) {

			if (isActive) {
                if (gameObject.name.Contains("PART_01")) {
                    if (ValuesTracker.Instance.PART_01_FLOWERGRUNT_COUNT < 3) {
                        flowergrunt = Instantiate(EnemyGameObject, transform);
                        flowergrunt.transform.parent = null;
                        // EnemyDestroyer reads this part tag from the name to lower the matching
                        // counter.
                        flowergrunt.name = "flowergrunt_PART_01";
                        ValuesTracker.Instance.PART_01_FLOWERGRUNT_COUNT++;
                    }
                }
                else if (gameObject.name.Contains("PART_02")) {
                    if (ValuesTracker.Instance.PART_02_FLOWERGRUNT_COUNT < 5) {
                        flowergrunt = Instantiate(EnemyGameObject, transform);
                        flowergrunt.transform.parent = null;
                        flowergrunt.name = "flowergrunt_PART_02";
                        ValuesTracker.Instance.PART_02_FLOWERGRUNT_COUNT++;
                    }
                }
                else if (gameObject.name.Contains("PART_04")) {
                    if (ValuesTracker.Instance.PART_04_FLOWERGRUNT_COUNT < 2) {
                        flowergrunt = Instantiate(EnemyGameObject, transform);
                        flowergrunt.transform.parent = null;
                        flowergrunt.name = "flowergrunt_PART_04";
                        ValuesTracker.Instance.PART_04_FLOWERGRUNT_COUNT++;
                    }
                }
                else if (gameObject.name.Contains("PART_05")) {
                    if (ValuesTracker.Instance.PART_05_FLOWERGRUNT_COUNT < 2) {
                        flowergrunt = Instantiate(EnemyGameObject, transform);
                        flowergrunt.transform.parent = null;
                        flowergrunt.name = "flowergrunt_PART_05";
                        ValuesTracker.Instance.PART_05_FLOWERGRUNT_COUNT++;
                    }
                }
            }

            yield return new WaitForSeconds(interval);
        }
    }
}
