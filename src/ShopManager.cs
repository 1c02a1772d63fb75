/*
 * Runs the shop scene by showing coins from GameManager and marking cards saved as bought. On
 * purchase it saves the card, charges its cost, closes the door handles and picks the next card.
 * Purchases are saved in PlayerPrefs as 1 under each card object's name, and the coin total under
 * "coins".
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

    public GameObject BuyItemBtn;

    private void Start() {
        SoundManager.Instance.Shop.Play();
        // set player coins on pannel
        GameObject.Find("Coins").GetComponent<Text>().text = GameManager.Instance.PlayerCoins.ToString();
        //check already bought items
        GameObject[] items = GameObject.FindGameObjectsWithTag("ShopItem");
        foreach (var item in items) {
            // A missing key reads as 0, so cards never bought stay for sale.
            if (PlayerPrefs.GetInt(item.name) == 1) {
                item.GetComponent<ShopItem>().SetAsSold();
            }
        }
    }

    public void BuyItem() {
        GameObject[] items = GameObject.FindGameObjectsWithTag("ShopItem");
		foreach (var item in items) {
			if (item.GetComponent<ShopItem>().isPicked) {
                // Set before CloseDoors so the all-sold check counts this card.
                item.GetComponent<ShopItem>().isSold = true;
                PlayerPrefs.SetInt(item.name, 1);

                GameObject soldCard = item.transform.parent.GetChild(1).gameObject;
                soldCard.SetActive(true);
                soldCard.transform.parent = GameObject.Find("Canvas").transform;
                CloseDoors();

                // update player coins 
                int playerCoins = int.Parse(GameObject.Find("Coins").GetComponent<Text>().text);
                // The Coins text holds the running total: 200 coins buying a 150 card saves and
                // shows 50.
                int updatedCoins = playerCoins - item.GetComponent<ShopItem>().cost;
                PlayerPrefs.SetInt("coins", updatedCoins);
                GameManager.Instance.PlayerCoins = updatedCoins;
                GameObject.Find("Coins").GetComponent<Text>().text = updatedCoins.ToString();
                // Runs once the coins are updated, so the next card's price is checked against what
                // is left.
                PickRandomItem();

                // play coin update anim
                GameObject.Find("CurrentPlayerCoins").GetComponent<Animator>().Play("coinUpdate");

                // sound effect
                SoundManager.Instance.coinPickUp.Play();


                Destroy(item, 0.1f);
                break;
			}
		}
    }

    /// <summary>
    /// The bought card is now sold, so this skips it and picks the first card neither sold nor
    /// picked, or none.
    /// </summary>
    private void PickRandomItem() {
        GameObject[] items = GameObject.FindGameObjectsWithTag("ShopItem");
        foreach (var item in items) {
            if (!item.GetComponent<ShopItem>().isSold && !item.GetComponent<ShopItem>().isPicked) {
                item.GetComponent<ShopItem>().PickUp();
                break;
            }
        }
    }

    /// <summary>
    /// Both closing animations play on each purchase, and once every tagged card is sold, allSold
    /// is also set on both handle animators; cards still waiting for their delayed destroy are
    /// counted.
    /// </summary>
    public void CloseDoors() {
        bool allSold = true;
        GameObject[] items = GameObject.FindGameObjectsWithTag("ShopItem");
        foreach (var item in items) {
			if (!item.GetComponent<ShopItem>().isSold ) {
                allSold = false;
                break;
			}
		}

        if(allSold) {
            GameObject.Find("LeftHandle").GetComponent<Animator>().SetBool("allSold", true);
            GameObject.Find("RightHandle").GetComponent<Animator>().SetBool("allSold", true);
        }
        GameObject.Find("LeftHandle").GetComponent<Animator>().Play("closeLeftHandle");
        GameObject.Find("RightHandle").GetComponent<Animator>().Play("closeRightHandle");

    }

}
