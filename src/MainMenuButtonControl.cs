/*
 * Routes a click on a menu button by the button object's name: it raises static flags that
 * MainMenuControl, SingletonControl or TimedRewardsInterface poll in their own updates, or it
 * directly loads the training scene or switches graphics quality.
 */
using UnityEngine;

public class MainMenuButtonControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		if (gameObject.name == "btnStartGame") {
			MainMenuControl.startGame = true;
		}

		if(gameObject.name == "btnWatchAd")
		{
			SingletonControl.watchAdClicked = true;
		}
		if(gameObject.name == "btnClaimTicket")
		{
			com.niobiumstudios.dailyrewards.TimedRewardsInterface.claimClicked = true;
		}

		if(gameObject.name == "btnTraining")
		{
			UM_AdManager.ShowInterstitialAd();
			Application.LoadLevel("Training");
		}
		if(gameObject.name == "btnGraphic")
		{
			// Only two levels are used: level 2 drops to 0, and any other level, 1 included, goes
			// to 2.
			if(QualitySettings.GetQualityLevel() == 2)
			{
				QualitySettings.SetQualityLevel(0);
			}
			else
			{
				QualitySettings.SetQualityLevel(2);
			}
		}
	}
}
