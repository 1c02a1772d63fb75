using UnityEngine;

public class ValuesTracker : MonoBehaviour
{
    public static ValuesTracker Instance;

    /// <summary>
    /// Sections 03 and 06 have no counter.
    /// </summary>
    public int PART_01_FLOWERGRUNT_COUNT;
    public int PART_02_FLOWERGRUNT_COUNT;
    public int PART_04_FLOWERGRUNT_COUNT;
    public int PART_05_FLOWERGRUNT_COUNT;

    public Vector2 playerPosition;

    // Start is called before the first frame update
    void Start()
    {
        // Set in Start, so reads from Awake elsewhere see null.
        Instance = this;
    }
}
