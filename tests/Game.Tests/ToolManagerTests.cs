/*
 * Plays the tool-matching game built by ToolScene.Build. A tool dropped away from its outline
 * glides back, and six first-set tools on their outlines bring up the second set. Placing the
 * whole second set stores lastgame 6, shows tebrikler and later loads build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class ToolManagerTests
{
	[Fact]
	public void ToolsDraggedOntoTheirOutlinesFinishBothRoundsAndLoadTheMenu ()
	{
		ToolManager manager = ToolScene.Build ();
		EngineHost.Frame ();
		GameObject hammer = manager.toolsSet1 [0];
		Vector3 home = hammer.transform.position;

		Scenery.DragAndDrop (home, new Vector3 (4, 4, 0));
		EngineHost.Run (6.5f);
		Assert.Equal (home.y, hammer.transform.position.y, 3);

		// With five of six placed, the second set stays hidden even after 4.5 s. The sixth tool
		// swaps the sets and plays Sounds/0.
		for (int i = 0; i < 5; i++) Place (manager.toolsSet1 [i]);
		EngineHost.Run (4.5f);
		Assert.False (manager.toolSet2.activeSelf);
		Place (manager.toolsSet1 [5]);
		EngineHost.Run (4.5f);
		Assert.True (manager.toolSet2.activeSelf);
		Assert.False (manager.toolTargets1.activeSelf);
		Assert.Equal ("Sounds/0", manager.soundManager.GetComponent<AudioSource> ().clip.name);

		foreach (GameObject tool in manager.toolsSet2) Place (tool);
		EngineHost.Run (2);
		Assert.Equal (6, PlayerPrefs.GetInt ("lastgame"));
		Assert.True (manager.tebrikler.activeSelf);
		Assert.Equal (1000, manager.maincanvas.sortingOrder);
		EngineHost.Run (6);
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
	}

	/// <summary>
	/// Drops a tool on its own outline. After 2.1 s it must sit there, rotated to 30 degrees.
	/// </summary>
	static void Place (GameObject tool)
	{
		Vector3 outline = tool.GetComponent<toolTargetScript> ().targetPosition.position;
		Scenery.DragAndDrop (tool.transform.position, outline);
		EngineHost.Run (2.1f);
		Assert.Equal (outline.y, tool.transform.position.y, 3);
		Assert.Equal (30, tool.transform.eulerAngles.z, 1);
	}
}
