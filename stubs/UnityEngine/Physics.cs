// Stand-in for the Unity engine's physics (4.x API): plain rigid bodies, axis-aligned box colliders
// and the contact messages, with only the members the game's scripts and its host call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode {
		Force,
		Impulse
	}

	// Mass 1, gravity on.
	public class Rigidbody : Component {
		internal Vector3 force;
		internal Vector3 torque;

		public float drag;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;

		public void AddForce(Vector3 f) {
			AddForce(f, ForceMode.Force);
		}

		public void AddForce(Vector3 f, ForceMode mode) {
			if (mode == ForceMode.Impulse) velocity += f;
			else force += f;
		}

		public void AddTorque(Vector3 t, ForceMode mode) {
			if (mode == ForceMode.Impulse) angularVelocity += t;
			else torque += t;
		}
	}

	// A box around its object's position; the object's rotation is ignored.
	public class Collider : Component {
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
		public bool isTrigger;

		internal Vector3 min { get { return transform.position + center - size / 2f; } }
		internal Vector3 max { get { return transform.position + center + size / 2f; } }

		// The Rigidbody on this object or the nearest one above it.
		internal Rigidbody body {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	public class Collision {
		public GameObject gameObject { get; internal set; }
	}

	static class Physics {
		const float gravity = 9.81f;
		const float touching = 0.01f;

		internal class Contact {
			public Object a;
			public Object b;
			public bool trigger;
		}

		internal static Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();

		internal static void Step(float dt) {
			List<Collider> colliders = Host.world.SelectMany(go => go.components).OfType<Collider>().ToList();
			Rigidbody[] bodies = colliders.Select(c => c.body).ToArray();
			foreach (Rigidbody r in bodies.Distinct()) {
				if (r == null) continue;
				if (!r.isKinematic) Move(r, dt);
				r.force = r.torque = Vector3.zero;
			}
			// A solid static collider holds a body up when the body sinks into its top.
			for (int i = 0; i < colliders.Count; ++i) {
				Rigidbody r = bodies[i];
				if (r == null || r.isKinematic || colliders[i].isTrigger) continue;
				for (int j = 0; j < colliders.Count; ++j) {
					Collider mine = colliders[i], floor = colliders[j];
					if (bodies[j] != null || floor.isTrigger) continue;
					float sunk = floor.max.y - mine.min.y;
					if (sunk > 0f && sunk < mine.size.y / 2f && r.velocity.y <= 0f && Touch(mine.min, mine.max, floor.min, floor.max, -0.001f)) {
						r.transform.position += new Vector3(0f, sunk, 0f);
						r.velocity.y = 0f;
					}
				}
			}

			// The boxes once each, after every body has moved.
			Vector3[] lo = colliders.Select(c => c.min).ToArray();
			Vector3[] hi = colliders.Select(c => c.max).ToArray();
			Dictionary<(int, int), Contact> now = new Dictionary<(int, int), Contact>();
			for (int i = 0; i < colliders.Count; ++i) {
				for (int j = i + 1; j < colliders.Count; ++j) {
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if ((ra == null && rb == null) || ra == rb || !Touch(lo[i], hi[i], lo[j], hi[j], touching)) continue;
					Contact c = new Contact();
					c.trigger = a.isTrigger || b.isTrigger;
					// A trigger contact is between colliders; any other is between a body's object and
					// the other body's object, or the static collider's.
					c.a = c.trigger ? a : (Object)(ra == null ? a.gameObject : ra.gameObject);
					c.b = c.trigger ? b : (Object)(rb == null ? b.gameObject : rb.gameObject);
					(int, int) key = c.a.id < c.b.id ? (c.a.id, c.b.id) : (c.b.id, c.a.id);
					now[key] = c;
				}
			}
			foreach (KeyValuePair<(int, int), Contact> c in now) {
				if (!contacts.ContainsKey(c.Key)) Send(c.Value, c.Value.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
			}
			foreach (KeyValuePair<(int, int), Contact> c in contacts) {
				if (!now.ContainsKey(c.Key) && c.Value.a != null && c.Value.b != null && !c.Value.trigger) {
					Send(c.Value, "OnCollisionExit");
				}
			}
			contacts = now;
		}

		// Gravity and forces into velocity, drag, velocity into position, angular velocity into
		// rotation.
		static void Move(Rigidbody r, float dt) {
			Vector3 a = r.force - new Vector3(0f, gravity, 0f);
			r.velocity = (r.velocity + a * dt) * Mathf.Max(0f, 1f - r.drag * dt);
			r.angularVelocity += r.torque * dt;
			Transform t = r.transform;
			t.position += r.velocity * dt;
			float spin = r.angularVelocity.magnitude;
			if (spin > 0f) t.rotation = Quaternion.AngleAxis(spin * dt * Mathf.Rad2Deg, r.angularVelocity) * t.rotation;
		}

		// Boxes closer than margin on every axis (a negative margin asks for an overlap).
		static bool Touch(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, float margin) {
			return amin.x <= bmax.x + margin && bmin.x <= amax.x + margin
				&& amin.y <= bmax.y + margin && bmin.y <= amax.y + margin
				&& amin.z <= bmax.z + margin && bmin.z <= amax.z + margin;
		}

		static void Send(Contact c, string message) {
			if (c.trigger) {
				Tell(((Collider)c.a).gameObject, message, c.b);
				Tell(((Collider)c.b).gameObject, message, c.a);
			} else {
				Tell((GameObject)c.a, message, new Collision { gameObject = (GameObject)c.b });
				Tell((GameObject)c.b, message, new Collision { gameObject = (GameObject)c.a });
			}
		}

		static void Tell(GameObject go, string message, object arg) {
			foreach (Component c in go.components.ToArray()) Host.Call(c, message, arg);
		}
	}
}
