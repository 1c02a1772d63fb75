/*
 * Redeems coupon codes typed into userInputField for coins. Each coupon can be redeemed once,
 * because redemption is recorded in a PlayerPrefs flag named after the lowercased code. GiveCoins
 * adds the reward to the saved coin total, mirrors it into GameManager.Instance, refreshes the
 * coin display, re-prices picked shop items and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class CouponManager : MonoBehaviour
{
    [Header("UI Elements")]
    [Space(10)]
    public GameObject Error;
    public InputField userInputField;

    [Space(10)]
    public GameObject CouponWindow;

    [Space(5)]
    public GameObject coinsUI;

    public string coupon = "streamerpromo";
    public string secretCoupon = "secretpromo";

    public void OnExit()
    {
        CouponWindow.SetActive(false);
    }

    public void OnConfirm()
    {
        string _userInput = userInputField.text;

        // These two checks are case-sensitive and do not return, so with the default coupon values
        // the code falls through to the coupon check and shows Error.
        if (_userInput == "clearkolchi")
        {
            PlayerPrefs.DeleteAll();
        }
        
        if (_userInput == "godmode")
        {
            PlayerPrefs.SetInt("godmode", 1);
        }


        // Only the input is lowercased, so the coupon fields must be lowercase to match; the flag
        // keys are fixed strings equal to the default field values.
        if ((_userInput.ToLower() == coupon && PlayerPrefs.GetInt("streamerpromo") == 0) || (_userInput.ToLower() == secretCoupon && PlayerPrefs.GetInt("secretpromo") == 0)){
            
            Error.SetActive(false);
            GiveCoins(_userInput);
        }else
        {
            Error.SetActive(true);
        }
    }

    void GiveCoins(string coupon)
    {
        
        PlayerPrefs.SetInt(coupon.ToLower(), 1);

        int currentCoins = PlayerPrefs.GetInt("coins");

        if (coupon.ToLower() == "streamerpromo")
        {
            // Example: a saved total of 100 becomes 215 with this code.
            currentCoins += 115; 
        }

        if (coupon.ToLower() == "secretpromo")
        {
            currentCoins += 420;
        }
        

        PlayerPrefs.SetInt("coins", currentCoins);
        GameManager.Instance.PlayerCoins = currentCoins;

        coinsUI.transform.GetChild(2).GetComponent<Text>().text = currentCoins.ToString();
        coinsUI.GetComponent<Animator>().Play("coinUpdate");

        SoundManager.Instance.coinPickUp.Play();

        GameObject[] ShopItems = GameObject.FindGameObjectsWithTag("ShopItem");

        foreach (var item in ShopItems)
        {
            if (item.GetComponent<ShopItem>().isPicked)
            {
                item.GetComponent<ShopItem>().CheckPrice();
            }
        }

        CouponWindow.SetActive(false);
    }

    void ShowCouponWindow()
    {
        CouponWindow.SetActive(true);


    }
}
