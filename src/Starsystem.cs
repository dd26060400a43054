using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Starsystem : MonoBehaviour {
	public GameObject[] stars;
	public Movement move;
	public Animation anim;
	public bool gameovr;
	public  RawImage panel;
	// Use this for initialization

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		gameovr = move.isgameover;
		if (gameovr == true) {
			panel.enabled=true;
			popupstars ();
			gameovr = false;
		
		}
	}

	void popupstars()
	{
		panel.enabled=true;
		// 250 or more gives three stars, 150 to 249 gives two, and anything lower gives one.
		if (move.points >= 250) {

			StartCoroutine ("popupstarThree");
		}

			
		else if (move.points >= 150) {

			StartCoroutine ("popupstarTwo");

	

		}
		else if (move.points < 150)
		{
			StartCoroutine ("popupstarOne");
	
		}


	}
	
	IEnumerator popupstarOne()
	{

		yield return new WaitForSecondsRealtime (1f);
		stars [2].SetActive (true);
		
	}



	IEnumerator popupstarTwo()
	{
		// Stars appear from index 2 down to 0, one second apart, in real time, as the game freezes
		// time one second after game over.
		yield return new WaitForSecondsRealtime (1f);
		stars [2].SetActive (true);
		yield return new WaitForSecondsRealtime (1f);
		stars [1].SetActive (true);
		
	}

	IEnumerator popupstarThree()
	{
		yield return new WaitForSecondsRealtime (1f);
		stars [2].SetActive (true);
		 yield return new WaitForSecondsRealtime (1f);
		stars [1].SetActive (true);
		yield return new WaitForSecondsRealtime (1f);
		stars [0].SetActive (true);
	}
}
