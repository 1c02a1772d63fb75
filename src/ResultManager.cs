/*
 * Static run results that persist across scene loads; resetAll zeroes enemiesKilled.
 */
using UnityEngine;

public class ResultManager : MonoBehaviour
{
    public static float time = 62;
    public static int enemiesKilled = 5;
    public static string health = "4/5";
}
