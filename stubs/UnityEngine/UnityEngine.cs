// A plain stand-in for the Unity engine, written from the scripts' calls. It renders nothing and has no
// rotation maths; gravity is only stored, and bodies are balls of radius 0.5 that pass through each other.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 ();
		public static Vector3 up => new Vector3 (0, 1, 0);
		public float magnitude => (float) System.Math.Sqrt (Dot (this, this));
		/// <summary>
		/// A zero vector gives NaN components here, unlike Unity, which sets a vector too short to
		/// normalize to zero.
		/// </summary>
		public void Normalize () => this = this / magnitude;
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator - (Vector3 a) => a * -1;
		public static Vector3 operator * (Vector3 a, float k) => new Vector3 (a.x * k, a.y * k, a.z * k);
		public static Vector3 operator / (Vector3 a, float k) => a * (1 / k);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion ();
	}

	public class Object
	{
		//An engine object tests true while it exists and false once destroyed
		public static implicit operator bool (Object o) => o is GameObject g ? !g.destroyed : o is Component c && c.gameObject;

		//Copies the object with a copy of each of its components and adds it to the scene
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject o = (GameObject) original, go = new GameObject (o.name) { tag = o.tag };
			foreach (Component c in o.components.Skip (1))	//the copy has its own Transform
				go.Add ((Component) c.MemberwiseClone ());
			go.transform.position = position;
			go.transform.rotation = rotation;
			Scene.objects.Add (go);
			foreach (Component c in go.components)
				Scene.Send (c, "Awake");
			return go;
		}

		public static void Destroy (Object o)
		{
			((GameObject) o).destroyed = true;
			// The object leaves the scene list at once, unlike Unity, which destroys at the end of
			// the frame; it must be a GameObject here, where Unity also accepts a component.
			Scene.objects.Remove ((GameObject) o);
		}
	}

	public class GameObject : Object
	{
		public string name, tag = "Untagged";
		public bool destroyed;
		public List<Component> components = new List<Component> ();
		public GameObject (string name) { this.name = name; Add (new Transform ()); }
		public Transform transform => GetComponent<Transform> ();
		public Rigidbody rigidbody => GetComponent<Rigidbody> ();
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T AddComponent<T> () where T : Component, new () => (T) Add (new T ());
		internal Component Add (Component c) { c.gameObject = this; components.Add (c); return c; }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		/// <summary>
		/// Always +z, whatever the rotation, unlike Unity, which turns it by the rotation.
		/// </summary>
		public Vector3 forward => new Vector3 (0, 0, 1);
		public Vector3 up => Vector3.up;
		public string tag => gameObject.tag;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, sleeping;
		public bool IsSleeping () => sleeping;
		public void WakeUp () => sleeping = false;
		//Mass 1, for one fixed step of 0.02 s
		public void AddForce (Vector3 force) => velocity += force * 0.02f;
		public void AddForceAtPosition (Vector3 force, Vector3 point)
		{
			AddForce (force);
			angularVelocity += Vector3.Cross (point - transform.position, force) * 0.02f;
		}
	}

	public class Camera : Component
	{
		/// <summary>
		/// The first live object with a Camera, unlike Unity, which looks for the camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => Scene.objects.Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c);
		//A 640 x 480 screen with a 60 degree vertical field of view, looking along +z
		public Ray ScreenPointToRay (Vector3 p)
		{
			Vector3 d = new Vector3 (p.x - 320, p.y - 240, 240 * 1.7320508f);
			d.Normalize ();
			return new Ray { origin = transform.position, direction = d };
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Rigidbody rigidbody;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public static class Physics
	{
		public static Vector3 gravity;
		//The nearest body whose ball the ray enters ahead of its origin
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (Rigidbody r in Scene.bodies) {
				Vector3 l = r.transform.position - ray.origin;
				float along = Vector3.Dot (l, ray.direction);
				float t = along - (float) System.Math.Sqrt (0.25f - Vector3.Dot (l, l) + along * along);
				if (t > 0 && t < nearest) {
					nearest = t;
					hit.point = ray.origin + ray.direction * t;
					hit.rigidbody = r;
				}
			}
			return hit.rigidbody;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static HashSet<string> held = new HashSet<string> (), last = new HashSet<string> ();
		public static bool GetKey (string key) => held.Contains (key);
		public static bool GetKeyDown (string key) => held.Contains (key) && !last.Contains (key);
		public static bool GetKeyUp (string key) => last.Contains (key) && !held.Contains (key);
		public static bool GetMouseButtonDown (int button) => GetKeyDown ("mouse" + button);
	}

	public static class Time
	{
		public static float time;
	}

	//The host's side: the live objects and the frames
	public static class Scene
	{
		public static List<GameObject> objects = new List<GameObject> ();
		static HashSet<Component> started = new HashSet<Component> ();
		public static IEnumerable<Rigidbody> bodies => objects.Select (g => g.rigidbody).Where (r => r);

		public static void Reset ()
		{
			objects.Clear ();
			started.Clear ();
			Time.time = 0;
			Input.held.Clear ();
			Input.last.Clear ();
			Physics.gravity = new Vector3 (0, -9.81f, 0);
		}

		internal static void Send (Component c, string method, params object[] args) => c.GetType ().GetMethod (method)?.Invoke (c, args);

		//One frame at the given time, with the mouse there and these keys and buttons ("mouse0") held
		public static void Frame (float time, Vector3 mouse, params string[] held)
		{
			float dt = time - Time.time;
			Time.time = time;
			Input.last = Input.held;
			Input.held = new HashSet<string> (held);
			Input.mousePosition = mouse;
			foreach (GameObject g in objects.ToList ())
				foreach (Component c in g.components)
					if (g) {
						if (started.Add (c))
							Send (c, "Start");
						Send (c, "Update");
					}
			Rigidbody[] b = bodies.ToArray ();
			foreach (Rigidbody r in b)
				r.transform.position += r.velocity * dt;
			for (int i = 0; i < b.Length; i ++)
				for (int j = i + 1; j < b.Length; j ++)
					if ((b[i].transform.position - b[j].transform.position).magnitude < 1) {
						Touch (b[i], b[j]);
						Touch (b[j], b[i]);
					}
		}

		static void Touch (Rigidbody a, Rigidbody b)
		{
			if (a && b)
				foreach (Component c in a.gameObject.components)
					Send (c, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
		}
	}
}
