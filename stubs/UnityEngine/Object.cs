// Stand-in for the Unity engine (4.x API): objects, components, game objects and transforms, with
// only the members the game's scripts and its host call.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int count;
		internal readonly int id = ++count;
		internal bool destroyed;

		public string name { get; set; }

		static bool IsNull(Object o) {
			return (object)o == null || o.destroyed;
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			return this == o as Object;
		}

		public override int GetHashCode() {
			return id;
		}

		/// <summary>
		/// Only a GameObject can be copied here. Unity can also instantiate a lone component
		/// together with its object, which this cast rejects.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Wake(copy.Tree());
			return copy;
		}

		/// <summary>
		/// Destroying a component throws on this cast, while Unity removes just that component.
		/// </summary>
		public static void Destroy(Object obj) {
			Host.doomed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return gameObject.GetComponentsInChildren<T>();
		}

		/// <summary>
		/// This is a shallow copy. A cloned script's fields that point at parts of the prefab keep
		/// pointing there, whereas Unity's Instantiate points them at the matching parts of the
		/// clone.
		/// </summary>
		internal Component Clone() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		/// <summary>
		/// Any string is accepted here, while Unity throws when code sets a tag that its tag list
		/// lacks.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.world.Add(this);
		}

		void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject go in Tree()) {
				foreach (Component c in go.components) {
					if (c is T) found.Add((T)c);
				}
			}
			return found.ToArray();
		}

		// "A/B" finds B under the object named A.
		public static GameObject Find(string name) {
			string[] path = name.Split(new char[] { '/' }, 2);
			foreach (GameObject go in Host.world) {
				if (go.name != path[0]) continue;
				if (path.Length == 1) return go;
				Transform t = go.transform.FindChild(path[1]);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		/// <summary>
		/// A message that nothing handles passes silently here, while Unity's default logs an error
		/// for it.
		/// </summary>
		public void SendMessage(string methodName) {
			foreach (Component c in components.ToArray()) {
				Host.Call(c, methodName);
			}
		}

		// This object and everything under it, in hierarchy order.
		internal List<GameObject> Tree() {
			List<GameObject> all = new List<GameObject>();
			all.Add(this);
			foreach (Transform child in transform.children) {
				all.AddRange(child.gameObject.Tree());
			}
			return all;
		}

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component cc = c.Clone();
				if (cc is Renderer) ((Renderer)cc).material = ((Renderer)c).material.Copy();
				copy.Attach(cc);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	// Positions and rotations are kept local to the parent; localScale is kept but not applied.
	public class Transform : Component {
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale { get; set; }

		internal Transform() {
			localScale = new Vector3(1f, 1f, 1f);
		}

		// As in Unity, the world position and rotation stay when the parent changes.
		public Transform parent {
			get { return parentT; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}

		public Quaternion rotation {
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform FindChild(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.Find(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Rotate(Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void LookAt(Vector3 worldPosition) {
			rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}
}
