// Stand-in for Unity's objects, components and their records (GameObject, Transform, the
// behaviours, renderers, audio, camera, input and time): not Unity, only what the game's scripts
// call. Nothing is rendered or heard; the components keep what they were told.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get => objectName; internal set => objectName = value; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj)
		{
			if (obj) EngineHost.toDestroy.Add (obj);
		}

		public static implicit operator bool (Object o) => !(o is null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => a ? ReferenceEquals (a, b) : !b;
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => other is Object o ? this == o : other == null && !this;
		public override int GetHashCode () => base.GetHashCode ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name => gameObject.name;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInParent<T> () => gameObject.GetComponentInParent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs to its first yield now, then on after each frame's Update.</summary>
		public void StartCoroutine (IEnumerator routine)
		{
			EngineHost.Routine r = new EngineHost.Routine { owner = this, routine = routine };
			if (r.Step ()) EngineHost.routines.Add (r);
		}

		public void StopCoroutine (IEnumerator routine)
		{
			EngineHost.routines.RemoveAll (r => r.routine == routine);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; }
		public GameObject gameObject => this;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			EngineHost.objects.Add (this);
		}

		internal bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) { activeSelf = value; }

		/// <summary>As Unity's serializer does, no public or [SerializeField] list, array or string field is left null.</summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			foreach (FieldInfo field in typeof (T).GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (!field.IsPublic && field.GetCustomAttribute<SerializeField> () == null) continue;
				Type type = field.FieldType;
				if (type == typeof (string)) field.SetValue (component, "");
				else if (type.IsArray) field.SetValue (component, Array.CreateInstance (type.GetElementType (), 0));
				else if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>)) field.SetValue (component, Activator.CreateInstance (type));
			}
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		/// <summary>Self first, then the children depth first; active objects only.</summary>
		public T GetComponentInChildren<T> ()
		{
			if (!activeInHierarchy) return default;
			T found = GetComponent<T> ();
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild (i).gameObject.GetComponentInChildren<T> ();
			return found;
		}

		internal T GetComponentInParent<T> ()
		{
			T found = GetComponent<T> ();
			return found == null && transform.parent != null ? transform.parent.gameObject.GetComponentInParent<T> () : found;
		}

		/// <summary>Calls the method of that name, public or private, on every behaviour of this object.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ())
				EngineHost.Call (behaviour, methodName, value);
		}

		public static GameObject Find (string name) => EngineHost.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);

		public static GameObject[] FindGameObjectsWithTag (string tag) => EngineHost.objects.Where (o => o.activeInHierarchy && o.tag == tag).ToArray ();
	}

	/// <summary>
	/// A plain hierarchy: a child's world position is its parent's plus its own local one; a parent's
	/// rotation and scale do not move its children. Angles read back in 0..360.
	/// </summary>
	public class Transform : Component
	{
		internal Transform parent;
		readonly List<Transform> children = new List<Transform> ();
		Vector3 angles;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Vector3 eulerAngles { get => new Vector3 (Wrap (angles.x), Wrap (angles.y), Wrap (angles.z)); set => angles = value; }
		public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
		static float Wrap (float angle) => (angle % 360 + 360) % 360;

		public Vector3 right {
			get {
				double radians = angles.z * Math.PI / 180;
				return new Vector3 ((float)Math.Cos (radians), (float)Math.Sin (radians), 0);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];

		public void SetParent (Transform newParent)
		{
			Vector3 world = position;
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
			position = world;
		}

		public void Rotate (Vector3 eulers) { angles += eulers; }

		/// <summary>About the z axis only.</summary>
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			double radians = angle * Math.Sign (axis.z) * Math.PI / 180;
			Vector3 offset = position - point;
			float cos = (float)Math.Cos (radians), sin = (float)Math.Sin (radians);
			position = point + new Vector3 (offset.x * cos - offset.y * sin, offset.x * sin + offset.y * cos, offset.z);
			angles.z += angle * Math.Sign (axis.z);
		}
	}

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
		public bool flipX;
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		/// <summary>The triggers set so far, in order (a record: nothing is animated).</summary>
		public readonly List<string> triggers = new List<string> ();
		public void SetTrigger (string name) { triggers.Add (name); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}

	/// <summary>An orthographic camera with a half height of 5 units on a screen of 1920 x 1080 pixels.</summary>
	public class Camera : Behaviour
	{
		internal const float pixelsPerUnit = 1080 / 10f;

		public static Camera main => EngineHost.objects.Where (o => o.activeInHierarchy && o.tag == "MainCamera")
			.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled);

		public Vector3 ScreenToWorldPoint (Vector3 screen)
		{
			Vector3 eye = transform.position;
			return new Vector3 (eye.x + (screen.x - 960) / pixelsPerUnit, eye.y + (screen.y - 540) / pixelsPerUnit, eye.z + screen.z);
		}

		internal Vector3 WorldToScreenPoint (Vector3 world)
		{
			Vector3 eye = transform.position;
			return new Vector3 ((world.x - eye.x) * pixelsPerUnit + 960, (world.y - eye.y) * pixelsPerUnit + 540, world.z - eye.z);
		}
	}

	/// <summary>The pointer, as button 0; EngineHost moves it.</summary>
	public static class Input
	{
		internal static bool held, down, up;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown (int button) => button == 0 && down;
		public static bool GetMouseButton (int button) => button == 0 && held;
		public static bool GetMouseButtonUp (int button) => button == 0 && up;
	}

	/// <summary>Simulated time: each frame is 0.02 s unscaled; never the wall clock.</summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene ().name;
	}
}
