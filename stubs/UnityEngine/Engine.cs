// Stand-in for the Unity engine (4.x API): the frame loop, scenes and prefabs, time, input,
// randomness, the screen, logging and PlayerPrefs. Host is not Unity's: it is what the host program
// (example/) calls to register scenes and prefabs, set the pointer and keys, run frames and start clean.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> world = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<string> scenes = new List<string>();
		static readonly List<Action> builders = new List<Action>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int level = -1;
		internal static int pending = -1;
		internal static float now;

		public static bool quit { get; private set; }
		public static string scene { get { return level < 0 ? null : scenes[level]; } }
		public static IEnumerable<GameObject> objects { get { return world; } }

		public static void AddScene(string name, Action build) {
			scenes.Add(name);
			builders.Add(build);
		}

		// Takes a built object out of the world: it never wakes and is what Resources.Load returns.
		public static void AddPrefab(GameObject prefab) {
			foreach (GameObject go in prefab.Tree()) world.Remove(go);
			prefabs[prefab.name] = prefab;
		}

		internal static GameObject Prefab(string name) {
			GameObject prefab;
			return prefabs.TryGetValue(name, out prefab) ? prefab : null;
		}

		internal static int SceneIndex(string name) {
			return scenes.IndexOf(name);
		}

		// Everything goes: objects, scenes, prefabs, input, the random seed, quitting and saved prefs.
		public static void Reset() {
			foreach (GameObject go in world.ToArray()) Kill(go);
			doomed.Clear();
			scenes.Clear();
			builders.Clear();
			prefabs.Clear();
			level = pending = -1;
			now = 0f;
			quit = false;
			Input.Reset();
			Random.Seed();
			Physics.contacts.Clear();
			PlayerPrefs.DeleteAll();
		}

		internal static void Quit() {
			quit = true;
		}

		public static void Pointer(float x, float y, bool held) {
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.held = held;
		}

		public static void Key(KeyCode key) {
			Input.key = key;
		}

		// Destroys every object not kept by DontDestroyOnLoad, builds the scene and wakes it.
		public static void Load(int index) {
			foreach (GameObject go in world.ToArray()) {
				if (!Root(go).kept) Kill(go);
			}
			pending = -1;
			level = index;
			Debug.Log("load " + scenes[index]);
			int first = world.Count;
			builders[index]();
			Wake(world.GetRange(first, world.Count - first));
		}

		public static void Frame() {
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started) continue;
				b.started = true;
				Call(b, "Start");
			}
			Physics.Step(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started) Call(b, "Update");
			}
			// OnGUI runs once a frame here, while Unity calls it once per GUI event, often several
			// times a frame.
			foreach (MonoBehaviour b in Behaviours()) {
				Call(b, "OnGUI");
			}
			foreach (GameObject go in doomed.ToArray()) Kill(go);
			doomed.Clear();
			if (pending >= 0) Load(pending);
			Input.EndFrame();
			now += Time.deltaTime;
		}

		static List<MonoBehaviour> Behaviours() {
			return world.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
		}

		internal static void Wake(List<GameObject> objects) {
			foreach (GameObject go in objects) {
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) {
					if (b.awoken) continue;
					b.awoken = true;
					Call(b, "Awake");
				}
			}
		}

		static GameObject Root(GameObject go) {
			Transform t = go.transform;
			while (t.parent != null) t = t.parent;
			return t.gameObject;
		}

		static void Kill(GameObject go) {
			if (go.destroyed) return;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (GameObject part in go.Tree()) {
				part.destroyed = true;
				foreach (Component c in part.components) c.destroyed = true;
				world.Remove(part);
			}
		}

		// Calls a message method, private ones too, as Unity does.
		internal static void Call(Component c, string name, params object[] args) {
			if (!(c is MonoBehaviour) || c.destroyed) return;
			(Type, string) key = (c.GetType(), name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = m;
			}
			// An exception from a script leaves Frame and reaches the host, while Unity logs it
			// and goes on with the next script.
			if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public static class Application {
		public static int loadedLevel { get { return Host.level; } }

		public static void LoadLevel(string name) {
			Host.pending = Host.SceneIndex(name);
		}

		public static void LoadLevel(int index) {
			Host.pending = index;
		}

		public static void Quit() {
			Host.Quit();
		}

		// The renderer is not rebuilt: the picture is a blank PNG of the screen's size.
		public static void CaptureScreenshot(string filename) {
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true)) {
				byte[] row = new byte[1 + Screen.width * 3];
				for (int i = 0; i < Screen.height; ++i) z.Write(row);
			}
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, Screen.width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), Screen.height);
			header[8] = 8;
			header[9] = 2;
			using (FileStream f = File.Create(filename)) {
				f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				Chunk(f, "IHDR", header);
				Chunk(f, "IDAT", pixels.ToArray());
				Chunk(f, "IEND", new byte[0]);
			}
		}

		static void Chunk(Stream s, string type, byte[] data) {
			byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; ++k) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			s.Write(number);
			s.Write(body);
			BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
			s.Write(number);
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			return Host.Prefab(path);
		}
	}

	public static class Time {
		// The host's fixed step.
		public static float deltaTime { get { return 1f / 60f; } }
	}

	/// <summary>
	/// Only Q is defined, unlike Unity's full list of keys.
	/// </summary>
	public enum KeyCode {
		Q
	}

	// Set by the host each frame; the pointer's origin is the screen's bottom-left.
	public static class Input {
		internal static bool held;
		static bool wasHeld;
		internal static KeyCode? key;

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// The button number is ignored, so every button reads as the one pointer, while Unity
		/// tracks each button separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }

		internal static void EndFrame() {
			wasHeld = held;
			key = null;
		}

		internal static void Reset() {
			held = wasHeld = false;
			key = null;
			mousePosition = Vector3.zero;
		}
	}

	// One fixed seed, so runs repeat.
	public static class Random {
		static System.Random rng;

		static Random() {
			Seed();
		}

		internal static void Seed() {
			rng = new System.Random(1);
		}

		/// <summary>
		/// NextDouble stays below 1, so value never returns 1, which Unity's value can.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }

		/// <summary>
		/// This never returns max, while Unity's float Range includes it.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		// max is exclusive.
		public static int Range(int min, int max) {
			return rng.Next(min, max);
		}
	}

	/// <summary>
	/// These are fixed numbers, while Unity reports the real window size.
	/// </summary>
	public static class Screen {
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	// Kept as "key=value" lines in a file in the working folder, so progress lasts between runs.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read() {
			if (!File.Exists(file)) return new Dictionary<string, int>();
			return File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}

		public static int GetInt(string key, int defaultValue) {
			int v;
			return Read().TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		internal static void DeleteAll() {
			File.Delete(file);
		}
	}
}
