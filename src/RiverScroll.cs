using UnityEngine;

public class RiverScroll : MonoBehaviour {
    public float scrollSpeed,tileSizeZ,speed;			
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Offset grows with scaled time, so scrolling stops when timeScale is 0.
		Vector3 offset=new Vector3 (Time.time*speed,0,0);
		GetComponent <Renderer>().material.mainTextureOffset = offset;
	}
}
