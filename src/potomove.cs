using UnityEngine;

public class potomove : MonoBehaviour {
    public GameObject frog;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Smoothed follow toward a point 12.5 up and 60 back from the frog. At 60 fps it closes
        // about 1.3% of the gap per frame.
        transform.position = Vector3.Lerp(transform.position,frog.transform.position+new Vector3(0,12.5f,-60), Time.deltaTime * 0.8f);
	}
}
