using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

/// <summary>
/// The request, reward and show methods have empty bodies, so calling them has no effect.
/// </summary>
public class RewardManager : MonoBehaviour {


    RewardBasedVideoAd rewardBasedVideo;
	// Use this for initialization
	void Start () {
		
	}

    private void RequestRewardBasedVideo()
    {
        string adUnitId = string.Empty;
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
    }

    public void ShowRewardAd()
    {
    }


}
