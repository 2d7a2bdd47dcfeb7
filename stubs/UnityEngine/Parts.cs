// Stand-in for the Unity engine's screen parts (4.x API): renderers, materials, text, particles,
// sound, the immediate-mode GUI and gizmos, with only the members the game's scripts call. Nothing is
// drawn or heard: sounds print a line, and GUILayout lays its controls out plainly.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material : Object {
		public Color color = Color.white;
		public Vector2 mainTextureOffset;

		// Nothing is drawn, so the texture is not kept.
		public void SetTexture(string propertyName, Texture texture) {
		}

		internal Material Copy() {
			return (Material)MemberwiseClone();
		}
	}

	public class Texture : Object {
	}

	public class TextMesh : Component {
		public string text = "";
	}

	// A burst plays for one second.
	public class ParticleSystem : Component {
		float playedAt = float.NegativeInfinity;

		public bool isPlaying { get { return Host.now - playedAt < 1f; } }

		public void Play() {
			playedAt = Host.now;
		}

		public void Stop() {
			playedAt = float.NegativeInfinity;
		}
	}

	public class AudioSource : Component {
		bool playing;

		public void Play() {
			playing = true;
			Debug.Log("sound " + gameObject.name);
		}

		public void Stop() {
			if (!playing) return;
			playing = false;
			Debug.Log("sound " + gameObject.name + " stop");
		}
	}

	public static class GUI {
		public static Color color;
	}

	public class GUIStyle {
		public float fixedWidth;
		public float fixedHeight;
	}

	// Controls are laid out from the area's top-left, each taking its style's fixed size; a button
	// returns true on the frame the pointer is released inside it.
	public static class GUILayout {
		class Group {
			public float x;
			public float y;
			public float height;
			public bool horizontal;
		}

		static readonly Stack<Group> groups = new Stack<Group>();

		public static void BeginArea(Rect screenRect) {
			groups.Push(new Group { x = screenRect.x, y = screenRect.y });
		}

		public static void EndArea() {
			groups.Pop();
		}

		public static void BeginHorizontal(GUIStyle style) {
			Group outer = groups.Peek();
			groups.Push(new Group { x = outer.x, y = outer.y, horizontal = true });
		}

		public static void EndHorizontal() {
			Group row = groups.Pop();
			groups.Peek().y += row.height;
		}

		public static bool Button(string text, GUIStyle style) {
			Group g = groups.Peek();
			Rect r = new Rect(g.x, g.y, style.fixedWidth, style.fixedHeight);
			if (g.horizontal) {
				g.x += r.width;
				g.height = Math.Max(g.height, r.height);
			} else {
				g.y += r.height;
			}
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && r.Contains(m.x, Screen.height - m.y);
		}

		public static void FlexibleSpace() {
		}
	}

	public static class Gizmos {
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to) {
		}
	}

	public sealed class ExecuteInEditModeAttribute : Attribute {
	}
}
