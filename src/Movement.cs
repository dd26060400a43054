/*
 * Controls the player frog and the end of a round. The W, E and Q keys and mouse or touch swipes
 * push the Rigidbody and turn it 90 degrees. OnCollisionEnter clears isjump on landing and scores
 * leaves. A round is lost by falling below y -1.9, checked in Update, or by resting below y 0.036,
 * checked in OnCollisionStay. Both paths start endgame, which saves, may show ads and then freezes
 * time. The high score, ad counter and music setting live in a JSON file that LoadData reads at
 * Start and SaveData writes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;
using System;
using UnityEngine.Advertisements;

public class Movement : MonoBehaviour {



	public string zoneId;
	public int points;
	public bool isjump;
	public Rigidbody rb;
	public bool collided;
	public Vector3 camPos;
	/// <summary>
	/// This is static, so the best score survives a scene reload within a session. LoadData still
	/// replaces it with the stored value at each Start.
	/// </summary>
	public static int highscore = 0;
	public Text Score, scoreText, highscoreText, pointsText;
	float rotationX;
	public CamMove script;
	public bool camV;
	private bool turnRight, turnLeft;
	private bool rotateFirstRight, rotateFirstLeft;
	public int height, halfheight;
	bool hit1;
	public bool isgameover;
	private GUIStyle scorefont;
	public static bool isTouchInput;
	bool nojump = false;
	public bool ads;
	public GameObject      MessageTarget;

	public GameObject play,exit,sharebutton;
	private Vector2 StartPos;
	public GameObject frog;
	public GameObject gameover1;
	public Animator anim;
	AudioSource[] audio1;
	public AudioClip jump,water;
	public int adcount =0;
	public Collider collider;
	public CharacterController charactercontroll;
	public MusicButtons music;
	public ParticleSystem particle;
	public Text bonus;
	int banner;
	int SwipeID = -1;
	public int rateInt;
	public GameObject rateButton;
	public Uri link = new Uri("https://play.google.com/store/apps/details?id=com.obtevia.mondoo");
	public Uri poto = new Uri("http://i.imgur.com/cgLMRhU.jpg");
	public Uri rateApp = new Uri("https://play.google.com/store/apps/details?id=com.obtevia.mondoo");
	/// <summary>
	/// This starts true, and only forward jumps set it false. Nothing here sets it back, so
	/// sideways jumps are refused until the first forward jump.
	/// </summary>
	bool isgrounded = true;
	Transform bugpos;
	float minMovement = 20;
	private bool bannerShow = false;
	public ADMob intersitial;
	private int mMessageIndex;
	private static Dictionary<string, int> os;
	public bool sendUpMessage = true,
		   sendDownMessage = true,
		   sendLeftMessage = true,
		   sendRightMessage = true;

	private void Awake()
	{
		// The flag is static, so every Movement instance shares it.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			isTouchInput = true;
		}
		else
		{
			isTouchInput = false;
		}
	}

	void Start()
	{
		
		startIntialize ();
		// Index 0 plays for jumps, and index 1 plays for water hits and game over. The object
		// therefore needs at least two AudioSource components.
		audio1 = GetComponents<AudioSource> ();
		anim = GetComponent<Animator> ();
	}



	void startIntialize()
	{
		AndroidGoogleAnalytics.Instance.SendEvent ("Mondoo ", "Gamestarted ", "Playing ");
		LoadData ();
		points = 0;
		if (scoreText) {
			scoreText.text = "Score:" + points.ToString ();
		}
		Time.timeScale = 1f;
		scorefont = new GUIStyle ();
		scorefont.fontSize = 50;

		points = 0;
		height = Screen.height;
		halfheight = height / 2;
	}

	// Update is called once per frame
	void Update()
	{
		// Input stops once the game is over or endgame has frozen time.
		if (isgameover == false && Time.timeScale == 1) {
			// camV is copied from CamMove every frame. While it is false, no key or swipe input is
			// read.
			camV = script.camView;
			if (rb.transform.position.y < -1.9f && isgameover == false) {
				isgameover = true;
				nojump = true;
				rb.constraints = RigidbodyConstraints.FreezePosition;
				if (points > highscore) {
					highscore = points;
				}
				// Raised first, so the screen and the save in endgame both get the new best.
				highscoreText.text = "HighScore:" + highscore.ToString ();
				StartCoroutine ("endgame");
			}
			if (camV) {

				// A forward jump pushes 300 up and -408 along z. If the last sideways jump turned
				// the frog, the Rotate undoes that 90-degree turn so the frog faces forward again.
				if ((Input.GetKey (KeyCode.W)) && isjump == false && !isgameover) {
					if (turnRight == false && turnLeft == false) {
						rb.AddForce (new Vector3 (0, 300, -408));
						isjump = true;
						collided = false;
						isgrounded = false;
						anim.SetBool ("jump", true);
					} else if (turnRight == true) {
						rb.AddForce (new Vector3 (0, 300, -408));
						rb.transform.Rotate (new Vector3 (0, -90, 0));
						isjump = true;
						turnRight = false;
						rotateFirstRight = false;
						collided = false;
						anim.SetBool ("jump", true);
					} else if (turnLeft == true) {
						rb.AddForce (new Vector3 (0, 300, -408));
						rb.transform.Rotate (new Vector3 (0, 90, 0));
						isjump = true;
						turnLeft = false;
						rotateFirstLeft = false;
						collided = false;
						anim.SetBool ("jump", true);
					}
				}
				// Sideways jumps need isgrounded false, which only a forward jump sets.
				if ((Input.GetKey (KeyCode.E)) && isjump == false && isgrounded == false && !isgameover) {
					// rotateFirstRight makes only the first of several right jumps in a row rotate
					// the frog +90. A forward jump clears it and rotates back by -90.
					if (rotateFirstRight == false) {
						rb.AddForce (new Vector3 (-410, 300, 0));
						rb.transform.Rotate (new Vector3 (0, 90, 0));
						isjump = true;
						turnRight = true;
						collided = false;
						anim.SetBool ("jump", true);
						rotateFirstRight = true;
					} else {
						rb.AddForce (new Vector3 (-410, 300, 0));
						isjump = true;
						turnRight = true;
						anim.SetBool ("jump", true);
						collided = false;
					}
				}
				if ((Input.GetKey (KeyCode.Q)) && isjump == false && isgrounded == false && !isgameover) {
					if (rotateFirstLeft == false) {
						rb.AddForce (new Vector3 (410, 300, 0));
						rb.transform.Rotate (new Vector3 (0, -90, 0));
						isjump = true;
						turnLeft = true;
						rotateFirstLeft = true;
						anim.SetBool ("jump", true);
						collided = false;
					} else {
						rb.AddForce (new Vector3 (410, 300, 0));
						isjump = true;
						turnLeft = true;
						anim.SetBool ("jump", true);
						collided = false;
					}
				}
				// With Unity's default touch-to-mouse simulation, the first touch also drives
				// these mouse-button calls.
				if (Input.GetMouseButtonDown (0)) {
					mStartPosition = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
					mSwipeStartTime = Time.time;
					Debug.Log ("touched");
				}

				if (Input.GetMouseButtonUp (0)) {
					// calculate the swipe time and direction
					float swipeTime = Time.time - mSwipeStartTime;
					Vector2 endPosition = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
					Vector2 swipe = endPosition - mStartPosition;

					// If press and release fall in the same frame, swipeTime is 0 and velocity
					// becomes infinite. It then passes the speed check, and only the distance
					// check still applies.
					float velocity = swipe.magnitude / swipeTime;

					#region Evaluate swipe
					// check if the swipe seems right
					// it must have minimum length and be fast enough
					if (velocity > mMinVelocity && swipe.magnitude > mMinSwipeDist) {
						// normalize the 2d direction
						swipe.Normalize ();

						float angleOfSwipe;

						// compare the swipe to the 4 directions
						angleOfSwipe = Vector2.Dot (swipe, mXAxis);
						// Acos of the dot product gives the angle to the axis, from 0 to 180
						// degrees. A unit swipe (0.94, 0.34) is about 20 degrees from x, so it
						// counts as right. (-0.94, 0.34) is about 160 degrees, and 180 - 160 = 20,
						// so it counts as left. (0.34, 0.94) fails both x tests and is about 20
						// degrees from y, so it counts as up.
						angleOfSwipe = Mathf.Acos (angleOfSwipe) * Mathf.Rad2Deg;
						if (angleOfSwipe < mAngleRange) {
							Debug.Log ("swipedright");
							OnSwipeRight ();
						} else if (180.0f - angleOfSwipe < mAngleRange) {
							Debug.Log ("swipedleft");
							OnSwipeLeft ();
						} else {
							angleOfSwipe = Vector2.Dot (swipe, mYAxis);
							angleOfSwipe = Mathf.Acos (angleOfSwipe) * Mathf.Rad2Deg;

							if (angleOfSwipe < mAngleRange) {
								Debug.Log ("swipedup");
								OnSwipeTop ();
							} else if (180.0f - angleOfSwipe < mAngleRange) {
								OnSwipeBottom ();
							} else {
								// A diagonal such as (0.71, 0.71) lies 45 degrees from both axes
								// and triggers no jump.
								mMessageIndex = 0;
							}
						}
					}
					#endregion
				}


			}
		}

	}



	private const int    mMessageWidth     = 200;
	private const int    mMessageHeight    = 64;

	private readonly Vector2 mXAxis        = new Vector2 (1,0);
	private readonly Vector2 mYAxis        = new Vector2 (0,1);

	/// <summary>
	/// A swipe counts only within 30 degrees of an axis, so a band from 30 to 60 degrees off each
	/// axis is ignored.
	/// </summary>
	private const float  mAngleRange       =  30;    // degrees
	private const float  mMinSwipeDist     =  10.0f;
	/// <summary>
	/// This is in screen pixels per second. A 100-pixel swipe taking 0.25 s runs at 400 and is
	/// rejected.
	/// </summary>
	private const float  mMinVelocity      =  500.0f;
	private readonly string[] mMessage     = new string[5] {string.Empty, "Swipe Left", "Swipe Right", "Swipe Top","Swipe Bottom"};
	// state data used to detect a swipe
	private Vector2      mStartPosition;
	private float        mSwipeStartTime;

	/// <summary>
	/// Called on each leaf landing, this adds 5 points and stops counting once the round is over.
	/// </summary>
	void updatescore()
	{
		if(isgameover==false)
		{
		points+=5;
		scoreText.text = "Score:" + points.ToString ();
		}
	}
	/// <summary>
	/// Reads the whole file, then walks the JSON tokens, remembering the last property name and
	/// giving the next value to the matching field. Unknown names are skipped. A missing file
	/// returns early, so the music setting is left untouched. A missing music key keeps the default
	/// of 1, which turns music on.
	/// </summary>
	void LoadData()
	{

		string path;
		if (isTouchInput) {
			path = Application.persistentDataPath + Path.DirectorySeparatorChar + "GameData.json";
		} 
		else {
			path =Application.persistentDataPath+Path.DirectorySeparatorChar+"GameData.json";
		}

		if (!File.Exists (path)) {
			Debug.Log (path+"Not Found");
			return;
		}
		Debug.Log (path);
		string s=null;
		using (var streamreader = new StreamReader (path)) {
			s = streamreader.ReadToEnd ();
		}

		string name = string.Empty;

		int music1 = 1;

		if (s != null) {
			using (JsonReader reader = new JsonTextReader (new StringReader (s))) {
				while (reader.Read ()) {
					if (reader.Value != null) {
						if (reader.TokenType == JsonToken.PropertyName) {
							name = (string)reader.Value;
						} else {
							switch (name) {
							case "HighScore":
								// Json.NET boxes integer values as long, which is why there is a
								// double cast. A fractional value here would throw
								// InvalidCastException.
								highscore = (int)((long)reader.Value);
								break;
							case "adcount":
								adcount = (int)(long)reader.Value;
								break;
							case "music":
								music1 = (int)((long)reader.Value);
								break;
							default:
								break;
							}
						}
					}
				}
			}
		}

		if (music1 == 1) {
			music.SetMusic (true);
		}
		else {
			music.SetMusic (false);
		}
	}
	/// <summary>
	/// Overwrites the whole file with one object of three properties. The parameters shadow the
	/// fields, and the stored music value is read from MusicButtons.IsPlaying at write time.
	/// </summary>
	void SaveData(int highscore,int adcount,bool music)
	{
		int music1 = 0;
		string path;


		if (isTouchInput) {
			path = Application.persistentDataPath + Path.DirectorySeparatorChar + "GameData.json";
		} 
		else {
			path =Application.persistentDataPath+Path.DirectorySeparatorChar+"GameData.json";
		}



		Debug.Log (path);
		using (var writer = new StreamWriter (path)) {
			using (JsonWriter jw = new JsonTextWriter (writer)) {

				jw.WriteStartObject ();
				jw.WritePropertyName ("HighScore");
				jw.WriteValue (highscore);
				jw.WritePropertyName ("adcount");
				jw.WriteValue (adcount);
				jw.WritePropertyName ("music");
				if (MusicButtons.IsPlaying) {
					music1 = 1;
				} 
				else {
					music1 = 0;
				}
				Debug.Log (MusicButtons.IsPlaying);
					jw.WriteValue (music1);

				jw.WriteEndObject ();

			}
		}
	}
	/// <summary>
	/// Runs once per round. It hides the banner, shows the buttons, counts the round and saves.
	/// When the counter reaches 3 (for example loaded as 2, then incremented), it shows both ads,
	/// resets the counter to 0 and saves again. It then waits one second of scaled time before
	/// setting timeScale to 0.
	/// </summary>
	IEnumerator endgame()
	{
		intersitial.DestroyBanner ();
			exit.SetActive (true);
			play.SetActive (true);
			adcount = adcount + 1;

			SaveData (highscore, adcount, MusicButtons.IsPlaying);
			audio1 [1].Play ();
			if (adcount >= 3) {

			Debug.Log ("ADs");
			ShowAdPlacement ();
			Debug.Log ("inter AD");
			intersitial.InterstitialShow ();

				adcount = 0;
				SaveData (highscore, adcount, MusicButtons.IsPlaying);
			}
			yield return new WaitForSeconds (1);
			Time.timeScale = 0;

		StopAllCoroutines ();

	}

	private void ShowAdPlacement()
	{
		if (string.IsNullOrEmpty(zoneId))
		{
			zoneId = null;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;

		Advertisement.Show(zoneId, options);
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("Video completed. Offer a reward to the player.");
			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");
			break;
		}
	}
	
	void OnCollisionStay(Collision other)
	{
		// Any contact while the body sits below y 0.036 ends the round. isgameover keeps endgame
		// to a single start.
		if (rb.transform.position.y < 0.03600109  && isgameover == false) {
			isgameover = true;
			nojump = true;
			scoreText.text = "Score:" + points.ToString ();
			// endgame needs time running for its one-second wait.
			Time.timeScale = 1;
			if (points > highscore) {
				highscore = points;
			}
			highscoreText.text = "HighScore:" + highscore.ToString ();
			StartCoroutine ("endgame");
		}

		}

	void gameover()
	{
		Application.LoadLevel (Application.loadedLevel);
	}
	/// <summary>
	/// A bonus pickup adds 10 points and is deactivated so it cannot be collected twice. bugpos
	/// keeps its transform to position the popup.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "bonus") {
			bugpos=other.transform;
			points = points + 10;
			StartCoroutine ("popupbonus");
			other.transform.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Grows the text from size 40 to 80 in 41 steps of at least 0.01 s each. Each step raises its
	/// y offset by 5, from Screen.height/2 + 5 to Screen.height/2 + 205 above the pickup. The text
	/// hides half a second later.
	/// </summary>
	IEnumerator popupbonus()
	{
		bonus.fontSize =40;
		int pos = Screen.height / 2;
		bonus.enabled = true;

		for (int i = 40; i <=80; i++) {
			yield return new WaitForSeconds (0.01f);
			bonus.fontSize = i;

			pos = pos + 5;
			bonus.transform.position = new Vector3 (bugpos.transform.position.x+Screen.width/2, bugpos.transform.position.y+pos, bugpos.transform.position.z);
		}
		yield return new WaitForSeconds(0.5f);
			bonus.enabled = false;
	}
	/// <summary>
	/// Touching a leaf or the object named Land allows jumping again, but only leaves add score.
	/// </summary>
	void OnCollisionEnter(Collision other1)
	{
			if (other1.gameObject.tag=="leaf"||other1.gameObject.name=="Land") {
				isjump = false;
				anim.SetBool ("jump", false);
			}
			if(other1.gameObject.tag=="start"||other1.gameObject.tag=="con")
			{
					Debug.Log("water");
						audio1[1].Play ();
			}
			if (other1.gameObject.tag == "leaf") {
				updatescore ();
				collided = true;
				anim.SetBool ("jump", false);
			}
		}
	/// <summary>
	/// Counts the tap in rateInt, saves, then opens the store page.
	/// </summary>
	public void RateApp()
	{
		rateInt=rateInt+1;
		SaveData (highscore, adcount, MusicButtons.IsPlaying);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.obtevia.mondoo");
	}


	/// <summary>
	/// Gives the same push and turn as the Q key, plus the jump sound.
	/// </summary>
	private void OnSwipeLeft() {

		mMessageIndex = 1;
		if (isjump == false&&isgrounded==false&&!isgameover) {
			if (rotateFirstLeft == false) {
				rb.AddForce (new Vector3 (410, 300, 0));
				rb.transform.Rotate (new Vector3 (0, -90, 0));
				isjump = true;
				collided = false;
				audio1 [0].Play ();
				turnLeft = true;
				anim.SetBool ("jump", true);
				rotateFirstLeft = true;
			} else {
				rb.AddForce (new Vector3 (410, 300, 0));
				isjump = true;
				turnLeft = true;
				collided = false;
				audio1 [0].Play ();
				anim.SetBool ("jump", true);
			}
		}
	}
	/// <summary>
	/// Gives the same push and turn as the E key, plus the jump sound.
	/// </summary>
	private void OnSwipeRight() {
		mMessageIndex = 2;
		if (isjump == false&&isgrounded==false&&!isgameover) {
			if (rotateFirstRight == false) {
				rb.AddForce (new Vector3 (-410, 300, 0));
				rb.transform.Rotate (new Vector3 (0, 90, 0));
				isjump = true;
				turnRight = true;
				collided = false;
				audio1 [0].Play ();
				anim.SetBool ("jump", true);
				rotateFirstRight = true;
			} else {
				rb.AddForce (new Vector3 (-410, 300, 0));
				isjump = true;
				turnRight = true;
				audio1 [0].Play ();
				collided = false;
				anim.SetBool ("jump", true);
			}
		}
	}
	/// <summary>
	/// Does the same forward jump as W, but with -410 on z. It plays the jump sound and is refused
	/// once a lost round sets nojump.
	/// </summary>
	private void OnSwipeTop() {
		mMessageIndex = 3;
		Debug.Log ("up");
			if (isjump == false && isgameover == false && nojump == false) {
				if (turnRight == false && turnLeft == false) {
					isgrounded = false;
					rb.AddForce (new Vector3 (0, 300, -410));
					isjump = true;
					audio1 [0].Play ();
					anim.SetBool ("jump", true);
					collided = false;
				} else if (turnRight == true) {
					isgrounded = false;
					rb.AddForce (new Vector3 (0, 300, -410));
					rb.transform.Rotate (new Vector3 (0, -90, 0));
					isjump = true;
					audio1 [0].Play ();
					turnRight = false;
					anim.SetBool ("jump", true);
					rotateFirstRight = false;
					collided = false;
				} else if (turnLeft == true) {
					rb.AddForce (new Vector3 (0, 300, -410));
					isgrounded = false;
					rb.transform.Rotate (new Vector3 (0, 90, 0));
					isjump = true;
					audio1 [0].Play ();
					turnLeft = false;
					rotateFirstLeft = false;
					anim.SetBool ("jump", true);
					collided = false;
				}
			}
	}
	/// <summary>
	/// Runs exactly the same forward jump as OnSwipeTop, so a downward swipe also jumps forward.
	/// </summary>
	private void OnSwipeBottom() {
		mMessageIndex = 4;
		Debug.Log ("bottom");
			if (isjump == false && isgameover == false && nojump == false) {
				if (turnRight == false && turnLeft == false) {
					isgrounded = false;
					rb.AddForce (new Vector3 (0, 300, -410));
					isjump = true;
					audio1 [0].Play ();
					anim.SetBool ("jump", true);
					collided = false;
				} else if (turnRight == true) {
					isgrounded = false;
					rb.AddForce (new Vector3 (0, 300, -410));
					rb.transform.Rotate (new Vector3 (0, -90, 0));
					isjump = true;
					audio1 [0].Play ();
					turnRight = false;
					anim.SetBool ("jump", true);
					rotateFirstRight = false;
					collided = false;
				} else if (turnLeft == true) {
					rb.AddForce (new Vector3 (0, 300, -410));
					isgrounded = false;
					rb.transform.Rotate (new Vector3 (0, 90, 0));
					isjump = true;
					audio1 [0].Play ();
					turnLeft = false;
					rotateFirstLeft = false;
					anim.SetBool ("jump", true);
					collided = false;
				}
			}
	}
}
