/*
 * Persistent singleton holding the player's coins and item flags across scenes. The first instance
 * loads coins from PlayerPrefs and survives scene loads. resetAll zeroes the kill count and
 * recomputes base health from purchased hearts; in the scene with build index 1, it also enables
 * the buttons for owned items.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [HideInInspector]
    public static GameManager Instance;

    [Header("Player Attributes")]
    [Space(10)]
    public int baseHealth;
    public int PlayerCoins;

    [Header("Player Items")]
    [Space(10)]
    public bool SpreadItem;
    public bool autoShootItem;

    void Awake()
    {
        // A later copy destroys itself when more than one GameManager exists, so the persisted
        // instance keeps its state.
        if (Instance != null)
        {
            if(FindObjectsOfType(GetType()).Length > 1)
            {
                Destroy(gameObject);
            }

            return;
        }

        Instance = this;
        PlayerCoins = PlayerPrefs.GetInt("coins");
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        Instance.PlayerCoins =  PlayerPrefs.GetInt("coins");
    }

    public void resetAll()
    {
        ResultManager.enemiesKilled = 0;

        // Example: owning both heart items gives 4 + 1 + 2 = 7 health.
        int currentBaseHealth = 4;

        if(PlayerPrefs.GetInt("HeartItem") != 0)
        {
            currentBaseHealth += 1;
        }

        if(PlayerPrefs.GetInt("TwoHeartItem") != 0)
        {
            currentBaseHealth += 2;
        }

        baseHealth = currentBaseHealth;

        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            if (PlayerPrefs.GetInt("SpreadItem") == 1)
            {
                // resetAll only sets these flags and never clears them; the buttons are found by
                // name and turned fully opaque white.
                SpreadItem = true;
                GameObject.Find("SpreadShootButton").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
        
            if (PlayerPrefs.GetInt("AutoShootItem") == 1)
            {
                autoShootItem = true;
                GameObject.Find("AutoShootButton").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
        }
    }
}
