/*
 * Shows a stretched texture over the middle of the screen while click is true. Buttonclick toggles
 * the flag, any touch seen in FixedUpdate clears it, and OnGUI draws the texture on each GUI pass
 * while the flag stays set.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
    private GUIStyle newstyle = new GUIStyle();
    public Rect border = new Rect(110, 10, 700, 400);
    public bool doWindow0 = true;
    public Font jazz;
    public bool click;
    public Texture Obtevia;
    public Rect photoposition;
    public Vector2 resolution;
      
    void Start()
    {
        click = false;
        // Screen.currentResolution is the display's mode. It can differ from the window's
        // Screen.width and Screen.height, which OnGUI uses for layout.
        resolution.x = Screen.currentResolution.width;
        resolution.y = Screen.currentResolution.height;
    }
    public void DoWindow0(int windowID)
    { 
        newstyle.fontSize = 50;
            newstyle.alignment = TextAnchor.MiddleCenter;
            newstyle.fontStyle = FontStyle.Bold;
            newstyle.normal.textColor = Color.white;
        newstyle.font = jazz;
    }
    void FixedUpdate()
    {
        if (Input.touchCount > 0)
        {
            click = false;
        }
    }
    void OnGUI()
    {
        

        if (click == true)
        {
            // This is a centred rect covering 80% of each side. On a 1000x500 screen it is (100,
            // 50, 800, 400).
            photoposition = new Rect(Screen.width / 2 - Screen.width*0.4f, Screen.height / 2 - Screen.height*0.4f, Screen.width * 0.8f, Screen.height*0.8f);
            newstyle.fontSize = 50;
            newstyle.alignment = TextAnchor.MiddleCenter;
            newstyle.fontStyle = FontStyle.Bold;
            newstyle.normal.textColor = Color.white;
            newstyle.font = jazz;
            GUI.backgroundColor = Color.red;
            
            GUI.DrawTexture(photoposition, Obtevia, ScaleMode.StretchToFill, true, 10f);
        }
       
    }
    public void Buttonclick()
    {
        if (click == true)
        {
            click = false;
        }
        else
        {
            click = true;
        }

    }
}
