/*
 * Loads and shows a Google Mobile Ads interstitial. RequestAd builds a fresh ad and request, and
 * the load callbacks either set isLoaded or reveal RetryBtn. PopUpAd shows the ad only when
 * isLoaded is set. Progress and failure messages are appended to the Text on a scene object named
 * debughere.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{

    InterstitialAd interstitial;
    public bool isDebugging;



    string adUnitId ="ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    bool showthead = false;
    /// <summary>
    /// Set only by HandleInterstitialLoaded and cleared by PopUpAd and the failure handler, so each
    /// successful load allows one Show.
    /// </summary>
    bool isLoaded = false;
    bool isFailed;
    bool isRequested;

    public GameObject RetryBtn;

    public GameObject ui_ad;
    public GameObject ui_adUnit;
  

    /// <summary>
    /// Each call releases the earlier InterstitialAd and creates a new one. The handlers are
    /// attached to it after LoadAd is called.
    /// </summary>
    public void RequestAd()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);



        interstitial.OnAdLoaded += HandleInterstitialLoaded;  
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;

        // GameObject.Find returns null when no active object is named debughere, so this logging,
        // like the handlers', throws without that object.
        GameObject.Find("debughere").GetComponent<Text>().text += "requested" + adUnitId + " * *"+ adUnitId.Length;

    }

   public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        GameObject.Find("debughere").GetComponent<Text>().text += "loaded";

        isLoaded = true;

    }

    public void PopUpAd()
    {
        if (isLoaded)
        {
            interstitial.Show();
            // Cleared once the ad is shown, so a later PopUpAd call needs another RequestAd and
            // load before it can show anything.
            isLoaded = false;
        }
        else
        {
            RetryBtn.SetActive(true);
            isLoaded = false;
        }
      

    }




    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        GameObject.Find("debughere").GetComponent<Text>().text += "failed" +args.Message;
        RetryBtn.SetActive(true);
        isLoaded = false;
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        // RetryBtn also appears once the ad opens, not only on failure or when PopUpAd finds
        // nothing loaded.
        RetryBtn.SetActive(true);

    }







}
