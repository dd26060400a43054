// Plain stand-in for the Unity engine's components, assets, GUI and UI that the scripts call. No
// physics and no renderer: each keeps the values set on it for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyConstraints
	{
		FreezePosition = 14
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;

		/// <summary>No physics: the force acts for one step on a mass of 1, and the host moves the body.</summary>
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * Engine.Step;
		}
	}

	public class Collider : Component { }

	public class CharacterController : Collider { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class ParticleSystem : Component { }

	public class Animation : Behaviour { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return bools.TryGetValue(name, out bool value) && value;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioClip : Object { }

	public class Texture : Object { }

	public class Font : Object { }

	public class Sprite : Object { }

	public enum TextAnchor
	{
		MiddleCenter = 4
	}

	public enum FontStyle
	{
		Bold = 1
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public FontStyle fontStyle;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static Color backgroundColor;

		/// <summary>No renderer: records where the texture was drawn this frame.</summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Engine.Drawn.Add(position);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public int fontSize;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class RawImage : Behaviour { }

	public class Button : Behaviour
	{
		public Image image;
	}
}
