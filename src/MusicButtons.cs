/*
 * Sets or toggles music playback on an AudioSource and swaps the button sprite to match, tracking
 * state in a flag shared by all instances.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButtons : MonoBehaviour { 

	public Sprite play;
	public Sprite pause;
	public Button musicButton;
	/// <summary>
	/// Static, so every instance reads and writes the same flag.
	/// </summary>
	private static bool isplaying;
	public AudioSource audio;


	// Use this for initialization
	void Awake() {
		
    }

    void Start ()
    {
		// Replaces any Inspector-assigned source with this object's AudioSource.
		audio = GetComponent<AudioSource>();
	} 

	// Update is called once per frame
	void Update () {
		

	}

	public static bool IsPlaying
	{
		get
		{
			return isplaying;
		}
		set
		{
			isplaying = value;
		}
	}
	public void audiostop()
	{
		// Decided by the shared flag, not the source's own state.
		if (isplaying)
		{
			musicButton.image.sprite = pause;
			isplaying = false;
			audio.Pause();
		}
		else
		{
			musicButton.image.sprite = play;
			isplaying = true;
			audio.Play();
		}
	}

	public void SetMusic(bool isOn)
	{
		if (!isOn)
		{
			musicButton.image.sprite = pause;
			isplaying = false;
			audio.Pause();
		}
		else
		{
			musicButton.image.sprite = play;
			isplaying = true;
			audio.Play();
		}

	}
}
