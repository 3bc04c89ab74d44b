/*
 * Exercises the draggable piece components one at a time outside any game manager. It drives them
 * through their Take, Leave and Drop messages, their colour setters and their cleaning calls. A
 * shared three-hint TutorialManager, rebuilt by NewScene for each test, lets asserts check which
 * hint text a piece brought up. Timing asserts rely on glides that are about halfway at 0.5 s and
 * done by 1.02 s, measured from home positions read after the first frame.
 */
using UnityEngine;
using Xunit;

public class PiecesTests
{
	/// <summary>
	/// Static, and replaced by NewScene at the start of each test.
	/// </summary>
	static TutorialManager tm;

	/// <summary>
	/// Adds the SpriteRenderer and collider before the piece component, so both exist when it is
	/// attached.
	/// </summary>
	static T Add<T, C> (string name, float x) where T : MonoBehaviour, new() where C : Collider2D, new()
	{
		GameObject o = Scenery.Make (name, x, -3);
		o.AddComponent<SpriteRenderer> ();
		o.AddComponent<C> ();
		return o.AddComponent<T> ();
	}

	static void NewScene ()
	{
		Scenery.NewScene ("Pieces");
		PlayerPrefs.DeleteAll ();
		tm = Scenery.Tutorial (Scenery.Make ("Tutorials"), Scenery.Hint ("tut0", TutorialTypes.TutorialType.Text, null),
			Scenery.Hint ("tut1", TutorialTypes.TutorialType.Text, null), Scenery.Hint ("tut2", TutorialTypes.TutorialType.Text, null));
	}

	[Fact]
	public void PiecesFollowThePointerGlideHomeAndDrop ()
	{
		NewScene ();
		ToolObject tool = Add<ToolObject, CircleCollider2D> ("Tool", -6);
		tool.toolNo = 3;
		IngredientObject ingredient = Add<IngredientObject, CircleCollider2D> ("Milk", -4);
		ingredient.tutorialManager = tm;
		SpoonObject spoon = Add<SpoonObject, BoxCollider2D> ("Spoon", -2);
		GardeningObject seed = Add<GardeningObject, BoxCollider2D> ("Seed", 0);
		seed.tutorialManager = tm;
		ColorObject pot = Add<ColorObject, CircleCollider2D> ("Pot", 2);
		pot.color = 2;
		BrushObject brush = Add<BrushObject, BoxCollider2D> ("Brush", 4);
		ConstructionItem wall = Add<ConstructionItem, BoxCollider2D> ("Wall", 6);
		CleanerObject sponge = Add<CleanerObject, BoxCollider2D> ("Sponge", 8);
		EngineHost.Frame ();

		foreach (MonoBehaviour piece in new MonoBehaviour [] { tool, ingredient, spoon, seed, pot, brush, wall, sponge }) {
			Vector3 home = piece.transform.position;
			Collider2D collider = piece.GetComponent<Collider2D> ();
			// The second time it is taken again halfway home, and glides back in a whole second.
			for (int i = 0; i < 2; i++) {
				piece.gameObject.SendMessage ("Take");
				EngineHost.Drag (new Vector3 (1, 2, 0));
				EngineHost.Frame ();
				// While held, the piece follows the pointer to y 2 with its collider off, and
				// Leave turns the collider back on.
				Assert.Equal (2, piece.transform.position.y, 3);
				Assert.False (collider.enabled);
				piece.gameObject.SendMessage ("Leave");
				Assert.True (collider.enabled);
				EngineHost.Run (0.5f);
				// Halfway home means, for the tool with home x -6, an x of (-6 + 1) / 2 = -2.5
				// after 0.5 s.
				Assert.Equal ((home.x + 1) / 2, piece.transform.position.x, 0.05f);
			}
			EngineHost.Run (0.52f);
			Assert.Equal (home.x, piece.transform.position.x, 3);
			Assert.Equal (home.y, piece.transform.position.y, 3);
		}

		MonoBehaviour [] droppable = { tool, ingredient, spoon, seed, pot, wall };
		// All six are taken in one frame and released, so each is mid-glide when taken again
		// below.
		foreach (MonoBehaviour piece in droppable) piece.gameObject.SendMessage ("Take");
		EngineHost.Frame ();
		foreach (MonoBehaviour piece in droppable) piece.gameObject.SendMessage ("Leave");
		EngineHost.Run (0.5f);
		// Take returns the tool's toolNo and the pot's colour number.
		Assert.Equal (3, tool.Take ());
		Assert.Equal (2, pot.Take ());
		ingredient.Take ();
		spoon.Take ();
		seed.Take ();
		wall.Take ();
		EngineHost.Drag (new Vector3 (0, 3, 0));
		EngineHost.Frame ();
		tool.Drop ();
		ingredient.Drop ();
		spoon.Drop ();
		seed.Drop ();
		pot.Drop (new Vector3 (5, 5, 0));
		wall.Drop (new Vector3 (-5, 1, 0));
		EngineHost.Run (0.5f);
		// From the drop, the seed shrinks from scale 1 to 0.1 over about a second, so it is near
		// 0.55 at 0.5 s. The tool tilts, and the wall's collider is off while it moves.
		Assert.Equal (0.55f, seed.transform.localScale.x, 0.05f);
		Assert.NotEqual (0, tool.transform.eulerAngles.z);
		Assert.False (wall.GetComponent<BoxCollider2D> ().enabled);
		EngineHost.Run (0.52f);
		// By 1.02 s the tool, ingredient and pot are destroyed and the tutorial is on tut1. The
		// spoon's y scale is 5, the seed is at 0.1, and the wall sits at its drop x of -5 with its
		// collider back on.
		Assert.True (tool == null && ingredient == null && pot == null);
		Assert.Equal ("tut1", tm.TutorialText.text);
		Assert.Equal (new Vector3 (2, 5, 1).y, spoon.transform.localScale.y, 3);
		Assert.Equal (0.1f, seed.transform.localScale.x, 3);
		Assert.Equal (-5, wall.transform.position.x, 3);
		Assert.True (wall.GetComponent<BoxCollider2D> ().enabled);

		tm.PassTutorial ();
		// Once tut1 is passed, dropping the seed again brings up tut2.
		seed.Drop ();
		EngineHost.Run (1.02f);
		Assert.Equal ("tut2", tm.TutorialText.text);
		seed.Take ();
		EngineHost.Drag (new Vector3 (3, -3, 0));
		EngineHost.Frame ();
		seed.Leave ();
		EngineHost.Run (1.02f);
		// After this Leave, the seed must be at y 3, not at the pointer's y of -3.
		Assert.Equal (3, seed.transform.position.y, 3);
	}

	[Fact]
	public void BrushKeepsItsColourUntilTheFadeEndsAndThePaletteResets ()
	{
		NewScene ();
		BrushObject brush = Add<BrushObject, BoxCollider2D> ("Brush", 4);
		GameObject o = Scenery.Make ("Palette");
		SpriteRenderer paletteSprite = o.AddComponent<SpriteRenderer> ();
		PaletteObject palette = o.AddComponent<PaletteObject> ();
		EngineHost.Frame ();
		// A colour set on the brush fades back to white within 0.5 s.
		brush.SetColor (Color.red);
		EngineHost.Run (0.5f);
		Assert.Equal (Color.white, brush.GetColor ());

		palette.SetColor (2 + 3);
		EngineHost.Run (1.02f);
		// ResetColor makes the palette white at once. The colour set by the second call must then
		// read as red after a second.
		palette.ResetColor ();
		Assert.Equal (Color.white, paletteSprite.color);
		palette.SetColor (2 + 1);
		EngineHost.Run (1.02f);
		Assert.Equal (Color.red, palette.GetColor ());
	}

	[Fact]
	public void CleaningToolsBrightenFadeAndSpray ()
	{
		NewScene ();
		AudioSource audio = Scenery.Sounds ().GetComponent<AudioSource> ();
		CleanerObject sponge = Add<CleanerObject, BoxCollider2D> ("Sponge", 0);
		sponge.soundManager = audio.gameObject;
		sponge.tutorialManager = tm;
		// The sponge starts grey at 0.8 so the brightening can be measured.
		sponge.GetComponent<SpriteRenderer> ().color = new Color (0.8f, 0.8f, 0.8f, 1);
		DirtyObjectScript dirt = Add<DirtyObjectScript, BoxCollider2D> ("Dirt", 3);
		dirt.soundManager = audio.gameObject;
		CleaningObject spray = Add<CleaningObject, BoxCollider2D> ("Spray", -4);
		spray.cleaningObject = spray.gameObject;
		spray.cleanSponge = sponge.gameObject;
		spray.soundManager = audio.gameObject;
		spray.tm = tm;
		spray.spreyAnimation = spray.gameObject.AddComponent<Animator> ();
		spray.sprey = Scenery.Make ("SprayMist", -4, -2).AddComponent<SpriteRenderer> ();
		EngineHost.Frame ();

		for (int i = 0; i < 2; i++) {
			// The first two Clean calls each play Sounds/1 without showing a tutorial. They bring
			// green to 1, and the third call brings up tut1.
			sponge.Clean ();
			Assert.Equal ("Sounds/1", audio.clip.name);
			EngineHost.Run (1.02f);
			Assert.False (tm.TutorialPanel.activeSelf);
		}
		Assert.Equal (1, sponge.GetComponent<SpriteRenderer> ().color.g, 3);
		sponge.Clean ();
		Assert.Equal ("tut1", tm.TutorialText.text);
		tm.PassTutorial ();

		audio.clip = null;
		// The dirt's alpha fades from 1 to 0.9 over about a second, passing 0.95 halfway. Its
		// sound plays only when the fade ends.
		dirt.Clean ();
		EngineHost.Run (0.5f);
		Assert.Equal (0.95f, dirt.GetComponent<SpriteRenderer> ().color.a, 2);
		Assert.Null (audio.clip);
		EngineHost.Run (0.52f);
		Assert.Equal (0.9f, dirt.GetComponent<SpriteRenderer> ().color.a, 3);
		Assert.Equal ("Sounds/1", audio.clip.name);

		spray.Take ();
		// Dragging the spray to (-2, 0) shows tut2 but fires no trigger.
		EngineHost.Drag (new Vector3 (-2, 0, 0));
		EngineHost.Frame ();
		Assert.Empty (spray.spreyAnimation.triggers);
		Assert.Equal ("tut2", tm.TutorialText.text);
		// Near the sponge at (0, -3), the spray fires its Spray trigger, plays Sounds/0 and tilts
		// to 40 degrees. After Leave it is home at x -4 with the mist fully transparent.
		EngineHost.Drag (new Vector3 (0.3f, -3, 0));
		EngineHost.Run (0.1f);
		Assert.Equal (new [] { "Spray" }, spray.spreyAnimation.triggers);
		Assert.Equal ("Sounds/0", audio.clip.name);
		Assert.Equal (40, spray.transform.eulerAngles.z, 3);
		spray.Leave ();
		EngineHost.Run (1.02f);
		Assert.Equal (-4, spray.transform.position.x, 3);
		Assert.Equal (0, spray.sprey.color.a);
	}

	[Fact]
	public void LeafFallsAndBowlTurns ()
	{
		NewScene ();
		LeafObject leaf = Add<LeafObject, BoxCollider2D> ("Leaf", 0);
		BowlObject bowl = Scenery.Make ("Bowl").AddComponent<BowlObject> ();
		EngineHost.Frame ();
		leaf.Activate (new Vector3 (1, 1, 0));
		// Cutting turns the leaf's collider off. Halfway through, it is near y -0.5 and alpha 0.5.
		// At 1.02 s it is back at its activation point, y 1, invisible, and a new Activate
		// restores alpha 1.
		leaf.Cut ();
		Assert.False (leaf.GetComponent<BoxCollider2D> ().enabled);
		EngineHost.Run (0.5f);
		Assert.Equal (-0.5f, leaf.transform.position.y, 0.05f);
		Assert.Equal (0.5f, leaf.GetComponent<SpriteRenderer> ().color.a, 0.05f);
		EngineHost.Run (0.52f);
		Assert.Equal (1, leaf.transform.position.y, 3);
		Assert.Equal (0, leaf.GetComponent<SpriteRenderer> ().color.a);
		leaf.Activate (new Vector3 (1, 1, 0));
		Assert.Equal (1, leaf.GetComponent<SpriteRenderer> ().color.a);

		// Two seconds of mixing and one second after StopMixing leave the bowl at 20 degrees.
		bowl.StartMixing ();
		EngineHost.Run (2);
		bowl.StopMixing ();
		EngineHost.Run (1);
		Assert.Equal (20, bowl.transform.eulerAngles.z, 1);
	}
}
