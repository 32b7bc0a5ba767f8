/*
 * Sets up rewarded video ads when the object starts: MoPubAds is initialized and asked for a video
 * under a fixed id, and a Heyzap incentivized-ad listener turns ad state strings into log lines.
 * An "available" state calls onLoaded, and "incentivized_result_complete" calls onComplete, which
 * grants the reward. Nothing in this class calls ShowVideo; it is public for callers elsewhere.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Heyzap;


public class RewardedVideoManager : MonoBehaviour {
    public AudioSource buttonClick;

    // Use this for initialization
    void Start () {
		
		// Initialize monitization and load first video
		Debug.Log("Rewarded video test start called");
		InitalizeVideo();
		LoadVideo();
	}
	
	public void InitalizeVideo()
	{
		MoPubAds.initializeRewardVideo(MoPubAds._HeyZappVideoRewardId);
		HeyzapAds.ShowDebugLogs ();
		// Each state string is checked by its own test, and states not listed here do nothing.
		HZIncentivizedAd.SetDisplayListener (delegate(string adState, string adTag) {
			if (adState.Equals ("show")) {
				Debug.Log("*** Unity ***  Heyzap Showed *** ");
			}
			if (adState.Equals ("hide")) {
				Debug.Log("*** Unity ***  Heyzap Hide *** ");
			}
			if (adState.Equals ("failed")) {
				Debug.Log("*** Unity ***  Heyzap Fail to Show *** ");	
			}
			if (adState.Equals ("available")) {
				Debug.Log("*** Unity ***  Heyzap Ad Available *** ");
				onLoaded();
			}
			if (adState.Equals ("fetch_failed")) {
				Debug.Log("*** Unity ***  Heyzap Ad Fetching Failed *** ");
			}
			if (adState.Equals ("audio_starting")) {
				Debug.Log("*** Unity ***  Heyzap Audio Starting *** ");
			}
			if (adState.Equals ("audio_finished")) {
				Debug.Log("*** Unity ***  Heyzap Audio Finished *** ");
			}
			if (adState.Equals ("incentivized_result_complete")) {
				Debug.Log("*** Unity ***  Heyzap Incentivised Result Complete  *** ");
				onComplete();
			}
			if (adState.Equals ("incentivized_result_incomplete")) {
				Debug.Log("*** Unity ***  Heyzap Incentivised Result In-Complete  *** ");
				
			}
		});
	}
	
	public void LoadVideo()
	{
		Debug.Log("Load Rewarded video called");
		MoPubAds.requestRewardVideo(MoPubAds._HeyZappVideoRewardId);
		
	}

    public void ShowVideo()
    {
        Debug.Log("Show Video called");
        MoPubAds.showRewardVideo(MoPubAds._HeyZappVideoRewardId);
    }
	//Ad not loaded 
    public void Fail()
    {

    }
	//Not ready to show
    public void Failtoshow()
    {

    }

    public void onComplete()
    {
        // GetInt gives 0 for a missing key. With 3 stored, the sound plays, 4 is saved and scene 1
        // loads; from 4 on, a completed video does nothing.
        if(PlayerPrefs.GetInt("CompletedLevels")<4)
        {
            buttonClick.Play();
            PlayerPrefs.SetInt("CompletedLevels", PlayerPrefs.GetInt("CompletedLevels") + 1);
            // Loads by build index, not by scene name.
            SceneManager.LoadScene(1);
        }
    }
	//Rewarded video Loaded 
	void onLoaded() {
		Debug.Log ("Rewarded video loaded");
	}

}
