/*
 * Shows the player's coins and awards more. On the scene with build index 1, it pays out by how
 * far the track was run, and ResultScene pays 50 plus bonuses. Both paths add to the number in the
 * coins Text, then store it under the coins PlayerPrefs key and in
 * GameManager.Instance.PlayerCoins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoinCalculator : MonoBehaviour {

    public Text coins;

    int coinToAdd;
	// Use this for initialization
	void Start () {
        coins.text = GameManager.Instance.PlayerCoins.ToString();

        if (SceneManager.GetActiveScene().buildIndex == 1)
            LostScene();
    }

    void LostScene()
    {
        // The share of the track run, set when the game-over screen showed.
        float myTotal = GameObject.Find("ProgressManager").GetComponent<ProgressManager>().pourcentage;
       
        // Tiers are checked from the top down so only one applies; for example, 40 gives 10 coins,
        // and below 20 nothing is scheduled.
        if (myTotal >= 50f)
        {
            coinToAdd = 15;

            // Invoke finds AddCoins by its name string and runs it 1.3 seconds later.
            Invoke("AddCoins", 1.3f);

        }
        else if(myTotal >= 35f)
        {
            coinToAdd = 10;
            Invoke("AddCoins", 1.3f);
        }
        else if (myTotal >= 25f)
        {
            coinToAdd = 5;
            Invoke("AddCoins", 1.3f);
        }
        else if (myTotal >= 20f)
        {
            coinToAdd = 2;
            Invoke("AddCoins", 1.3f);
        }

    }

    public void ResultScene()
    {

        GetComponent<Animator>().Play("pop_up");
        int toAdd = 50;

        // Bonuses stack: 12 kills and a time of 45 give 50 + 10 + 20 = 80.
        if(ResultManager.enemiesKilled >= 10)
        {
            toAdd += 10;
        }

        if(ResultManager.time <= 60)
        {
            toAdd += 20;
        }

        // The total is read back from the Text, so it must hold a whole number or int.Parse
        // throws.
        coins.text = (int.Parse(coins.text) + toAdd).ToString();
        PlayerPrefs.SetInt("coins", int.Parse(coins.text));
        GameManager.Instance.PlayerCoins = PlayerPrefs.GetInt("coins");
    }

    void AddCoins()
    {
        coins.transform.parent.GetComponent<Animator>().Play("pop_up");
        coins.text = (int.Parse(coins.text) + coinToAdd).ToString();
        PlayerPrefs.SetInt("coins", int.Parse(coins.text));
        GameManager.Instance.PlayerCoins = PlayerPrefs.GetInt("coins");
    }

	

}
