/*
 * Works out, on enable, how far the player got toward FinishPoint as a percentage, then slides a
 * cup marker along a bar to that point.
 */
using UnityEngine;
using UnityEngine.UI;
public class ProgressManager : MonoBehaviour
{

    public float pourcentage;
    public float TimeToReach;

    public GameObject cup;
    public GameObject progress_point;


    private float t = 0.0f;
    private bool reached;


    void OnEnable()
    {

        var distance = Vector2.Distance(ValuesTracker.Instance.playerPosition, GameObject.Find("FinishPoint").transform.position);
        // Distance is taken as a share of 245 units: 49 units away gives (245 - 49) / 245 * 100 =
        // 80, and beyond 245 the value goes negative.
        pourcentage = ((245 - distance) / 245) * 100;

    }


    void Update()
    {
        PositionCup();
     

    }

    void PositionCup()
    {

        Vector2 origin = new Vector2(-140f, -32.5f);
        // Maps 0 to 100 percent onto x -140 to 96, since 2.36 * 100 - 140 = 96.
        float x = ((2.36f * pourcentage) - 140f);
        Vector2 target = new Vector2(x, -32.5f);

        // Once t reaches 1, Lerp returns the target, give or take its rounding, which Vector2's ==
        // allows; then the cup stops moving.
        if (cup.GetComponent<RectTransform>().anchoredPosition == target)
            return;
        // TimeToReach shrinks by 0.03 every frame, so t grows faster with each frame.
        TimeToReach = TimeToReach - 0.030f;
        t += Time.deltaTime / TimeToReach;
        cup.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(origin, target, t);

    }


}
