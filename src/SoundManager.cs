/*
 * Persistent singleton holding the game's announcer, effect and music audio sources, reached
 * through Instance. FadeTrack starts a coroutine that lowers a track's volume by fadeValue every
 * fadeSpeed seconds until it reaches zero. It then stops the track and restores its volume and
 * pitch so that it replays at its normal level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    [Header("Announcer")]
    [Space(10)]
    public AudioSource Bravo;
    public AudioSource startFight;

    [Header("Sounds FX")]
    [Space(10)]
    public AudioSource death;
    public AudioSource hit;
    public AudioSource jump;
    public AudioSource shootHit;
    public AudioSource peaShoot;
    public AudioSource spreadShoot;
    public AudioSource coinPickUp;
    public AudioSource dash;

    [Header("Enemy Sounds")]
    [Space(10)]
    public AudioSource flowergrunt_death;
    public AudioSource flowergrunt_float;
    public AudioSource acorn_drop;
    public AudioSource chomper_bite;
    public AudioSource lobber_explosion;
    public AudioSource bulb_death;


    [Header("MUSIC")]
    [Space(10)]
    public AudioSource MainMusic;
    public AudioSource Shop;
    public AudioSource WinScreen;

    [Header("Settings")]
    [Space(10)]
    public float fadeSpeed;
    public float fadeValue;

    IEnumerator currentCourtine;
    float initialVolume;

    public static SoundManager Instance;

    void Awake()
    {
        // A later copy destroys itself when more than one exists, keeping the first instance and
        // its sources.
        if (Instance != null)
        {
            if(FindObjectsOfType(GetType()).Length > 1)
            {
                Destroy(gameObject);
            }

            return;
        }


        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void FadeTrack(AudioSource track)
    {
        // initialVolume is one field shared by all fades, so each fade restores the value stored
        // by the most recent FadeTrack call.
        initialVolume = track.volume;

        //for the game scene the volume must be 85% corelated to the the other tracks
        if (SceneManager.GetActiveScene().buildIndex == 1){
            initialVolume = 0.255f;
        }

        // Only the latest fade is stored; each fade ends itself, so overlapping fades each run out.
        currentCourtine = Fade(track);
        StartCoroutine(currentCourtine);
    }

    IEnumerator Fade(AudioSource track)
    {
        while (true)
        {
            yield return new WaitForSeconds(fadeSpeed);

            track.volume -= fadeValue;

            // Volume is clamped to 0..1, so a step past zero lands on 0; example: volume 0.4 with
            // fadeValue 0.25 gives 0.15, then 0, stopping after two waits.
            if(track.volume <= 0)
            {
                track.Stop();
                track.volume = initialVolume;
                track.pitch = 1;

                yield break;
            }

        }
    }
}
