/*
 * Builds the tool-matching scene in code and plays it by moving the pointer and running timed
 * batches of simulated frames, printing the state after each step. It first drops one tool far
 * from its outline and reports where the tool ends up. It then drags every tool of the first set,
 * and then of the second, onto its outline. Finally it reports the set switch, the congratulations
 * panel, the saved lastgame value and the build index of the scene that is active at the end. All
 * steps share one scene and one clock, so each result depends on the frames run before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the tool-matching game (ToolManager) as its scene would hold it, through the
/// engine stand-in, and prints what a player would see.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		ToolManager manager = ToolScene.Build ();
		// One frame has to pass before the hint is read, because that frame is where Awake,
		// OnEnable and Start run on the new behaviours.
		EngineHost.Frame ();
		Console.WriteLine ("Hint shown: " + manager.tm.TutorialPanel.activeSelf);

		GameObject first = manager.toolsSet1 [0];
		Vector3 home = first.transform.position;
		// The point (4, 4) lies on none of the outlines, which sit at y = 2.
		Scenery.DragAndDrop (home, new Vector3 (4, 4, 0));
		// At 0.02 s per frame, 2.5 s is 125 frames.
		EngineHost.Run (2.5f);
		Console.WriteLine ("Dropped far from its outline, the " + first.name + " flew back to " + first.transform.position);

		Play (manager.toolsSet1, 1);
		Console.WriteLine ("Second set shown: " + manager.toolSet2.activeSelf + ", first set hidden: " + !manager.toolSet1.activeSelf);
		Play (manager.toolsSet2, 2);
		EngineHost.Run (1.5f);
		Console.WriteLine ("Congratulations panel shown: " + manager.tebrikler.activeSelf);
		Console.WriteLine ("lastgame: " + PlayerPrefs.GetInt ("lastgame"));
		EngineHost.Run (6);
		Console.WriteLine ("Scene loaded: " + SceneManager.GetActiveScene ().buildIndex);
	}

	static void Play (List<GameObject> tools, int round)
	{
		foreach (GameObject tool in tools) {
			// This is the outline transform that Build gave the tool's toolTargetScript.
			Vector3 outline = tool.GetComponent<toolTargetScript> ().targetPosition.position;
			Scenery.DragAndDrop (tool.transform.position, outline);
			// The 2.2 s (110 frames) between drops lets each placement finish before the next drag
			// starts.
			EngineHost.Run (2.2f);
			Console.WriteLine ("Round " + round + ": " + tool.name + " placed at " + tool.transform.position);
		}
		EngineHost.Run (2);
	}
}

/// <summary>The tool-matching scene: two sets of six tools, each with the outline it must reach.</summary>
public static class ToolScene
{
	public static ToolManager Build ()
	{
		Scenery.NewScene ("ToolScene");
		GameObject sound = Scenery.Sounds ().gameObject;
		LoadingScreen loading = Scenery.Loading ();
		GameObject o = Scenery.Make ("ToolManager");
		TutorialManager tm = Scenery.Tutorial (o, Scenery.Hint ("toolTut", TutorialTypes.TutorialType.Click, null));
		ToolManager manager = o.AddComponent<ToolManager> ();
		manager.soundManager = sound;
		manager.loadingCanvas = loading;
		manager.maincanvas = Scenery.Make ("MainCanvas").AddComponent<Canvas> ();
		manager.tebrikler = Scenery.Make ("Tebrikler");
		manager.tebrikler.SetActive (false);
		manager.toolSet1 = Scenery.Make ("ToolSet1");
		manager.toolSet2 = Scenery.Make ("ToolSet2");
		manager.toolTargets1 = Scenery.Make ("ToolTargets1");
		manager.toolTargets2 = Scenery.Make ("ToolTargets2");
		// The positions repeat every six tools: x = -5 + 2 * (i % 6) gives -5, -3, -1, 1, 3 and 5.
		// Tools sit at y = -3 and outlines at y = 2, and i < 6 picks the first set. For example, i
		// = 7 ("Roller") has x = -3 and goes to the second set.
		string[] names = { "Hammer", "Saw", "Wrench", "Pliers", "Screwdriver", "Drill", "Brush", "Roller", "Tape", "Level", "Spanner", "Axe" };
		for (int i = 0; i < 12; i++) {
			bool first = i < 6;
			GameObject tool = Scenery.Piece (names [i], -5 + 2 * (i % 6), -3, (first ? manager.toolSet1 : manager.toolSet2).transform);
			tool.tag = "Tool";
			GameObject outline = Scenery.Make (names [i] + "Outline", -5 + 2 * (i % 6), 2, (first ? manager.toolTargets1 : manager.toolTargets2).transform);
			outline.AddComponent<SpriteRenderer> ();
			toolTargetScript target = tool.AddComponent<toolTargetScript> ();
			target.targetPosition = outline.transform;
			target.targetRotation = new Vector3 (0, 0, 30);
			(first ? manager.toolsSet1 : manager.toolsSet2).Add (tool);
		}
		// Hiding the second set and its outlines leaves only round one in play.
		manager.toolSet2.SetActive (false);
		manager.toolTargets2.SetActive (false);
		// The hint was made with no target before the tools existed, so its target is set here to
		// the first tool.
		tm.tutorials [0].Target = manager.toolsSet1 [0].transform;
		return manager;
	}
}
