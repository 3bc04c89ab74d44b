// The host's part of the engine stand-in: not Unity's API. The example and the tests use it to
// start a scene built in code, drive frames and move the pointer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal const float frameTime = 0.02f, fixedStep = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> toDestroy = new List<Object> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		static float scaledTime, fixedTime;
		static int frame;

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator routine;
			float resumeAt;
			int yieldedIn;

			internal bool Ready => frame > yieldedIn && scaledTime >= resumeAt - 1e-4f;

			/// <summary>Runs to the next yield; false once it has ended.</summary>
			internal bool Step ()
			{
				if (!routine.MoveNext ()) return false;
				yieldedIn = frame;
				resumeAt = routine.Current is WaitForSeconds wait ? scaledTime + wait.seconds : scaledTime;
				return true;
			}
		}

		/// <summary>Destroys everything, resets time, input and pending loads, and names the active scene (build index -1). PlayerPrefs are kept.</summary>
		public static void NewScene (string name)
		{
			foreach (GameObject o in objects.ToList ()) Kill (o);
			objects.Clear ();
			toDestroy.Clear ();
			routines.Clear ();
			Physics2D.Reset ();
			scaledTime = fixedTime = 0;
			Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Input.held = Input.down = Input.up = false;
			Input.mousePosition = Vector3.zero;
			SceneManager.pending = -1;
			SceneManager.active = new Scene { name = name, buildIndex = -1 };
		}

		/// <summary>One frame of 0.02 s unscaled.</summary>
		public static void Frame ()
		{
			frame++;
			Time.realtimeSinceStartup += frameTime;
			float delta = frameTime * Time.timeScale;
			scaledTime += delta;
			Time.deltaTime = delta;
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.awoken)) {
				if (!b.gameObject.activeInHierarchy || b.destroyed) continue;
				b.awoken = true;
				Call (b, "Awake");
				Call (b, "OnEnable");
			}
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.awoken && !b.started)) {
				if (!Live (b)) continue;
				b.started = true;
				Call (b, "Start");
			}
			for (fixedTime += delta; fixedTime >= fixedStep - 1e-5f; fixedTime -= fixedStep) {
				Time.deltaTime = fixedStep;
				foreach (MonoBehaviour b in Behaviours ().Where (b => b.started)) {
					if (Live (b)) Call (b, "FixedUpdate");
				}
				Physics2D.Step (fixedStep);
			}
			Time.deltaTime = delta;
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.started)) {
				if (Live (b)) Call (b, "Update");
			}
			foreach (Routine r in routines.ToList ()) {
				if (!routines.Contains (r)) continue;
				if (r.owner.destroyed) routines.Remove (r);
				else if (r.Ready && !r.Step ()) routines.Remove (r);
			}
			Input.down = Input.up = false;
			foreach (Object o in toDestroy.ToList ()) Kill (o);
			toDestroy.Clear ();
			if (SceneManager.pending >= 0) {
				int index = SceneManager.pending;
				NewScene ("");
				SceneManager.active = new Scene { name = "", buildIndex = index };
			}
		}

		/// <summary>Frames until that much unscaled time has passed.</summary>
		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / frameTime); i++) Frame ();
		}

		/// <summary>The pointer goes down at a world point; it takes effect in the next Frame.</summary>
		public static void Press (Vector3 world) { Point (world); Input.down = Input.held = true; }

		public static void Drag (Vector3 world) { Point (world); }

		public static void Release (Vector3 world) { Point (world); Input.up = true; Input.held = false; }

		/// <summary>Sends a message to every active behaviour (OnApplicationPause, OnApplicationQuit).</summary>
		public static void Broadcast (string message, object arg = null)
		{
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.gameObject.activeInHierarchy && b.enabled)) Call (b, message, arg);
		}

		static void Point (Vector3 world) { Input.mousePosition = Camera.main.WorldToScreenPoint (world); }

		static List<MonoBehaviour> Behaviours () => objects.ToList ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		static bool Live (MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void Kill (Object o)
		{
			o.destroyed = true;
			if (o is GameObject g) {
				objects.Remove (g);
				foreach (Component c in g.components) c.destroyed = true;
				for (int i = g.transform.childCount - 1; i >= 0; i--) Kill (g.transform.GetChild (i).gameObject);
				g.transform.SetParent (null);
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
			}
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>Calls a message by name, public or private, with the argument when the method takes one.</summary>
		internal static void Call (MonoBehaviour b, string name, object arg = null)
		{
			Type type = b.GetType ();
			if (!methods.TryGetValue ((type, name), out MethodInfo method)) {
				for (Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1);
				methods [(type, name)] = method;
			}
			if (method == null) return;
			try {
				method.Invoke (b, method.GetParameters ().Length == 0 ? null : new [] { arg });
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}
}
