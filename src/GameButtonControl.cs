/*
 * Drives the play-again and main-menu buttons, branching on the GameObject's name. On start, the
 * play-again button fills its labels from the JSON resource named by the saved language key. When
 * clicked, it spends one saved ticket and reloads the current scene, while main-menu loads
 * MainScene. Both start an interstitial ad first.
 */
using UnityEngine;
using SimpleJSON;

public class GameButtonControl : MonoBehaviour {
	public UILabel lblTicket;
	public UILabel lblMainMenu;
	
	private string assetString;
	// Use this for initialization
	void Start () {
		if(gameObject.name == "btnPlayAgain"){
			assetString = PlayerPrefs.GetString("language");
			TextAsset txt = (TextAsset)Resources.Load(assetString, typeof(TextAsset));
			var N = JSON.Parse(txt.text);
			int tic = PlayerPrefs.GetInt("ticket");
			lblTicket.text = ""+N["playagain"]+" ("+N["tickets"]+" : "+tic.ToString()+")";
			lblMainMenu.text = N["mainmenu"];
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		// With zero tickets saved, clicking play again does nothing.
		if(gameObject.name == "btnPlayAgain" && PlayerPrefs.GetInt("ticket") > 0){
			
			int tic = PlayerPrefs.GetInt("ticket");
			tic--;
			PlayerPrefs.SetInt("ticket",tic);
			
			UM_AdManager.StartInterstitialAd();
			Application.LoadLevel(Application.loadedLevel);
		}
		
		if(gameObject.name == "btnMainMenu"){
			
			UM_AdManager.StartInterstitialAd();
			Application.LoadLevel("MainScene");
		}
	}
}
