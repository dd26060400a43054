/*
 * Copies the window's pixel size into static fields once, at Awake.
 */
using UnityEngine;

public class Resolution : MonoBehaviour {
    public static float screenheight, screenwidth;
	// Use this for initialization

    void Awake()
    {
        screenheight = Screen.height;
        screenwidth = Screen.width;
    }
}
