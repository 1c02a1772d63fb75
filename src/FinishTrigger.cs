/*
 * On the player's first entry, disables player control, saves time and health for the result
 * screen, fades the music and shows the win canvas.
 */
using UnityEngine;

public class FinishTrigger : MonoBehaviour {

    bool isTriggerd;
    public GameObject GAME_WIN_CANVAS;

    private void OnTriggerEnter2D(Collider2D col) {

        if(col.tag == "Player" && !isTriggerd) {
            // Latch so that later entries do nothing.
            isTriggerd = true;

            PlayerControl.Instance.isInFinishLine = true;
            PlayerControl.Instance.isControlDisabled = true;

            ResultManager.time = Time.timeSinceLevelLoad;
            // Saved as "current/base", for example "7/10"; ResultPresenter splits it on the slash.
            ResultManager.health = PlayerControl.Instance.health + "/" +GameManager.Instance.baseHealth;
            
            SoundManager.Instance.FadeTrack(SoundManager.Instance.MainMusic);

            SoundManager.Instance.Bravo.Play();
            GAME_WIN_CANVAS.SetActive(true);

        }

    }

}
