/*
 * Scene-change handlers for UI buttons. Menu, exit and restart store a 0 or 1 through cam.SaveData
 * and then load a scene at once. startfunc shows the load object while the frog scene loads
 * asynchronously. The two coroutines each load a scene after half a second.
 */
using UnityEngine;
using System.Collections;

public class gamestart : MonoBehaviour {
	public GameObject load;
	public CamMove cam;
	public ADMob ad;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator loadfrogscene()
	{
		Debug.Log ("coroutine");

		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel ("frog");
	}

	 public IEnumerator loadfrontscene()
	{
		Debug.Log ("coroutine");
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel ("startscn");
	}
	public void menuButton(){
		cam.SaveData(0);
		Application.LoadLevel ("startscn");
	}
	public void restart()
	{
		cam.SaveData(1);
		Application.LoadLevel ("frog");
	}
	public void startfunc()
	{
		load.SetActive (true);
		Application.LoadLevelAsync ("frog");
	}
	public void Exitfunc()
	{
		cam.SaveData(0);
		Application.LoadLevel ("startscn");
	}
	public void QuitApp()
	{
		Application.Quit ();
	}
	private void OnGUI()
	{
	}
}
