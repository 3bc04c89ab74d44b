/*
 * Drives the cooking minigame with drags, taps and timed runs. Recipe 0 goes through the bowl, the
 * mixer and the oven; recipe 6 goes through the bowl, the mixer, the stove and the egg pan.
 * Ingredient texts, sprite names, clips and the clock are checked along the way. Build wires the
 * manager's fields by hand; all eight recipes need 110, 111, 112 and 114, except index 6, which
 * needs 111, 120 and 125. Each step waits with EngineHost.Run for the moves to finish. A second
 * test checks the tab and panel switches alone.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CookingTests
{
	CookingManager manager;
	AudioSource sound, other;

	static Transform Spot (string name, float x, float y) => Scenery.Make (name, x, y).transform;

	void Build ()
	{
		Scenery.NewScene ("Cooking");
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (3);
		manager = Scenery.Make ("CookingManager").AddComponent<CookingManager> ();
		sound = Scenery.Sounds ().GetComponent<AudioSource> ();
		manager.soundManager = sound.GetComponent<SoundManager> ();
		other = Scenery.Make ("OtherSounds").AddComponent<AudioSource> ();
		other.gameObject.AddComponent<OtherSounds> ().sounds = Scenery.Clips ("Other", 2);
		manager.otherSounds = other.GetComponent<OtherSounds> ();
		manager.loadingCanvas = Scenery.Loading ().gameObject;
		(manager.mainPanel, manager.ingredientsPanel) = (Scenery.Make ("MainPanel"), Scenery.Make ("IngredientsPanel", 0, 12));
		(manager.mainPanelStartPos, manager.mainPanelOffPos) = (Spot ("MainStart", 0, 0), Spot ("MainOff", -20, 0));
		(manager.malzemelerPanelStartPos, manager.malzemelerPanelOffPos) = (Spot ("IngredientsStart", 0, 12), Spot ("IngredientsOff", 0, 12));
		manager.bowlAnimator = Scenery.Make ("BowlAnimation").AddComponent<Animator> ();
		manager.objectStartPosition = Spot ("ObjectStart", 0, 0);
		(manager.bottleLerpPosition, manager.bottleLerpPosition2, manager.mainLerpPosition) = (Spot ("Bottle", 2, -3), Spot ("Bottle2", 3, -3), Spot ("Main", 2.5f, -3));
		// This is where the oven or stove is brought in; the test later finds each at x -4.
		manager.cookerPos = Spot ("CookerPos", -4, -3);
		// The bowl has type 150 and a 2 by 2 collider to drop things on. The mixer is type 105.
		manager.dessertPlate = Scenery.Piece ("Bowl", 0, 0);
		manager.dessertPlate.AddComponent<TypeScript> ().type = 150;
		manager.dessertPlate.GetComponent<BoxCollider2D> ().size = new Vector2 (2, 2);
		manager.mixer = Scenery.Piece ("Mixer", 6, -2);
		manager.mixer.AddComponent<TypeScript> ().type = 105;
		manager.owen = Cooker ("Owen");
		manager.stove = Cooker ("Stove");
		manager.yumurtaTava = Scenery.Make ("EggPan");
		manager.krepTava = Scenery.Make ("CrepePan");
		// Each pan gets a renderer, an Animator and a Spot child just above it. The egg pan's
		// sprite is read as the stages advance.
		foreach (GameObject pan in new [] { manager.yumurtaTava, manager.krepTava }) {
			pan.AddComponent<SpriteRenderer> ();
			pan.AddComponent<Animator> ();
			Scenery.Make ("Spot", 0, 0.3f, pan.transform);
		}
		manager.ingredientsGameObjects = Scenery.Make ("Ingredients");
		// One piece per code from 110 to 129, added in order so that child index = code - 110 (125
		// is child 15), which Ingredient relies on. All start hidden; 110, 114 and 120 also carry
		// a Pour child.
		for (int code = 110; code < 130; code++) {
			GameObject o = Scenery.Piece (code.ToString (), 0, 8, manager.ingredientsGameObjects.transform);
			o.AddComponent<TypeScript> ().type = code;
			if (code == 111 || code == 112) o.AddComponent<Animator> ();
			if (code == 110 || code == 114 || code == 120) Scenery.Make ("Pour", 0, 8, o.transform).AddComponent<Animator> ();
			o.SetActive (false);
		}
		manager.ingredientsPositions = Enumerable.Range (0, 5).Select (i => Spot ("Slot" + i, -6 + 2 * i, 3)).ToList ();
		// Fills the named public fields by reflection with pieces placed below the view at y -14.
		// A name with no such field makes GetField return null, and SetValue then throws.
		foreach (string name in new [] { "cikoKek", "waffle", "elmaliKek", "sutlac", "corba", "pilav", "krep", "yumurta", "sehriye", "pure", "bulgur", "mercimek", "pirinc", "un", "tereyag" })
			typeof (CookingManager).GetField (name).SetValue (manager, Scenery.Piece (name, 0, -14));
		// Five ingredient lines, each with a hidden Tick as child 0, which Ticked reads.
		for (int i = 0; i < 5; i++) {
			Text text = Scenery.Make ("Ingredient" + i).AddComponent<Text> ();
			Scenery.Make ("Tick", 0, 0, text.transform).SetActive (false);
			manager.ingredientTexts.Add (text);
		}
		// Eight recipe buttons: child 0 is the hidden Done mark and child 1 holds the Button.
		for (int i = 0; i < 8; i++) {
			GameObject button = Scenery.Make ("Recipe" + i);
			Scenery.Make ("Done", 0, 0, button.transform).SetActive (false);
			Scenery.Make ("Button", 0, 0, button.transform).AddComponent<Button> ();
			manager.recepiButtonList.Add (button);
		}
		manager.saatArka = Scenery.Make ("ClockBack").AddComponent<Image> ();
		manager.saatText = Scenery.Make ("ClockText").AddComponent<Text> ();
		manager.recepis = Enumerable.Range (0, 8).Select (i => new RecepiIngredients { ingredientsList = new List<int> { 110, 111, 112, 114 } }).ToList ();
		manager.recepis [6] = new RecepiIngredients { ingredientsList = new List<int> { 111, 120, 125 } };
	}

	static GameObject Cooker (string name)
	{
		// Cookers start at x -30, out of play, with their Animator off and a Spot child 0.5 above.
		GameObject cooker = Scenery.Piece (name, -30, 0);
		cooker.AddComponent<TypeScript> ().type = 180;
		cooker.AddComponent<Animator> ().enabled = false;
		cooker.GetComponent<BoxCollider2D> ().size = new Vector2 (3, 3);
		Scenery.Make ("Spot", -30, 0.5f, cooker.transform);
		return cooker;
	}

	/// <summary>
	/// Valid only for codes 110 to 129.
	/// </summary>
	GameObject Ingredient (int code) => manager.ingredientsGameObjects.transform.GetChild (code - 110).gameObject;
	string Sprite (GameObject o) => o.GetComponent<SpriteRenderer> ().sprite.name;
	bool Ticked (int i) => manager.ingredientTexts [i].transform.GetChild (0).gameObject.activeSelf;

	/// <summary>Drags the object onto the target, lets go, and waits while it is poured and flies home.</summary>
	void Put (GameObject o, GameObject target)
	{
		Scenery.DragAndDrop (o.transform.position, target.transform.position);
		EngineHost.Run (2);
	}

	/// <summary>Holds the mixer over the bowl, moving it by stir each frame, then lets it go.</summary>
	void Mix (float seconds = 1, float stir = 0.1f)
	{
		Vector3 bowl = manager.dessertPlate.transform.position;
		EngineHost.Press (manager.mixer.transform.position);
		EngineHost.Frame ();
		EngineHost.Drag (bowl);
		EngineHost.Frame ();
		// Holding the mixer over the bowl starts a looping sound.
		Assert.True (sound.loop);
		// Counts frames as 0.02 s each and moves the drag right by stir on odd frames, back to the
		// bowl on even ones. 1 s gives 50 frames and 0.9 s gives 45.
		for (int i = 1; i <= System.Math.Round (seconds / 0.02); i++) {
			EngineHost.Drag (bowl + new Vector3 (i % 2 * stir, 0, 0));
			EngineHost.Frame ();
		}
		EngineHost.Release (bowl);
		EngineHost.Run (2.5f);
	}

	[Fact]
	public void RecipesAreMixedCookedAndServed ()
	{
		Build ();
		EngineHost.Frame ();
		// CookFood(0) lists the recipe's four ingredients, sets the bowl's first sprite and puts
		// 110 in slot 0 at x -6.
		manager.CookFood (0);
		Assert.Equal (new [] { "SÜT", "YUMURTA", "UN", "SEKER" }, manager.ingredientTexts.Take (4).Select (t => t.text));
		Assert.Equal ("Waffle/0", Sprite (manager.dessertPlate));
		Assert.Equal (-6, Ingredient (110).transform.position.x);
		// After 8 s the main panel has slid to its off spot at x -20 and the ingredients panel
		// down to y 0.
		EngineHost.Run (8);
		Assert.Equal (-20, manager.mainPanel.transform.position.x, 3);
		Assert.Equal (0, manager.ingredientsPanel.transform.position.y, 3);

		// A right ingredient on the bowl plays Sounds/3, ticks its line and moves the bowl's
		// sprite on one stage. 110 then goes back to its slot.
		Put (Ingredient (110), manager.dessertPlate);
		Assert.Equal ("Sounds/3", sound.clip.name);
		Assert.True (Ticked (0));
		Assert.Equal ("Waffle/1", Sprite (manager.dessertPlate));
		Assert.Equal (-6, Ingredient (110).transform.position.x, 3);

		// A tap on 112 without a drag plays Sounds/9, and within 0.2 s 111 is tilted. Another
		// second passes before the next drops.
		EngineHost.Press (Ingredient (112).transform.position);
		EngineHost.Frame ();
		EngineHost.Release (Ingredient (112).transform.position);
		EngineHost.Frame ();
		Assert.Equal ("Sounds/9", sound.clip.name);
		EngineHost.Run (0.2f);
		Assert.NotEqual (0, Ingredient (111).transform.eulerAngles.z);
		EngineHost.Run (1);

		foreach (int code in new [] { 111, 112, 114 }) Put (Ingredient (code), manager.dessertPlate);
		Assert.False (Ingredient (111).activeSelf);
		Assert.True (Ticked (3));
		Assert.Equal ("Waffle/4", Sprite (manager.dessertPlate));
		// Mixing counts only with enough movement. 2 s held still, or 45 frames of stirring, leave
		// stage 4. 50 frames reach stage 5, stop the sound and bring the oven to x -4.
		Mix (2, 0);
		Assert.Equal ("Waffle/4", Sprite (manager.dessertPlate));
		Mix (0.9f);
		Assert.Equal ("Waffle/4", Sprite (manager.dessertPlate));
		Mix ();
		Assert.Equal ("Waffle/5", Sprite (manager.dessertPlate));
		Assert.False (sound.isPlaying);
		Assert.Equal (-4, manager.owen.transform.position.x, 3);

		// Putting the bowl in the oven plays Sounds/4. The clock fits a 20-second bake: at 7.4 s
		// the fill is 7.4 / 20 = 0.37, and the 12.6 s left shows as 13.
		Scenery.DragAndDrop (manager.dessertPlate.transform.position, manager.owen.transform.position);
		Assert.Equal ("Sounds/4", sound.clip.name);
		EngineHost.Run (7.4f);
		Assert.Equal ("13", manager.saatText.text);
		Assert.Equal (0.37f, manager.saatArka.fillAmount, 0.01f);
		// At the 20 s mark Sounds/5 plays, recipe 0's button is disabled and its Done mark shows.
		// 4 s later the waffle is at (2.29, -5.34) and the main panel is back at x 0.
		EngineHost.Run (12.6f);
		Assert.Equal ("Sounds/5", sound.clip.name);
		Assert.False (manager.recepiButtonList [0].GetComponentInChildren<Button> ().interactable);
		Assert.True (manager.recepiButtonList [0].transform.GetChild (0).gameObject.activeSelf);
		EngineHost.Run (4);
		Assert.Equal (2.29f, manager.waffle.transform.position.x, 3);
		Assert.Equal (-5.34f, manager.waffle.transform.position.y, 3);
		Assert.Equal (0, manager.mainPanel.transform.position.x, 3);

		// Recipe 6 has three ingredients, so the fourth line is blank, and 112, which it does not
		// use, is inactive.
		manager.CookFood (6);
		Assert.Equal (new [] { "YUMURTA", "TUZ", "SUCUK", "" }, manager.ingredientTexts.Take (4).Select (t => t.text));
		Assert.False (Ingredient (112).activeSelf);
		EngineHost.Run (6);
		Put (Ingredient (111), manager.dessertPlate);
		Assert.Equal ("Yumurta/1", Sprite (manager.dessertPlate));
		// Stirring this bowl plays Sounds/6, moves it to stage 2 and brings the stove to x -4.
		Mix ();
		Assert.Equal ("Sounds/6", sound.clip.name);
		Assert.Equal ("Yumurta/2", Sprite (manager.dessertPlate));
		Assert.Equal (-4, manager.stove.transform.position.x, 3);
		Put (Ingredient (120), manager.stove);
		Assert.Equal ("Yumurta/8", Sprite (manager.yumurtaTava));
		Put (Ingredient (125), manager.stove);
		Assert.Equal ("Yumurta/9", Sprite (manager.yumurtaTava));
		Assert.True (Ticked (2));
		// The bowl on the stove moves the pan to stage 10 and plays Other/1 on the other source.
		// 20.1 s later the pan is at stage 11, that sound has stopped and recipe 6 shows Done.
		Scenery.DragAndDrop (manager.dessertPlate.transform.position, manager.stove.transform.position);
		Assert.Equal ("Yumurta/10", Sprite (manager.yumurtaTava));
		Assert.Equal ("Other/1", other.clip.name);
		EngineHost.Run (20.1f);
		Assert.Equal ("Yumurta/11", Sprite (manager.yumurtaTava));
		Assert.False (other.isPlaying);
		Assert.True (manager.recepiButtonList [6].transform.GetChild (0).gameObject.activeSelf);
	}

	[Fact]
	public void MenuTabsAndPanelsSwitch ()
	{
		// No Build here: only the two tabs, their images and the two sprites are set before
		// ShowMain and ShowDesserts. The stub Resources names each sprite by its path, so the
		// asserts compare paths.
		Scenery.NewScene ("Cooking");
		CookingManager manager = Scenery.Make ("CookingManager").AddComponent<CookingManager> ();
		(manager.tatlılar, manager.yemekler) = (Scenery.Make ("Desserts"), Scenery.Make ("Mains"));
		(manager.tatlılarButton, manager.yemeklerButton) = (Scenery.Make ("DessertsTab"), Scenery.Make ("MainsTab"));
		manager.tatlılarButton.AddComponent<Image> ();
		manager.yemeklerButton.AddComponent<Image> ();
		(manager.selectedImage, manager.defImage) = (Scenery.Make ("Selected").AddComponent<Image> (), Scenery.Make ("Default").AddComponent<Image> ());
		(manager.selectedImage.sprite, manager.defImage.sprite) = (Resources.Load<Sprite> ("tab/selected"), Resources.Load<Sprite> ("tab/default"));
		manager.ShowMain ();
		Assert.Equal ("tab/selected", manager.yemeklerButton.GetComponent<Image> ().sprite.name);
		Assert.Equal ("tab/default", manager.tatlılarButton.GetComponent<Image> ().sprite.name);
		Assert.False (manager.tatlılar.activeSelf);
		manager.ShowDesserts ();
		Assert.Equal ("tab/selected", manager.tatlılarButton.GetComponent<Image> ().sprite.name);
		Assert.True (manager.tatlılar.activeSelf);
		Assert.False (manager.yemekler.activeSelf);

		// Each panel setter sets its panel's active state from its argument.
		CanvasManager canvas = manager.gameObject.AddComponent<CanvasManager> ();
		(canvas.dessertOrMainDishPanel, canvas.dessertPanel, canvas.mainDishPanel) = (Scenery.Make ("Choice"), Scenery.Make ("DessertPanel"), Scenery.Make ("MainPanel"));
		canvas.ChangeDessertOrMainDishPanel (false);
		canvas.ChangeDessertPanel (false);
		canvas.ChangeMainDishPanel (true);
		Assert.False (canvas.dessertOrMainDishPanel.activeSelf || canvas.dessertPanel.activeSelf);
		Assert.True (canvas.mainDishPanel.activeSelf);
	}
}
