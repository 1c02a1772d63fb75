/*
 * Runs one shop card. Picking it fills shared detail fields, returns other picked cards to normal,
 * then hides the buy button for a sold card or checks the player's coins. Cards find each other by
 * the ShopItem tag and reach shared UI by object name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour {

    [Header("State")]
    [Space(10)]
    public bool isPicked;
    public bool isSold;

    [Header("Item Attributes")]
    [Space(10)]
    public string name;
    public string description;
    [Space(3)]
    public int cost;

    [Header("Item Images")]
    [Space(10)]
    public Sprite pickedState;
    public Sprite normalState;

    private void Start() {
        if (isPicked) {
            PickUp();
        }
    }

    public void PickUp() {
        isPicked = true;
        //pick down all other items
        GameObject[] items = GameObject.FindGameObjectsWithTag("ShopItem");
        foreach (var item in items) {
            // Comparing object names keeps this card from putting itself down.
            if (item.GetComponent<ShopItem>().isPicked && item.name != gameObject.name) {
                item.GetComponent<ShopItem>().PickDown();
            }
        }
        // change item's state
        GetComponent<Image>().sprite = pickedState;

        // update details section
        GameObject.Find("ItemName").GetComponent<Text>().text = name;
        GameObject.Find("ItemDescription").GetComponent<Text>().text = description;
        GameObject.Find("ItemCost").GetComponent<Text>().text = cost.ToString();

        // play pick up anim
        GetComponent<Animator>().Play("pick_up");

        // hide buy button if item already sold
        if (isSold) {
            GameObject.Find("ShopManager").GetComponent<ShopManager>().BuyItemBtn.SetActive(false);
            GameObject.Find("NeedMore").GetComponent<Text>().text = "You already have this item!";
            GameObject.Find("NeedMore").GetComponent<Text>().enabled = true;
        }
        else {
            CheckPrice();
        }

    }

    /// <summary>
    /// Reads coins from the Coins text, which must hold a plain integer: with 120 coins and cost
    /// 150 the buy button hides and "You need more coins" shows, while cost 100 shows the button.
    /// </summary>
    public void CheckPrice() {
        if (isSold) {
            return;
        }

        int playerCoins = int.Parse(GameObject.Find("Coins").GetComponent<Text>().text);
        if (playerCoins >= cost) {
            GameObject.Find("ShopManager").GetComponent<ShopManager>().BuyItemBtn.SetActive(true);
            GameObject.Find("NeedMore").GetComponent<Text>().enabled = false;
        }
        else {
            GameObject.Find("ShopManager").GetComponent<ShopManager>().BuyItemBtn.SetActive(false);
            GameObject.Find("NeedMore").GetComponent<Text>().text = "You need more coins";
            GameObject.Find("NeedMore").GetComponent<Text>().enabled = true;

        }
    }

    public void PickDown() {

        isPicked = false;
        // change item's state
        GetComponent<Image>().sprite = normalState;

        // play pick down anim
        GetComponent<Animator>().Play("pick_down");
    }

    /// <summary>
    /// Marks the first picked, unsold card as sold, shows its sold card and picks another, then
    /// destroys this component's own object 0.1 s later; coins and saved data are untouched.
    /// </summary>
    public void BuyItem() {
        GameObject[] items = GameObject.FindGameObjectsWithTag("ShopItem");
		foreach (var item in items) {
			if (item.GetComponent<ShopItem>().isPicked && !item.GetComponent<ShopItem>().isSold) {
                item.GetComponent<ShopItem>().isSold = true;

                // The sold card is the second child of the card's parent; assigning parent keeps
                // its world position.
                GameObject soldCard = item.transform.parent.GetChild(1).gameObject;
                soldCard.SetActive(true);
                soldCard.transform.parent = GameObject.Find("Canvas").transform;
                PickRandomItem();
                Destroy(gameObject,0.1f);
                break;
			}
		}
    }

    /// <summary>
    /// Picks the first card neither sold nor picked, in FindGameObjectsWithTag order, or none.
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
    /// A sold card shows this fixed text when picked.
    /// </summary>
    public void SetAsSold() {
        isSold = true;
        name = "PURCHASED" ;
        description = "Item no longer available!";
    }
}
