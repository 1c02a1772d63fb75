/*
 * Runs the fight intro on timers. The ready graphic appears at 1 second, and the waloop graphic
 * and the start voice at 1.5 seconds; waloop's out animation plays at 3 seconds. isMFinScene
 * reports whether any object tagged MF exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTracker : MonoBehaviour
{
    public GameObject ready;
    public GameObject waloop;

    [HideInInspector]
    public static GameTracker Instance;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;

        Invoke("SetReady", 1);
        Invoke("VoiceStart", 1.5f);
    }

    void VoiceStart()
    {
        SoundManager.Instance.startFight.Play();
    }

    void SetReady()
    {
        ready.SetActive(true);

        Invoke("SetWaloop", .5f);
    }

    void SetWaloop()
    {
        waloop.SetActive(true);

        Invoke("WaloopOut", 1.5f);
    }

    void WaloopOut()
    {
        waloop.GetComponent<Animator>().Play("waloop_out");
    }


    public bool isMFinScene()
    {
        return GameObject.FindGameObjectsWithTag("MF").Length > 0;
    }
}
