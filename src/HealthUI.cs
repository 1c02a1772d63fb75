/*
 * Shows "HP. n" on this Text and on its first child's Text, reached through a static instance set
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUI : MonoBehaviour {
    [HideInInspector]
    public static HealthUI Instance;

    private void Awake() {
        Instance = this;
    }

    public void UpdateHealth(int health)
	{
        GetComponent<Text>().text = "HP. " + health;
        transform.GetChild(0).GetComponent<Text>().text = "HP. " + health;
    }

}
