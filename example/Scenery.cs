using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the objects that the game's scenes hold, as the scene files are not in the
/// repository. The example and the tests use it.
/// </summary>
public static class Scenery
{
	/// <summary>A new scene with its main camera and the "GAv3" analytics object.</summary>
	public static void NewScene (string name)
	{
		EngineHost.NewScene (name);
		GameObject camera = new GameObject ("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera> ();
		camera.transform.position = new Vector3 (0, 0, -10);
		new GameObject ("GAv3").AddComponent<GoogleAnalyticsV3> ();
	}

	public static GameObject Make (string name, float x = 0, float y = 0, Transform parent = null)
	{
		GameObject o = new GameObject (name);
		o.transform.SetParent (parent);
		o.transform.position = new Vector3 (x, y, 0);
		return o;
	}

	/// <summary>An object with a sprite and a box collider, as the draggable pieces are.</summary>
	public static GameObject Piece (string name, float x, float y, Transform parent = null)
	{
		GameObject o = Make (name, x, y, parent);
		o.AddComponent<SpriteRenderer> ();
		o.AddComponent<BoxCollider2D> ();
		return o;
	}

	public static List<AudioClip> Clips (string folder, int count) =>
		Enumerable.Range (0, count).Select (i => Resources.Load<AudioClip> (folder + "/" + i)).ToList ();

	/// <summary>The sound object: a SoundManager with ten effects on its AudioSource.</summary>
	public static SoundManager Sounds ()
	{
		GameObject o = Make ("SoundManager");
		o.AddComponent<AudioSource> ();
		SoundManager sounds = o.AddComponent<SoundManager> ();
		sounds.sounds = Clips ("Sounds", 10);
		return sounds;
	}

	/// <summary>The loading canvas: a Canvas with its hidden LoadingScreen child, which holds the bar, the label and the cursor.</summary>
	public static LoadingScreen Loading ()
	{
		GameObject canvas = Make ("LoadingCanvas");
		canvas.AddComponent<Canvas> ();
		GameObject o = Make ("Loading", 0, 0, canvas.transform);
		LoadingScreen loading = o.AddComponent<LoadingScreen> ();
		loading.filledImage = o.AddComponent<Image> ();
		loading.filledImage.fillAmount = 0;
		loading.text = Make ("Label", 0, 0, o.transform).AddComponent<Text> ();
		loading.loadingCursor = Make ("Cursor", 0, 0, o.transform);
		loading.loadingCursor.AddComponent<RectTransform> ();
		o.SetActive (false);
		return loading;
	}

	/// <summary>A TutorialManager on the object, with its panel, text and indicator, and the given hints.</summary>
	public static TutorialManager Tutorial (GameObject on, params TutorialFragment[] hints)
	{
		TutorialManager tm = on.AddComponent<TutorialManager> ();
		tm.tutorials = hints.ToList ();
		tm.TutorialPanel = Make ("TutorialPanel");
		tm.TutorialPanel.SetActive (false);
		tm.TutorialText = Make ("TutorialText", 0, 0, tm.TutorialPanel.transform).AddComponent<Text> ();
		tm.tutorialIndicator = Make ("Indicator");
		tm.tutorialIndicator.AddComponent<SpriteRenderer> ();
		tm.tutorialIndicator.SetActive (false);
		tm.lerpingTime = 1;
		return tm;
	}

	public static TutorialFragment Hint (string path, TutorialTypes.TutorialType type, Transform target, Transform dragTarget = null) =>
		new TutorialFragment { LocalPath = path, tutorialType = type, Target = target, DragTarget = dragTarget, Message = path };

	/// <summary>Presses at one point, drags to another and lets go there, a frame each.</summary>
	public static void DragAndDrop (Vector3 from, Vector3 to)
	{
		EngineHost.Press (from);
		EngineHost.Frame ();
		EngineHost.Drag (to);
		EngineHost.Frame ();
		EngineHost.Release (to);
		EngineHost.Frame ();
	}
}
