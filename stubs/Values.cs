// Stand-in for Unity's value types and small static helpers (Vector2, Vector3, Color, Mathf,
// Random, Debug, PlayerPrefs, Resources, the inspector attributes): not Unity, only what the
// game's scripts call, written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static float Distance (Vector3 a, Vector3 b) => (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { t = Mathf.Clamp (t, 0, 1); return a + (b - a) * t; }
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color (1, 1, 1, 1);
		public static Color black => new Color (0, 0, 0, 1);
		public static Color red => new Color (1, 0, 0, 1);
		public static Color green => new Color (0, 1, 0, 1);
		public static Color blue => new Color (0, 0, 1, 1);
		public static Color yellow => new Color (1, 0.92f, 0.016f, 1);
		public static Color Lerp (Color a, Color b, float t)
		{
			t = Mathf.Clamp (t, 0, 1);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static void InitState (int seed) { random = new System.Random (seed); }
		public static int Range (int min, int max) => max <= min ? min : random.Next (min, max);
		public static float Range (float min, float max) => min + (max - min) * (random.Next (0, (1 << 24) + 1) / (float)(1 << 24));
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.Error.WriteLine (message); }
	}

	/// <summary>In memory: nothing is written to disk.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static int GetInt (string key, int defaultValue = 0) => ints.TryGetValue (key, out int value) ? value : defaultValue;
		public static void DeleteKey (string key) { ints.Remove (key); }
		public static void DeleteAll () { ints.Clear (); }
	}

	/// <summary>No art is in the repository: each load is a blank placeholder named by its path.</summary>
	public static class Resources
	{
		public static T Load<T> (string path) where T : Object, new() => new T { name = path };
		/// <summary>
		/// Whatever the path, this untyped Load returns a new RuntimeAnimatorController named by
		/// the path, unlike Unity, which returns the asset stored there in its own type, or null
		/// when there is none.
		/// </summary>
		public static Object Load (string path) => new RuntimeAnimatorController { name = path };
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class RuntimeAnimatorController : Object { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
		/// <summary>The project's own layers are numbered from 8 on first use, as its layer settings are not written.</summary>
		public static int NameToLayer (string name)
		{
			// An unknown name gets the next free number here. The first gets 8 + 5 - 5 = 8 and the
			// next 8 + 6 - 5 = 9. Unity returns -1 for a layer name it does not have.
			if (!layers.ContainsKey (name))
				layers [name] = 8 + layers.Count - 5;
			return layers [name];
		}
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class RangeAttribute : Attribute { public RangeAttribute (float min, float max) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute (string tooltip) { } }
	public class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute (float height) { } }
}
