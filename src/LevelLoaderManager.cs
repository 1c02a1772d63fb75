/*
 * Streams the forest level sections. Loading a part activates it and, from part 3 on, destroys the
 * part two steps back, so the new part and its predecessor stay alive. Values without a case, such
 * as part 1, do nothing.
 */
using UnityEngine;

public class LevelLoaderManager : MonoBehaviour
{
    public GameObject LEVEL_FOREST_PART_01;
    public GameObject LEVEL_FOREST_PART_02;
    public GameObject LEVEL_FOREST_PART_03;
    public GameObject LEVEL_FOREST_PART_04;
    public GameObject LEVEL_FOREST_PART_05;
    public GameObject LEVEL_FOREST_PART_06;

    [HideInInspector]
    public static LevelLoaderManager Instance;

    // Start is called before the first frame update
    void Start()
    {
        // Instance is assigned in Start, so it stays null until this object's Start has run.
        Instance = this;
    }

    public void LoadLevelPart(LEVEL_PART levelPart)
    {
        switch (levelPart)
        {
            case LEVEL_PART.FOREST_PART_02:
                LEVEL_FOREST_PART_02.SetActive(true);
                break;
            case LEVEL_PART.FOREST_PART_03:
                LEVEL_FOREST_PART_03.SetActive(true);
                // Example: loading part 3 leaves parts 2 and 3; loading part 6 destroys part 4 and
                // leaves parts 5 and 6.
                Destroy(LEVEL_FOREST_PART_01);
                break;
            case LEVEL_PART.FOREST_PART_04:
                LEVEL_FOREST_PART_04.SetActive(true);
                Destroy(LEVEL_FOREST_PART_02);
                break;
            case LEVEL_PART.FOREST_PART_05:
                LEVEL_FOREST_PART_05.SetActive(true);
                Destroy(LEVEL_FOREST_PART_03);
                break;

            case LEVEL_PART.FOREST_PART_06:
                LEVEL_FOREST_PART_06.SetActive(true);
                Destroy(LEVEL_FOREST_PART_04);
                break;

        }
    }
}
