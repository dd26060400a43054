using UnityEngine;

/// <summary>
/// Bobs a leaf up and down, and spawns a points object 0.3 units above it. That object is active
/// one time in four.
/// </summary>
public class MoveLeaf : MonoBehaviour
{
    public Vector3 positionDown = new Vector3(0, 0.133f, 0f);
    public Vector3 positionUp = new Vector3(0, 0.175f, 0f);
    public bool isdown = true;
    public bool isup;
    public GameObject points;
    float random;
    GameObject obj;

    void Awake()
    {
        // The integer overload returns 0 to 3, so the `>= 3` test in `Start` is true only for 3, a
        // 25% chance.
        random = UnityEngine.Random.Range(0, 4);

    }

    void Start()
    {
        obj = (GameObject)Instantiate(points, new Vector3(transform.position.x, transform.position.y + 0.3f, transform.position.z), Quaternion.identity);
        if (random >= 3)
        {
            obj.SetActive(true);
        }
        else
        {
            obj.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        if (isup) {
            // The targets are absolute heights (0.0079 and -0.045), not `positionUp` or
            // `positionDown`. The leaf rises at 0.03 units/s and sinks more slowly at 0.009
            // units/s.
            Vector3 targetPosition = new Vector3(transform.position.x, 0.0079f, transform.position.z);
            Vector3 destinationVector = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * 0.03f);
            transform.position = destinationVector;
			if (transform.position == targetPosition) {
				isdown = true;
				isup = false;
			}
		} 
		else if (isdown){
			Vector3 targetPosition = new Vector3 (transform.position.x, -0.045f, transform.position.z);
			Vector3 destinationVector = Vector3.MoveTowards (transform.position, targetPosition, Time.deltaTime * 0.009f);
			transform.position = destinationVector;
			if (transform.position == targetPosition) {
				isup = true;
				isdown = false;
			}
		}
	}


	public void createLeaf(){
		 // A fresh local draw shadows the field, so each call has its own 25% chance.
		 int random = UnityEngine.Random.Range(0, 4);
		// `obj` only references the newest instance. Objects spawned earlier stay in the scene.
		obj = (GameObject)Instantiate(points, new Vector3(transform.position.x, transform.position.y + 0.3f, transform.position.z), Quaternion.identity);
		if (random >= 3)
		{
			obj.SetActive(true);
		}
		else
		{
			obj.SetActive(false);
			
		}
	}
}
