// Stand-in for the Unity engine, written from what the game's scripts and example/ call. Nothing is
// drawn or played: a sound, a particle system, a level load, an opened URL and Debug.Log print a line.
// PlayerLoop runs the player's frames for example/: Awake and Start, mouse events from a raycast,
// Update, coroutines, then the frame's destroys and level load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool destroyed;

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj != null)
				PlayerLoop.doomed.Add (obj);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var copy = ((GameObject)original).Copy ();
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public bool activeSelf = true;

		public readonly Transform transform;

		internal bool kept;

		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			PlayerLoop.scene.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer> (); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource> (); }
		}

		public ParticleSystem particleSystem {
			get { return GetComponent<ParticleSystem> (); }
		}

		/// <summary>
		/// Sees active objects in the scene only.
		/// </summary>
		public static GameObject Find (string name)
		{
			return PlayerLoop.scene.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes (typeof (RequireComponent), true)) {
				if (!components.Any (required.type.IsInstanceOfType))
					AddComponent (required.type);
			}
			var component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		internal GameObject Copy ()
		{
			var copy = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			copy.transform.position = transform.position;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (var component in components)
				copy.components.Add (component.CopyTo (copy));
			foreach (var child in transform.children)
				child.gameObject.Copy ().transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component CopyTo (GameObject owner)
		{
			var copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	/// <summary>
	/// Positions are world positions: moving a parent moves its children, and setting the parent keeps
	/// the world position. Scale and rotation are not passed to children.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Quaternion rotation;

		internal readonly List<Transform> children = new List<Transform> ();

		Vector3 world;

		Transform parentTransform;

		public Vector3 position {
			get { return world; }
			set {
				foreach (var child in children)
					child.position += value - world;
				world = value;
			}
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Runs the method of that name, private ones too, as a coroutine.
		/// </summary>
		public void StartCoroutine (string methodName)
		{
			PlayerLoop.Call (this, methodName);
		}
	}

	public class Renderer : Component
	{
		public int sortingOrder;
	}

	public class AudioSource : Component
	{
		public void Play ()
		{
			Console.WriteLine ("sound: " + gameObject.name);
		}
	}

	public class ParticleSystem : Component
	{
		public void Play ()
		{
			Console.WriteLine ("particles: " + gameObject.name);
		}
	}

	public class BoxCollider : Behaviour
	{
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// Orthographic, half-height 5 world units, on a 600 x 1000 pixel screen: 100 pixels a unit, and
	/// pixel (300, 500) is the camera's x, y.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main {
			get { return PlayerLoop.Active<Camera> ().FirstOrDefault (); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return transform.position + new Vector3 ((position.x - 300) / 100, (position.y - 500) / 100, position.z);
		}

		/// <summary>
		/// The ray starts at the camera's z and looks along +z.
		/// </summary>
		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray { origin = ScreenToWorldPoint (new Vector3 (position.x, position.y, 0)) };
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest enabled BoxCollider of an active object whose box holds the ray's x, y.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit ();
			foreach (var box in PlayerLoop.Active<BoxCollider> ()) {
				var centre = box.transform.position;
				var depth = centre.z - box.size.z / 2 - ray.origin.z;
				if (box.enabled && depth < distance && Math.Abs (ray.origin.x - centre.x) <= box.size.x / 2 && Math.Abs (ray.origin.y - centre.y) <= box.size.y / 2) {
					distance = depth;
					hitInfo.transform = box.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && PlayerLoop.down;
		}

		public static bool GetKey (KeyCode key)
		{
			return PlayerLoop.key == key;
		}
	}

	public static class Screen
	{
		public static bool showCursor = true;
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>
		/// Takes effect at the end of the frame, after that frame's destroys.
		/// </summary>
		public static void LoadLevel (int index)
		{
			PlayerLoop.levelToLoad = index;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("open URL: " + url);
		}
	}

	public static class Time
	{
		public static readonly float deltaTime = 1f / 30;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent (Type type)
		{
			this.type = type;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 v, float d)
		{
			return new Vector3 (v.x * d, v.y * d, v.z * d);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	/// <summary>
	/// Keeps the Euler angles, in degrees.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static readonly Quaternion identity = new Quaternion ();

		public static Quaternion Euler (float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}
	}

	/// <summary>
	/// The engine player's frame loop, which example/ drives: it sets Input.mousePosition, held and key,
	/// then runs Frame, 30 a second.
	/// </summary>
	public static class PlayerLoop
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resume;
		}

		public static readonly List<GameObject> scene = new List<GameObject> ();

		/// <summary>
		/// Builds the objects of the level it is given after a load, and says whether it built any.
		/// </summary>
		public static Func<int, bool> Builder;

		/// <summary>
		/// Whether the mouse button is held down, and which key is held.
		/// </summary>
		public static bool held;

		public static KeyCode key;

		internal static bool down;

		internal static int levelToLoad = -1;

		internal static readonly List<Object> doomed = new List<Object> ();

		static readonly List<Routine> routines = new List<Routine> ();

		static bool wasHeld;

		static GameObject grabbed;

		static double time;

		/// <summary>
		/// Empties the scene and the player's state, as for a new run.
		/// </summary>
		public static void Clear ()
		{
			scene.Clear ();
			doomed.Clear ();
			routines.Clear ();
			levelToLoad = -1;
			held = wasHeld = false;
			key = KeyCode.None;
			grabbed = null;
			Screen.showCursor = true;
		}

		/// <summary>
		/// Takes an object out of the scene to serve as a prefab: it is not found, updated, hit or
		/// destroyed by a load, and Instantiate puts copies of it into the scene.
		/// </summary>
		public static GameObject Prefab (GameObject original)
		{
			Remove (original);
			return original;
		}

		/// <summary>
		/// The components of that type on the active objects in the scene.
		/// </summary>
		public static List<T> Active<T> () where T : Component
		{
			return scene.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<T> ()).ToList ();
		}

		public static void Frame ()
		{
			time += Time.deltaTime;
			var live = Active<MonoBehaviour> ();
			var fresh = live.Where (b => !b.started && b.enabled).ToList ();
			foreach (var b in fresh)
				Call (b, "Awake");
			foreach (var b in fresh) {
				b.started = true;
				Call (b, "Start");
			}

			down = held && !wasHeld;
			RaycastHit hit;
			if (down) {
				var camera = Camera.main;
				grabbed = camera != null && Physics.Raycast (camera.ScreenPointToRay (Input.mousePosition), out hit, float.PositiveInfinity) ? hit.transform.gameObject : null;
				Send (grabbed, "OnMouseDown");
			} else if (grabbed != null) {
				Send (grabbed, held ? "OnMouseDrag" : "OnMouseUp");
				if (!held)
					grabbed = null;
			}
			wasHeld = held;

			foreach (var b in live) {
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					Call (b, "Update");
			}

			foreach (var routine in routines.ToList ()) {
				if (routine.owner.destroyed || routine.owner.gameObject.destroyed)
					routines.Remove (routine);
				else if (time >= routine.resume - 1e-6)
					Step (routine);
			}

			foreach (var target in doomed.ToList ()) {
				var component = target as Component;
				if (component != null) {
					component.destroyed = true;
					component.gameObject.components.Remove (component);
				} else {
					((GameObject)target).transform.parent = null;
					Remove ((GameObject)target);
				}
			}
			doomed.Clear ();

			if (levelToLoad >= 0) {
				var level = levelToLoad;
				levelToLoad = -1;
				foreach (var root in scene.Where (o => o.transform.parent == null && !o.kept).ToList ())
					Remove (root);
				Application.loadedLevel = level;
				Console.WriteLine ("level " + level + " loaded" + (Builder (level) ? "" : " (empty: nothing is built for it)"));
			}
		}

		/// <summary>
		/// Calls the behaviour's method of that name, private ones too, if it takes that many
		/// arguments, and runs it as a coroutine if it returns one. An exception is printed, as the
		/// engine logs it, and the frame goes on.
		/// </summary>
		public static bool Call (MonoBehaviour behaviour, string name, params object[] args)
		{
			var method = behaviour.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || method.GetParameters ().Length != args.Length)
				return false;
			try {
				var body = method.Invoke (behaviour, args) as IEnumerator;
				if (body != null)
					Step (new Routine { owner = behaviour, body = body });
			} catch (TargetInvocationException e) {
				Console.WriteLine ("error: " + e.InnerException.Message);
			}
			return true;
		}

		static void Send (GameObject target, string name)
		{
			if (target != null && !target.destroyed) {
				foreach (var b in target.GetComponents<MonoBehaviour> ())
					Call (b, name);
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield: WaitForSeconds waits that many seconds of frame time,
		/// anything else one frame.
		/// </summary>
		static void Step (Routine routine)
		{
			routines.Remove (routine);
			try {
				if (!routine.body.MoveNext ())
					return;
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
				return;
			}
			var wait = routine.body.Current as WaitForSeconds;
			routine.resume = time + (wait != null ? wait.seconds : 0.001);
			routines.Add (routine);
		}

		/// <summary>
		/// Takes an object and its children out of the scene, with their components and coroutines.
		/// </summary>
		static void Remove (GameObject target)
		{
			scene.Remove (target);
			target.destroyed = true;
			foreach (var child in target.transform.children)
				Remove (child.gameObject);
		}
	}
}
