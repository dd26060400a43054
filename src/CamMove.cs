/*
 * Runs a camera intro and follow behaviour, and stores which camera mode to use in a small JSON
 * file. While `updateM` is false, `LateUpdate` flies the camera from waypoint to waypoint and
 * keeps it aimed at `target`. When the last waypoint is reached it sets `camView`, which hands
 * control to `Update`, where the camera trails the target whenever `mov` reports a jump or a
 * collision. The `cam` value is written by `SaveData` and read back by `LoadData` in both `Awake`
 * and `Start`, and any trigger contact with a "Player"-tagged object loads the "gameover" scene.
 */
using UnityEngine;
using System;

public class CamMove : MonoBehaviour
{
	public GameObject target; //the target object
	
	private Vector3 offset; //private variable for storing offset distance
	public bool moveTowards;
	private bool moveround;
	public bool camView;
	public bool updateM;
	private bool camSet;
	public Movement mov;
	public int cam;
	private bool isTouchInput;
	public float damping = 1;
	public float dampingInit =1.5f;
	public Vector3 camInitPositon = new Vector3 (270.0816f, 5.557762f, 35.20227f);
	public Vector3 camInit1 = new Vector3 (268.62f, 5.55f, 37.98f);
	public Vector3 camInit2 = new Vector3 (269.61f, 5.66f, 37.47f);
	private void Awake()
	{
		// Both platform branches build the same path, so calling this before `isTouchInput` is set
		// does not change which file is read.
		LoadData ();
		
		
		if (Application.platform == RuntimePlatform.Android
			|| Application.platform == RuntimePlatform.IPhonePlayer)
		{
			isTouchInput = true;
		}
		else
		{
			isTouchInput = false;
		}
		
	}
	void Start () {
		
		
		LoadData ();
		// With `cam` 0 this is a single `Lerp` step, so the camera covers only a small fraction of
		// the gap; `LateUpdate` completes the move through the waypoints. Any other value snaps
		// the camera straight to `camInitPositon`.
		if (cam == 0) {
			transform.position = Vector3.Lerp (transform.position, camInitPositon, Time.deltaTime * dampingInit);
			transform.LookAt (target.transform);
		} else {
			transform.position = camInitPositon;
		}
		
	}
	
	public void SaveData (int camera)
	{
		cam = camera;
		
		
		string saveFilePath = "";
		if (isTouchInput)
		{
			saveFilePath = Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar + "camera.json";
		}
		else
		{
			saveFilePath = Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar + "camera.json";
			
		}
		
		Debug.Log(saveFilePath + " Camera");
		// The file is replaced with an object holding one integer property, for example
		// {"Camera":1}, which `LoadData` parses back.
		using (System.IO.StreamWriter sw = new System.IO.StreamWriter(saveFilePath))
		using (Newtonsoft.Json.JsonWriter writer = new Newtonsoft.Json.JsonTextWriter(sw))
		{
			writer.WriteStartObject();
			
			writer.WritePropertyName("Camera");
			writer.WriteValue(cam);
			
			writer.WriteEndObject();
			
			
			
		}
		
	}
	
	public void LoadData()
	{
		
		string saveFilePath = "";
		if (isTouchInput)
		{
			saveFilePath = Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar + "camera.json";
		}
		else
		{
			saveFilePath = Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar + "camera.json";
			
		}
		// If there is no saved file, `cam` keeps its Inspector or earlier value.
		if (!System.IO.File.Exists(saveFilePath))
		{    
			Debug.Log(saveFilePath + "Not Found");
			return;
		}
		
		Debug.Log(saveFilePath);
		string content;
		string prop = string.Empty;
		using (System.IO.StreamReader sr = new System.IO.StreamReader(saveFilePath))
		{
			content = sr.ReadToEnd();
		}
		
		// Read JSON file and set to variables.
		if (content != null)
		{
			using (Newtonsoft.Json.JsonTextReader reader = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(content)))
			{
				while (reader.Read())
				{
					
					// Start and end object tokens have a null `Value` and are skipped. A property
					// name is remembered in `prop` so that the next value token can be assigned to
					// it.
					if (reader.Value != null)
					{
						if (reader.TokenType == Newtonsoft.Json.JsonToken.PropertyName)
						{
							prop = (string)reader.Value;
						}
						else
						{
							switch (prop)
							{
							    
							case "Camera":
								// `JsonTextReader` returns whole numbers boxed as `Int64`, so the
								// value is unboxed to `Int64` first, and only then narrowed to
								// `int`.
								cam = (int)(Int64)reader.Value;
								break;
							default:
								break;
							} // end of switch
						}
						
					}
				}
			}
		}
		
	}

	void Update () {
		
		if (camView) {
			if (mov) {
				if (mov.isjump) {	
					// The jump and collision follows both run in the same frame if both flags are
					// set, and the collision offset is applied last. `Lerp`'s t equals deltaTime ×
					// rate; at 60 fps and rate 1.5 that is about 0.025, so each frame closes
					// roughly 2.5% of the gap.
					Vector3 pos = target.transform.position + new Vector3 (0, 1.7f, 1);
					Vector3 destinationVector = Vector3.Lerp (transform.position, pos, Time.deltaTime * 1.5f);
					transform.position = destinationVector;
				}
			}

			if (mov) {
				if (mov.collided) {
					Vector3 pos = target.transform.position + new Vector3 (0, 1.7f, 3.5f);
					Vector3 destinationVector = Vector3.Lerp (transform.position, pos, Time.deltaTime * damping);
					transform.position = destinationVector;
				}
			}
		
			if (!camSet) {
				camSet = true;
			}	
		}
	}

	void LateUpdate () {
		
		if (!updateM) {
			// Three-stage intro. It moves to `camInit1` at 4 units/s, then to `camInit2` at 1
			// unit/s, then to `camInitPositon`. When `cam` is not 0 it goes straight to the last
			// stage. The exact `==` checks work because `MoveTowards` returns the target itself
			// once it is within one step.
			if (!moveTowards && cam == 0) {
				Vector3 destinationVector = Vector3.MoveTowards (transform.position, camInit1, Time.deltaTime * 4f);
				transform.position = destinationVector;
				transform.LookAt (target.transform);
				// Applied after `LookAt`, the negative X rotation tilts the view 14.49 degrees
				// upward from pointing straight at the target.
				transform.Rotate (new Vector3 (-14.49f, 0f, 0f));	
				if (transform.position == camInit1) {
					moveTowards = true;
				}
				
			} else if (moveTowards && !moveround && cam == 0) {
				transform.LookAt (target.transform);
				Vector3 destinationVector = Vector3.MoveTowards (transform.position, camInit2, Time.deltaTime * 1f);
				transform.position = destinationVector;	
				transform.Rotate (new Vector3 (-14.49f, 0f, 0f));			
				if (transform.position == camInit2) {
					moveround = true;
				}
				
			} else {

				transform.LookAt (target.transform);
				Vector3 destinationVector = Vector3.MoveTowards (transform.position, camInitPositon, Time.deltaTime * 1);
				transform.position = destinationVector;
				transform.Rotate (new Vector3 (-14.49f, 0f, 0f));
				if (transform.position == camInitPositon) {
					// Reaching the final position stops this intro and turns on the following in
					// `Update`.
					camView = true;
					updateM = true;
				}
			}

						
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			Application.LoadLevel ("gameover");
		}
	}
}
