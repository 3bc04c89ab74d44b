/*
 * Tests TutorialManager with one drag hint and one text hint built around two marker transforms.
 * The tests cover the indicator's motion while Time.timeScale is zero, a passed hint not being
 * shown again, a request made while another hint is showing being ignored, and isTesting bringing
 * passed hints back.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static TutorialManager Build (out Transform target, out Transform dragTarget)
	{
		Scenery.NewScene ("Tutorial");
		PlayerPrefs.DeleteAll ();
		target = Scenery.Make ("Target", -2, 0).transform;
		dragTarget = Scenery.Make ("DragTarget", 2, 0).transform;
		return Scenery.Tutorial (Scenery.Make ("Tutorials"),
			Scenery.Hint ("dragTut", TutorialTypes.TutorialType.Drag, target, dragTarget),
			Scenery.Hint ("textTut", TutorialTypes.TutorialType.Text, target));
	}

	[Fact]
	public void DragHintMovesInRealTimeAndIsNotShownOncePassed ()
	{
		TutorialManager tm = Build (out Transform target, out Transform dragTarget);
		tm.lerpingTime = 2;
		EngineHost.Frame ();
		// With time stopped and lerpingTime 2, the indicator still moves from the target at x -2
		// toward the drag target at 2. It is near 0 after one second and further on by 1.9 s.
		// Passing the hint sets timeScale back to 1.
		Time.timeScale = 0;
		tm.ShowTutorial (0);
		Assert.True (tm.TutorialPanel.activeSelf);
		Assert.Equal ("dragTut", tm.TutorialText.text);
		Assert.Equal (-2, tm.tutorialIndicator.transform.position.x, 3);

		EngineHost.Run (1);
		float x = tm.tutorialIndicator.transform.position.x;
		Assert.InRange (x, -0.1f, 0.1f);
		EngineHost.Run (0.9f);
		Assert.True (tm.tutorialIndicator.transform.position.x > x);

		tm.PassTutorial ();
		Assert.False (tm.TutorialPanel.activeSelf);
		Assert.False (tm.tutorialIndicator.activeSelf);
		Assert.Equal (1, Time.timeScale);
		EngineHost.Frame ();
		tm.ShowTutorial (0);
		Assert.False (tm.TutorialPanel.activeSelf);
		Assert.False (tm.IsTutorialActive ());
	}

	[Fact]
	public void RequestWhileShowingIsDroppedAndTestingBringsHintsBack ()
	{
		TutorialManager tm = Build (out Transform target, out _);
		EngineHost.Frame ();
		tm.ShowTutorial (1);
		Assert.False (tm.tutorialIndicator.activeSelf);
		// Hint 0 is requested while hint 1 is showing, so the text stays textTut. After passing,
		// only hint 1 is inactive.
		tm.ShowTutorial (0);
		Assert.Equal ("textTut", tm.TutorialText.text);
		Assert.False (tm.tutorialIndicator.activeSelf);
		tm.PassTutorial ();
		Assert.False (tm.tutorials [1].IsActive ());
		Assert.True (tm.tutorials [0].IsActive ());

		// The new manager reuses the already passed hint objects, and isTesting makes hint 1 show
		// anyway.
		TutorialManager again = Scenery.Tutorial (Scenery.Make ("Again"), tm.tutorials.ToArray ());
		again.isTesting = true;
		EngineHost.Frame ();
		again.ShowTutorial (1);
		Assert.True (again.TutorialPanel.activeSelf);
		Assert.Equal ("textTut", again.TutorialText.text);
	}
}
