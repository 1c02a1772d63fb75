/*
 * Asks LevelLoaderManager to load the inspector's level part on every player entry, with no latch.
 */
using UnityEngine;

public class LevelLoaderTrigger : MonoBehaviour {
    public LEVEL_PART levelPart;

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Player") {

            //load next level 
            LevelLoaderManager.Instance.LoadLevelPart(levelPart);

        }

    }



}
