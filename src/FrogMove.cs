using UnityEngine;

public class FrogMove : MonoBehaviour {
	public Vector3 frogposition;
	// Use this for initialization
	void Start () {
		// A game over elsewhere leaves timeScale at 0, which would stop MoveTowards here.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
		// Moves at most 20 units per second, with no overshoot.
		transform.position = Vector3.MoveTowards (transform.position,frogposition , Time.deltaTime * 20);
	}
}
