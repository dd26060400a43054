using UnityEngine;

public class Spawn : MonoBehaviour {

    public GameObject[] objects;
    public Vector3 position;
    // Use this for initialization
   
    void Start()
    {
        
         // Integer Random.Range excludes the upper bound, so any element can be picked. An empty
         // array throws.
         int random = Random.Range(0, this.objects.Length);
        Instantiate(this.objects[random], position, this.objects[random].transform.rotation);
    }
	
	// Update is called once per frame
	void Update () {
        
	}
}
