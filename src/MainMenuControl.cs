/*
 * Fills the main menu labels from a JSON text resource named by the saved "language" preference,
 * and shows the saved ticket count. Each frame it checks the startGame flag that a button click
 * sets. With at least one ticket, it spends one, shows an interstitial and loads the game scene.
 * With none, it toggles the ticket indicator tween.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using SimpleJSON;
using System.Text;


public class MainMenuControl : MonoBehaviour {

	/// <summary>
	/// Static so the button script can set it without a reference; Update clears it after one
	/// handling, so each click is acted on once.
	/// </summary>
	public static bool startGame;


	public static bool videoClicked;

	public TweenColor ticketIndicator;

	public UILabel lblTicketCount;
	public UILabel lblPlay;
	public UILabel lblGame;
	public UILabel lblRequired;
	public UILabel lblTraining;
	public UILabel lblTicket;
	public UILabel lblClaimTicket;
	public UILabel lblWatchVideo;
	public UILabel lblBack;

	private string assetString;

	// Use this for initialization
	void Start () {

		UM_AdManager.LoadInterstitialAd();
		// The saved value must match a resource name such as "English", or txtAsset is null and
		// the label lines below fail.
		assetString = PlayerPrefs.GetString("language");
		TextAsset txtAsset = (TextAsset)Resources.Load(assetString, typeof(TextAsset));
		
		lblPlay.text = JSON.Parse (txtAsset.text)["game"];
		lblBack.text = JSON.Parse (txtAsset.text)["back"];
		lblGame.text = JSON.Parse (txtAsset.text)["game"];
		lblRequired.text = JSON.Parse (txtAsset.text)["tickets"]+ " " + JSON.Parse (txtAsset.text)["required"] + " : 1";
		lblTraining.text = JSON.Parse (txtAsset.text)["training"];
		lblTicket.text = JSON.Parse (txtAsset.text)["tickets"];
		lblClaimTicket.text = JSON.Parse (txtAsset.text)["claimtickets"] + " : 3";
		lblWatchVideo.text = JSON.Parse (txtAsset.text)["watchVideo"] + " " + JSON.Parse (txtAsset.text)["earn"] + " 5 " + JSON.Parse (txtAsset.text)["tickets"];
		lblTicketCount.text = PlayerPrefs.GetInt("ticket").ToString();


	}
	
	// Update is called once per frame
	void Update () {
		
		if(startGame == true)
		{
			if(PlayerPrefs.GetInt("ticket") > 0)
			{
			int tic = PlayerPrefs.GetInt("ticket");
			tic -= 1;
			PlayerPrefs.SetInt("ticket", tic);
			UM_AdManager.ShowInterstitialAd();
				Application.LoadLevel("Game");
			}
			else
			{
				ticketIndicator.Toggle();
				print("no ticket");

			}

			// Cleared on both branches, so a click with no tickets toggles the indicator only once
			// and does not repeat every frame.
			startGame = false;
			
		}

		if(videoClicked == true)
		{

			videoClicked = false;
		}
	}
}
