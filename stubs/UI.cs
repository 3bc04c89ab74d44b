// Stand-in for Unity's UI and scene management: not Unity, only what the game's scripts call.
// The UI parts keep what they were told; nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		internal static Scene active;
		internal static int pending = -1;

		/// <summary>At the end of the frame every object is destroyed and the scene becomes that build index (scenes are not written, so it has no name).</summary>
		public static void LoadScene (int sceneBuildIndex) { pending = sceneBuildIndex; }

		public static Scene GetActiveScene () => active;
	}
}
