/*
 * Runs a swipe-to-kick ball loop: holding the mouse charges kick power, and releasing after a long
 * enough drag launches the current ball, which a new one replaces after a countdown. Update drives
 * this each frame, sharing the drag endpoints, the charge and the wind value with the kick, with
 * the respawn in createAnotherBall and with the angle helpers. A wind value rolled at a kick is
 * copied into hWindValue on the next frame, so it acts only on balls created afterwards. The ball
 * label text comes from a JSON resource named by the saved language preference.
 */
using System;
using UnityEngine;
using SimpleJSON;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour 
{

	public TweenPosition menu;
	private string assetString;

	public static int ballCount;
	public UILabel lblBall;

	public GameObject wind;

	public UISlider powerSlider;
	public GameObject windDirection;
	public UITexture windPower;
	public AudioClip[] kickSounds;

	/// <summary>
	/// Kick impulse, which charges from 20 toward 40 while the button is held and goes back to 20
	/// on release.
	/// </summary>
	float hSliderValue = 20;
	Vector3 mouseStart = Vector3.zero;
	Vector3 mouseEnd = Vector3.zero;
	float accFactor = 7;

	public GameObject ballInitial;
	public GameObject ball;
	private float hWindValue;
	public float crateBallTimer;
	private float crateBallTimerCD;
	private float tempwindvalue;
	bool waitTOCreate = false;
	bool gameOver = false;

	public GameObject lineInitial;
	public GameObject lineTmp;
	public GUIStyle style;

	float angleGUI;
	string directionGUI;
	float lengthGUI;

	void Start()
	{
		ballCount = 5;
		crateBallTimerCD = crateBallTimer;

		// Objects on layer 8 pass through one another.
		Physics.IgnoreLayerCollision(8, 8);

		createAnotherBall();

		powerSlider.value = 0;

		assetString = PlayerPrefs.GetString("language");

		TextAsset LanguageFile = Resources.Load(assetString, typeof(TextAsset)) as TextAsset;
		var N = JSON.Parse(LanguageFile.text);

		lblBall.text = N["ball"].Value+" : " + ballCount.ToString();
	}

	void Update () 
	{
		hWindValue = tempwindvalue;

		Vector3 Mouse_Pos = Input.mousePosition;
		Mouse_Pos.z = 5;

		if (Input.GetMouseButton(0))
		{
			if(hSliderValue < 40)
			{
				accFactor += Time.deltaTime;
				hSliderValue += Time.deltaTime * accFactor;
				// Maps the 20..40 charge onto the slider's 0..1 range, so a charge of 30 gives
				// 0.5.
				powerSlider.value = (hSliderValue - 20) / 20;
			}
			else
			{
				hSliderValue = 40;
			}
		}

		if(Input.GetMouseButtonDown(0))
		{
			mouseStart = Input.mousePosition;

			// The line marker spawns 5 units in front of the camera and follows the cursor while
			// the button stays down.
			lineTmp = Instantiate(lineInitial, Mouse_Pos, Quaternion.identity) as GameObject;
		}

		if(waitTOCreate)
		{
			crateBallTimer -= Time.deltaTime;

			if(crateBallTimer <= 0)
			{
				createAnotherBall();
				crateBallTimer = crateBallTimerCD;
				waitTOCreate = false;
			}
		}

		if( Input.GetMouseButtonUp(0) )
		{
			mouseEnd = Input.mousePosition;

			// A drag of 20 pixels or less, or a release during the respawn countdown, does not
			// kick, but it still resets the charge.
			if( Vector3.Distance(mouseStart, mouseEnd) > 20 && !waitTOCreate)
			{
				if(!gameOver)
				{
					Camera.main.GetComponent<AudioSource>().PlayOneShot( kickSounds[ UnityEngine.Random.Range(0, kickSounds.Length) ] );

					// Pitch comes from drag length and yaw from drag angle: a straight-up
					// 200-pixel drag has angle 90, which gives yaw 0 and pitch -20 degrees.
					ball.transform.rotation = Quaternion.Euler(new Vector3(- GetLength(), - (GetAngle() - 90.0f), 0));

					ball.GetComponent<Rigidbody>().AddRelativeForce( Vector3.forward * hSliderValue , ForceMode.Impulse);

					ball.GetComponent<ConstantForce>().enabled = true;

					Destroy(ball, 3);

					// Only the Game scene spends balls.
					if(Application.loadedLevelName == "Game")
					{
						ballCount -= 1;
					}

					assetString = PlayerPrefs.GetString("language");

					TextAsset LanguageFile = Resources.Load(assetString, typeof(TextAsset)) as TextAsset;
					var N = JSON.Parse(LanguageFile.text);

					lblBall.text = N["ball"].Value+" : " + ballCount.ToString();

					if(LevelManager.currentLevel >= 10)
					{
						// The integer Range excludes its maximum, so the wind is a whole number
						// from -20 to 19; for example, -10 points the arrow at 0 degrees and fills
						// half the bar.
						tempwindvalue = UnityEngine.Random.Range(-20, 20);
						wind.SetActive(true);

						if(tempwindvalue > 0)
						{
							windDirection.transform.localEulerAngles = new Vector3(0, 0, 180);
						}
						else if(tempwindvalue < 0)
						{
							windDirection.transform.localEulerAngles = new Vector3(0, 0, 0);
						}
						else
						{
							wind.SetActive(false);
						}

						windPower.fillAmount = Mathf.Abs(tempwindvalue) / 20;
					}
					else
					{
						if(Application.loadedLevelName == "Training")
						{
							tempwindvalue = UnityEngine.Random.Range(-20, 20);
							wind.SetActive(true);

							if(tempwindvalue > 0)
							{
								windDirection.transform.localEulerAngles = new Vector3(0, 0, 180);
							}
							else if(tempwindvalue < 0)
							{
								windDirection.transform.localEulerAngles = new Vector3(0, 0, 0);
							}
							else
							{
								wind.SetActive(false);
							}

							windPower.fillAmount = Mathf.Abs(tempwindvalue) / 20;
						}
					}
				}

				Destroy(lineTmp);

				waitTOCreate = true;
			}

			accFactor = 7;
			hSliderValue = 20;
		}

		if(Input.GetMouseButton(0) && lineTmp != null )
		{
			lineTmp.transform.position = Camera.main.ScreenToWorldPoint(Mouse_Pos);
		}
	}

	private void createAnotherBall()
	{
		// With no balls left, the menu shows and kicks stop, but a ball is still spawned.
		if(ballCount <= 0)
		{
			menu.PlayForward();
			gameOver = true;
		}

		ball = Instantiate(ballInitial, ballInitial.transform.position, Quaternion.identity) as GameObject;
		ball.SetActive(true);
		ball.GetComponent<ConstantForce>().force = new Vector3(hWindValue, 0, 0);
		ball.transform.parent = Camera.main.transform;
	}

	private float GetAngle()
	{
		Vector2 result = mouseEnd - mouseStart;
		// Degrees from -180 to 180, with 0 pointing right and 90 pointing up in screen space.
		float angle = Mathf.Atan2(result.y, result.x) * Mathf.Rad2Deg;

		return angle;
	}

	private float GetLength()
	{
		return (mouseEnd - mouseStart).magnitude / 10;
	}

	private string GetDirection()
	{

		bool bUp = false;
		bool bDown = false;
		bool bRight = false;
		bool bLeft = false;

		float angle = GetAngle();

		// The ranges overlap, so one angle can yield two words: 60 gives "UP RIGHT " and 0 gives
		// "DOWN RIGHT ".
		if(angle >= 45 && angle <= 135)
		{
			bUp = true;  //UP
		}

		if( (angle >= 0  && angle <= 80) || (angle >= -80  && angle <= 0) )
		{
			bRight = true;  //RIGHT;
		}

		if( (angle >= 100  && angle <= 180) || (angle >= -180  && angle <= -100) )
		{
			bLeft = true;  //LEFT
		}			

		if(angle >= -180 && angle <= 0)
		{
			bDown = true; //DOWN
		}
			
		string direction = string.Empty;

		if(bUp)
		{
			direction += "UP ";
		}

		if(bDown)
		{
			direction += "DOWN ";
		}

		if(bRight)
		{
			direction += "RIGHT ";
		}

		if(bLeft)
		{
			direction += "LEFT ";
		}

		return direction;
	}

	private void updateGUI()
	{
		// Stores the current drag's angle, direction and length in the GUI fields.
		angleGUI = GetAngle();
		directionGUI = GetDirection();
		lengthGUI = GetLength();
	}
}
