/*
 * Chooses the level difficulty in Awake from purchased items saved in PlayerPrefs and exposes it
 * through the static Instance.
 */
using UnityEngine;

[System.Serializable]
public class Level_Difficulty
{
    public string Name;
    public int boss_health;
    public bool spawnMF;
}
public class DifficultyManager : MonoBehaviour
{
    public Level_Difficulty[] Difficulty_Stages;
    public static DifficultyManager Instance;
    public Level_Difficulty currentDifficulty;

    void Awake()
    {
        Instance = this;

        int currentDifficultyIndx = 0;

        // Later checks override earlier ones: owning SpreadItem gives index 3 even with both
        // hearts, so Difficulty_Stages then needs at least four entries.
        if (PlayerPrefs.GetInt("HeartItem") == 1)
        {
            currentDifficultyIndx = 1;
        }

        if (PlayerPrefs.GetInt("TwoHeartItem") == 1)
        {
            currentDifficultyIndx = 2;
        }

        if (PlayerPrefs.GetInt("SpreadItem") == 1)
        {
            currentDifficultyIndx = 3;
        }

        currentDifficulty = Difficulty_Stages[currentDifficultyIndx];
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
