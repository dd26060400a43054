/*
 * Acts as a trigger marker that jumps ahead by `offset` each time the object named "Player" leaves
 * it, and makes every child `MoveLeaf` spawn a new points object.
 */
using UnityEngine;

public class CharacterTracker : MonoBehaviour
{

    public Vector3 offset;
    public MoveLeaf[] leafs;
    public GameObject points;
    float random;
    GameObject obj;
    // Use this for initialization
    void Start()
    {
        // `GetComponentsInChildren` collects only `MoveLeaf` components that are active at
        // `Start`.
        leafs = this.GetComponentsInChildren<MoveLeaf>();
    }
    void OnTriggerExit(Collider col)
    {

        if (col.transform.name == "Player")
        {
            transform.position += offset;
            foreach (MoveLeaf leaf in leafs)
            {
                leaf.createLeaf();
            }

        }


    }
}
