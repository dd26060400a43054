/*
 * Moves a crocodile that bobs between a low depth and a raised point near the frog while facing
 * it. When the frog's `Movement` reports game over, it closes in on the frog and triggers the
 * "eat" animation.
 */
using UnityEngine;

public class Crocmove : MonoBehaviour
{
  
	public bool isdown =true;
	public bool isup;
	public bool stopTranslate;
	float xvalue;
	public GameObject frog;
	Movement move;
	bool gameover; 
	public Animator anime; 
	public Vector3 finalposition;

	void Start ()
	{
		// The raised position's X is drawn once, from -0.7 to 1.5, and reused on every rise.
		xvalue = Random.Range(-0.7f,1.5f);
		move = frog.GetComponent<Movement>(); 
	}

	void FixedUpdate ()
	{
		gameover = move.isgameover; 
			
		if (isup && !stopTranslate && !gameover) {
			// The pull toward an offset from the frog and the rise toward `targetPosition` happen
			// in the same step. The target's Z is taken after the pull has changed it.
			transform.position = Vector3.Lerp (transform.position, frog.transform.position - new Vector3 (5f, 0.5f, 3), Time.deltaTime * 0.4f);
			transform.LookAt (frog.transform);
			Vector3 targetPosition = new Vector3 (xvalue, -0.43f, transform.position.z);
			Vector3 destinationVector = Vector3.MoveTowards (transform.position, targetPosition, Time.deltaTime * 0.5f);
			transform.position = destinationVector;
			if (transform.position == targetPosition) {
				isdown = true;
				isup = false;

			}
			
		} else if (isdown && !stopTranslate && !gameover) {
			transform.LookAt (frog.transform);
			Vector3 targetPosition = new Vector3 (transform.position.x, -0.8f, transform.position.z);
			Vector3 destinationVector = Vector3.MoveTowards (transform.position, targetPosition, Time.deltaTime * 0.5f);
			transform.position = destinationVector; 
			if (transform.position == targetPosition) {
				isup = true;
				isdown = false;
				
			}
		}

		// `finalposition` holds where the previous game-over step put the crocodile. The check
		// therefore usually passes on the next step, unless something else moved it in between.
		if (transform.position == finalposition) {  
				anime.SetBool("eat",true); 
		}
		// Once the frog reaches X ≤ -4, the crocodile is also drawn toward a point ahead of the
		// frog at (8, -0.5, -3).
		if (frog.transform.position.x <= -4){
			transform.position = Vector3.Lerp (transform.position, frog.transform.position+new Vector3(8,-0.5f,-3), Time.deltaTime * 0.4f);

		}

		if (gameover) {
			
			// This advances up to 0.1 units per physics step, regardless of frame time.
			finalposition = Vector3.MoveTowards (transform.position, frog.transform.position-new Vector3 (0.6f, 0.5f, 0.8f), 0.1f);
			transform.position = finalposition;  
			transform.LookAt (frog.transform);
		}
	}
	void OnCollisionStay(Collision coll){

		if (coll.gameObject.tag == "leaf") {
			// The target is 2 units below the current position and is rebuilt every call, so each
			// step sinks about deltaTime × 0.5 × 2 units while touching a "leaf".
			transform.position = Vector3.Lerp (transform.position, transform.position-new Vector3(0,2,0), Time.deltaTime * 0.5f);
		}
	}

}
