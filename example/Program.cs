// The host's part: registers the scenes and prefabs, loads scene 0 and runs it for a second, then
// runs the frames as typed commands ask, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	const int fps = 60;

	public static void Main() {
		Scenes.Register();
		Host.Load(0);
		// The launch: a second of frames before the first command.
		Frames(1f);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			try {
				Run(line);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine("bad command: " + line);
			}
		}
		if (Host.quit) Console.WriteLine("quit");
	}

	static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Frames(float seconds) {
		int n = Math.Max(1, (int)Math.Round(seconds * fps));
		for (int i = 0; i < n && !Host.quit; ++i) Host.Frame();
	}

	public static void Run(string line) {
		string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		Vector3 at = Input.mousePosition;
		switch (w[0]) {
		case "wait":
			Frames(Number(w[1]));
			break;
		case "press":
			Host.Pointer(Number(w[1]), Number(w[2]), true);
			Frames(0f);
			break;
		case "move":
			int n = Math.Max(1, (int)Math.Round(Number(w[3]) * fps));
			for (int i = 1; i <= n && !Host.quit; ++i) {
				float t = (float)i / n;
				Host.Pointer(Mathf.Lerp(at.x, Number(w[1]), t), Mathf.Lerp(at.y, Number(w[2]), t), true);
				Host.Frame();
			}
			break;
		case "release":
			Host.Pointer(at.x, at.y, false);
			Frames(0f);
			break;
		case "tap":
			Run("press " + w[1] + " " + w[2]);
			Run("release");
			break;
		case "click":
			// What the engine's ray would hit gets OnMouseDown.
			GameObject hit = GameObject.Find(w[1]);
			if (hit == null) Console.WriteLine("nothing named " + w[1]);
			else hit.SendMessage("OnMouseDown");
			Frames(0f);
			break;
		case "key":
			Host.Key(Enum.Parse<KeyCode>(w[1]));
			Frames(0f);
			break;
		case "look":
			Look();
			break;
		default:
			Console.WriteLine("unknown command: " + w[0]);
			break;
		}
	}

	// The scene's name, then each object on screen: name, position and its text.
	static void Look() {
		Console.WriteLine("scene " + Host.scene);
		foreach (GameObject go in Host.objects) {
			if (go.renderer == null || !go.renderer.enabled) continue;
			Vector3 p = go.transform.position;
			TextMesh text = go.GetComponent<TextMesh>();
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} ({1:F2}, {2:F2}, {3:F2}){4}",
				go.name, p.x, p.y, p.z, text == null ? "" : " \"" + text.text + "\""));
		}
	}
}
