/*
 * Holds game UI actions: game-over and win screens and cards, time-scale resets, scene changes
 * through SceneLoader behind a loading screen, and reviving the player. Other scripts reach it
 * through the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour {
    [HideInInspector]
    public static UIManager Instance;

    [Header("GAME OVER UI")]
    [Space(10)]
    public GameObject GAME_OVER_CANVAS;
    public GameObject GAME_OVER_CARD;
    public GameObject FADE_OUT;
    public GameObject WIN_CARD;
    public GameObject GAME_WIN_CANVAS;
    public GameObject Final_Background;
    public GameObject LoadingScreen;
    public GameObject canvasToHide;
    public GameObject playerPrefab;
    public GameObject reviveBtn;

    [Space(10)]
    public Sprite final_mugshot;

    IEnumerator coroutine;

    private void Start() {
        // Set in Start, so Instance is null for callers that run before this Start.
        Instance = this;
    }

    public void ShowGameOver() {
        // Main music keeps playing, quieter and slower.
        SoundManager.Instance.MainMusic.volume = .065f;
        SoundManager.Instance.MainMusic.pitch = .64f;
        GAME_OVER_CANVAS.SetActive(true);
    }

    public void ShowWinScreen() {
        PlayerControl.Instance.isControlDisabled = true;
        SoundManager.Instance.Bravo.Play();
        GAME_WIN_CANVAS.SetActive(true);
    }

    void HideWinScreen() {

    }


    public void ShowWinCard() {
        WIN_CARD.SetActive(true);
    }

    public void ShowCard() {
        GAME_OVER_CARD.SetActive(true);
    }

    /// <summary>
    /// ResumeTime runs 1.1 s later and sets the time scale back to 1.
    /// </summary>
    void callInvoke() {
        Invoke("ResumeTime", 1.1f);
    }

    /// <summary>
    /// Starts a loop that sets Time.timeScale to 1 every 0.005 s and never exits; each call starts
    /// another loop and the field keeps only the newest.
    /// </summary>
    public void PauseTime() {
        coroutine = RestoreTimeScale(0.005f);
        StartCoroutine(coroutine);
    }

    IEnumerator RestoreTimeScale(float waitTime) {
        while (true) {
            yield return new WaitForSeconds(waitTime);
            Time.timeScale = 1;
        }
    }

    void ResumeTime() {
        Time.timeScale = 1;
    }

    void RunFinalTransition() {
        Final_Background.GetComponent<Animator>().Play("final_background");
    }

    /// <summary>
    /// Shows the loading screen, then ShowResultScene loads build index 2 two seconds later.
    /// </summary>
    void ToResultScene() {
        LoadingScreen.SetActive(true);
        Invoke("ShowResultScene", 2f);
    }

    void ShowResultScene() {
        GetComponent<SceneLoader>().LoadScene(2);
    }

    public void Retry() {
        
        // The faded track follows the active build index: 1 main music, 3 shop, 2 win screen; any
        // other index fades nothing, and then scene 1 loads.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1) {
            SoundManager.Instance.FadeTrack(SoundManager.Instance.MainMusic);

        }
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 3) {
            SoundManager.Instance.FadeTrack(SoundManager.Instance.Shop);
        }
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2) {
            SoundManager.Instance.FadeTrack(SoundManager.Instance.WinScreen);
        }


        LoadingScreen.SetActive(true);
        GetComponent<SceneLoader>().LoadScene(1);
    }

    public void GoToShop() {

        // Same fade as Retry, then scene 3 loads.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1) {
            SoundManager.Instance.FadeTrack(SoundManager.Instance.MainMusic);
            
        }
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 3) {
            SoundManager.Instance.FadeTrack(SoundManager.Instance.Shop);
        }
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2) {
            SoundManager.Instance.FadeTrack(SoundManager.Instance.WinScreen);
        }


        LoadingScreen.SetActive(true);
        GetComponent<SceneLoader>().LoadScene(3);
    }


    public void Revive() {
        // Goes through the object named UI_Manager, not this instance, and only changes the button
        // text.
        GameObject.Find("UI_Manager").GetComponent<UIManager>().reviveBtn.GetComponent<UnityEngine.UI.Text>().text = "CLICKED";
    }

    public void GiveReward() {
        // The clone is placed at ReviveSpawnPoint and detached from it, then the game-over canvas
        // is hidden.
        GameObject playerclone = Instantiate(playerPrefab,GameObject.Find("ReviveSpawnPoint").transform);
        playerclone.name = "revive_player";
        playerclone.transform.parent = null;
        GAME_OVER_CANVAS.SetActive(false);
    }

}
