/*
 * Runs level progression from the public static targetHit count. Each frame it spawns a hit
 * animation when the count rises and eases the main camera toward the current level's camPos
 * entry. Once the level's reqTargetHits value is met, it plays the goal sound and advances after
 * two seconds. Reaching level 14 adds 20 saved tickets and loads MainScene.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class LevelManager : MonoBehaviour {

	public GameObject ballAnim;
	public UILabel lblLevel;
	
	public GameObject mainCam;
	public GameObject []targets;
	public GameObject []camPos;
	public AudioClip goalSound;
	public int []reqTargetHits;
	
	public static int currentLevel = 0;
	public static int targetHit = 0;
	int prevTargetHit = 0;
	
	public UILabel lblWind;
	public UILabel lblPower;
	
	string assetString;
	// Use this for initialization
	void Start () {
		// Unity statics keep their values across scene loads, so they are reset each time this
		// scene starts.
		currentLevel = 0;
		targetHit = 0;
		prevTargetHit = 0;
		
		assetString = PlayerPrefs.GetString("language");
		TextAsset txt = (TextAsset)Resources.Load(assetString, typeof(TextAsset));
		var N = JSON.Parse(txt.text);
		lblLevel.text = ""+N["level"]+" : "+currentLevel;
		lblWind.text = N["wind"];
		lblPower.text = N["power"];
	}
	
	// Update is called once per frame
	bool newLevelOnce = false;
	void Update () {
		
		if(currentLevel >= 14){
			int tic = PlayerPrefs.GetInt("ticket");
			tic += 20;
			PlayerPrefs.SetInt("ticket",tic);
			Application.LoadLevel("MainScene");
		}
		
		// One animation is spawned per frame in which the count rose, even if it rose by more than
		// one.
		if(targetHit > prevTargetHit){
			GameObject ballAnimClone = Instantiate(ballAnim, Vector3.zero, Quaternion.identity) as GameObject;
			NGUITools.AddChild(ballAnimClone);
			prevTargetHit = targetHit;
			print ("HIT");
		}
		
		// Lerping by Time.deltaTime moves the camera a fraction of the remaining distance each
		// frame, so it slows as it nears camPos.
		mainCam.transform.position = Vector3.Lerp(mainCam.transform.position, camPos[currentLevel].transform.position,Time.deltaTime);
		mainCam.transform.rotation = Quaternion.Lerp(mainCam.transform.rotation, camPos[currentLevel].transform.rotation,Time.deltaTime);
		
		// During the two-second wait targetHit still meets the requirement, so newLevelOnce keeps
		// further coroutines from starting.
		if(targetHit >= reqTargetHits[currentLevel] && !newLevelOnce) {
			Camera.main.GetComponent<AudioSource>().PlayOneShot(goalSound);	
			StartCoroutine(NewLevel(2f));
			newLevelOnce = true;
		}
	}
	
	IEnumerator NewLevel(float timer){
		yield return new WaitForSeconds(timer);
		currentLevel += 1;
		// After the increment, currentLevel indexes the next level's target, camera position and
		// hit requirement.
		targets[currentLevel].SetActive(true);
		targetHit = 0;
		prevTargetHit = 0;
		
		assetString = PlayerPrefs.GetString("language");
		TextAsset txt = (TextAsset)Resources.Load(assetString, typeof(TextAsset));
		var N = JSON.Parse(txt.text);
		lblLevel.text = ""+N["level"]+" : "+currentLevel;
		// Counts are reset before this flag is cleared, so Update does not trigger the next level
		// again straight away.
		newLevelOnce = false;
	}
}
