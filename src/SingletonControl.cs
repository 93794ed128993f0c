/*
 * Starts the ad manager and counts app launches in the "firstTime" preference, then keeps its
 * object across scene loads and opens the main scene. Each frame it may show a start-screen ad
 * once, and it turns the watch-ad flag into five extra tickets.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;

public class SingletonControl : MonoBehaviour {

	bool adShown;
	public static bool watchAdClicked;
	UILabel lblTicketCount;

	// Use this for initialization
	void Start () {

		UM_AdManager.Init();
		int runCount = PlayerPrefs.GetInt("firstTime");
		// A stored count of zero or less marks a first launch, which gets three tickets and
		// English.
		if(runCount <= 0)
		{
			PlayerPrefs.SetInt("ticket", 3);
			PlayerPrefs.SetString("language", "English");

		}
		runCount +=1;
		PlayerPrefs.SetInt ("firstTime", runCount);
		DontDestroyOnLoad(gameObject.transform);
		Application.LoadLevel("MainScene");

	}

	void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == "MainScene")
		{
			lblTicketCount = GameObject.Find ("lblTicketCount").GetComponent<UILabel>();
		}
		gameObject.transform.position = Camera.main.transform.position;

		if(Application.loadedLevelName == "Game")
		{
			gameObject.GetComponent<AudioSource>().Stop();
		}
	}

	void Update()
	{
		ShowAd();

		if(watchAdClicked == true)
		{
			if(Advertisement.IsReady("rewardedVideoZone"))
			{
				Advertisement.Show("rewardedVideoZone");
				int tic = PlayerPrefs.GetInt("ticket");
				tic += 5;
				PlayerPrefs.SetInt("ticket", tic);
				lblTicketCount.text = tic.ToString();

			}

			watchAdClicked = false;
		}

	}

	public void ShowAd()
	{

		int runCount = PlayerPrefs.GetInt("firstTime");
		// Start raises the count before Update runs, so on the first launch this reads 1 and shows
		// nothing; from the second launch on, 2 or more shows the ad.
		if(runCount >= 2)
		{
			if(adShown == false)
			{
				if(Advertisement.IsReady("startScreen"))
				{
					Advertisement.Show("startScreen");
					adShown = true;
				}
			}
		}


	}
}
