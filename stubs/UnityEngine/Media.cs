// Stand-in for Unity's art, sound and immediate-mode GUI types. Art and sound carry no data;
// audio goes nowhere and only volumes are kept; GUI calls are recorded for play/'s `show`.
using System.Collections.Generic;

namespace UnityEngine {
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }
	public class AnimationCurve { }

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class GUIText : Behaviour {
		public string text = "";
		public Color color = Color.white;
		public Material material = new Material();
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public void PlayOneShot(AudioClip clip) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class GUI {
		internal static List<string> calls = new List<string>();
		public static IReadOnlyList<string> Calls => calls;

		/// <summary>
		/// Reports a click on the frame the mouse goes down inside the rectangle, unlike Unity,
		/// whose GUI.Button fires on release.
		/// </summary>
		public static bool Button(Rect r, string text) {
			calls.Add($"GUI Button {r} \"{text}\"");
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && r.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		public static void Label(Rect r, string text) => calls.Add($"GUI Label {r} \"{text}\"");
		public static void DrawTexture(Rect r, Texture t) => calls.Add($"GUI DrawTexture {r} {t?.name}");
	}
}
