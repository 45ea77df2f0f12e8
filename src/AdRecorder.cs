/*
 * Counts ad clicks signalled by AdMobAndroidManager's leaving-application event, saving this
 * session's count plus the total loaded from PlayerPrefs at start.
 */
using UnityEngine;

public class AdRecorder : MonoBehaviour {
	public int adsClicked;
	public int adsClickedPrev;
	// Use this for initialization
	void Start () {
	
		AdMobAndroidManager.leavingApplicationEvent += OnAdClick;

		if (PlayerPrefs.GetInt("adsClicked") != 0) { adsClickedPrev = PlayerPrefs.GetInt("adsClicked"); } else { adsClickedPrev = 0; }
	}
	
	public void OnAdClick () {
		adsClicked++;
		PlayerPrefs.SetInt ("adsClicked", adsClicked + adsClickedPrev);
	}
}
