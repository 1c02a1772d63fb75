using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

/// <summary>
/// Requests the rewarded video at start; watching it to the end revives the player.
/// </summary>
public class RewardManager : MonoBehaviour {


    RewardBasedVideoAd rewardBasedVideo;
	// Use this for initialization
	void Start () {
		RequestRewardBasedVideo();
	}

    private void RequestRewardBasedVideo()
    {
        string adUnitId = string.Empty;
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), adUnitId);
    }

    // The video ad is shared by every scene load, so a manager that goes stops listening to it.
    void OnDestroy()
    {
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        GameObject.Find("UI_Manager").GetComponent<UIManager>().GiveReward();
    }

    public void ShowRewardAd()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }


}
