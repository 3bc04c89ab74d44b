/*
 * Runs a drag-and-drop building scene. Each frame, RayCheck reads the pointer and picks up the
 * sprite under it, and Update makes that sprite follow the pointer. On release, the sprite either
 * snaps into its matching slot, mixes its color into the palette, or tweens back to where it was
 * picked up. The flags objectOnMove, objectOnReset, brushPickedUp and disableInput decide which
 * input branch runs, and the iTween callbacks ActivateColliderOfCurrentObject and Res clear them
 * once animations end. Every successful placement starts Check, which ends the stage once eight
 * tools are in place.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class DogHouseManager : MonoBehaviour {

    /// <summary>
    /// BackToMenu uses this to load scene index 1.
    /// </summary>
    public LoadingScreen loadingCanvas;

	Vector3 fp; //first finger position
    Vector3 lp; //last finger position

    public int numberOfConstructionItem;
    public int itemCounter;

    /// <summary>
    /// Hidden until Check sees all eight tools placed.
    /// </summary>
    public GameObject restartbutton;

    int phase;

    GameObject objectTaken;

	int handItem=0;

	bool getPaintingItems;

	Vector3 paintingItemsStartPos;
	Vector3 paintingItemsLastPos;

	float lerpTimer; //For timer

	public Transform paintingItems;

	/// <summary>
	/// Input.mousePosition is in screen pixels, so this is the pixel distance the pointer must
	/// travel between two paint strokes.
	/// </summary>
	float moveThreshold = 5f;
	float paintCounter;
	/// <summary>
	/// Counts paint strokes; it is only ever incremented.
	/// </summary>
	float paintCount;

    public TutorialManager tutorialManager;

    /// <summary>
    /// ActivateColliders walks parts and bluePrints with the same index, so bluePrints needs at
    /// least as many entries as parts.
    /// </summary>
    public List<GameObject> parts;
    public List<GameObject> bluePrints;

    /// <summary>
    /// True while currentObject follows the pointer; blocks new pickups.
    /// </summary>
    public bool objectOnMove;
    /// <summary>
    /// True while a rejected object tweens home; blocks pickups and releases until
    /// ActivateColliderOfCurrentObject clears it.
    /// </summary>
    public bool objectOnReset;
    public bool brushPickedUp;
    /// <summary>
    /// Blocks only new pickups; set while the color equipment moves in at the end.
    /// </summary>
    public bool disableInput;

    /// <summary>
    /// World position at pickup, and the target of every return tween.
    /// </summary>
    Vector3 objectStartPoint;

    public GameObject currentObject;

    public GameObject colorPalet;
    public GameObject brush;
    public GameObject colorEqu;
    /// <summary>
    /// Counts successful placements; Check compares it against exactly 8.
    /// </summary>
    int numberOfToolsInserted;

    public SoundManager soundManager;

    public GoogleAnalyticsV3 googleAnalytics;
    // Use this for initialization
    void Start () {
        tutorialManager.GetComponent<TutorialManager>();
        tutorialManager.ShowTutorial(0);
        

        // The scene must contain an object named "GAv3" carrying this component, or GetComponent
        // is called on null and throws.
        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);
        

    }
	
	// Update is called once per frame
	void Update () {

		RayCheck ();

        if (objectOnMove)
        {
            // The Vector2 converts to a Vector3 with z = 0, so a dragged object is flattened onto
            // the z = 0 plane.
            currentObject.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        }
    }

	void RayCheck(){

        // Pickup only starts when nothing is being dragged or returning and input is enabled.
        if (Input.GetMouseButtonDown(0) && !objectOnMove && !objectOnReset && !disableInput)
        {
            Vector2 touchPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            // A zero-length ray with zero direction acts as a point query: it hits whichever
            // collider contains touchPos.
            RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero, 0);

            // Blueprints and palette objects cannot be dragged; the palette is only sampled by a
            // held brush below.
            if (hit && hit.collider != null && hit.collider.tag != "blueprint" && !hit.collider.GetComponent<PaletteObject>())
            {
                tutorialManager.PassTutorial();

                currentObject = hit.transform.gameObject;

                // Draws the dragged sprite above everything else until it is placed or returned.
                currentObject.GetComponent<SpriteRenderer>().sortingOrder = 1000;

                // The object's own colliders are switched off so that the release raycast hits
                // what lies beneath it rather than the object itself.
                if (currentObject.GetComponent<BoxCollider2D>())
                {
                    currentObject.GetComponent<BoxCollider2D>().enabled = false;
                }

                if (currentObject.GetComponent<PolygonCollider2D>())
                {
                    currentObject.GetComponent<PolygonCollider2D>().enabled = false;
                }

                objectStartPoint = currentObject.transform.position;

                objectOnMove = true;

                if (currentObject.GetComponent<BrushObject>())
                {
                    brushPickedUp = true;
                }
                else
                {
                    brushPickedUp = false;
                }
            }

        }
        else if (Input.GetMouseButtonUp(0) && objectOnMove && !objectOnReset)
        {
            // A color object dropped within 3 world units of its target mixes into the palette.
            // The +2 is undone by PaletteObject.SetColor, so color 1 arrives there as 1.
            if (currentObject.GetComponent<ColorObject>() && Vector3.Distance(currentObject.transform.position, currentObject.GetComponent<toolTargetScript>().targetPosition.position) < 3f)
            {
                colorPalet.GetComponent<PaletteObject>().SetColor(2 + currentObject.GetComponent<ColorObject>().color);
                objectOnMove = false;
                objectOnReset = true;

                // When the tween finishes, iTween calls ActivateColliderOfCurrentObject on this
                // object, which restores the colliders and clears objectOnReset.
                iTween.MoveTo(currentObject, iTween.Hash("x", objectStartPoint.x, "y", objectStartPoint.y, "z", objectStartPoint.z, "time", 2, "oncomplete", "ActivateColliderOfCurrentObject", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeInOutExpo, "speed", 10.0f));
            }
            else
            {

                // Objects without a toolTargetScript can never be placed; they always return.
                if (currentObject.GetComponent<toolTargetScript>())
                {
                    Vector2 touchPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
                    RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero, 0);
                    if (hit && hit.collider != null)
                    {
                        // A slot matches a tool by GameObject name alone.
                        if (currentObject.gameObject.name == hit.collider.gameObject.name)
                        {
                            soundManager.PlaySound(1);

                            if (hit.collider.gameObject.GetComponent<ToolFlag>())
                            {
                                // A ToolFlag slot accepts only once. After it is filled, later
                                // drops of the same name bounce back.
                                if (hit.collider.gameObject.GetComponent<ToolFlag>().avalaible)
                                {
                                    hit.collider.gameObject.GetComponent<ToolFlag>().avalaible = false;

                                    numberOfToolsInserted++;
                                    objectOnMove = false;

                                    // There is no oncomplete callback here, so the colliders stay
                                    // disabled and a placed tool cannot be picked up again.
                                    iTween.MoveTo(currentObject, hit.collider.gameObject.transform.position, 2);

                                    // Each placement starts its own Check.
                                    StartCoroutine(Check());

                                    currentObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
                                }
                                else
                                {
                                    objectOnReset = true;

                                    objectOnMove = false;

                                    iTween.MoveTo(currentObject, iTween.Hash("x", objectStartPoint.x, "y", objectStartPoint.y, "z", objectStartPoint.z, "time", 2, "oncomplete", "ActivateColliderOfCurrentObject", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeInOutExpo, "speed", 10.0f));
                                }
                            }
                            else
                            {
                                numberOfToolsInserted++;
                                objectOnMove = false;

                                // Without a ToolFlag, the tool moves to its own targetPosition and
                                // rotates to targetRotation instead of the hit collider's
                                // position.
                                iTween.MoveTo(currentObject, currentObject.GetComponent<toolTargetScript>().targetPosition.position, 2);

                                iTween.RotateTo(currentObject, currentObject.GetComponent<toolTargetScript>().targetRotation, 1f);

                                StartCoroutine(Check());

                                currentObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
                            }
                        }
                        else
                        {
                            // Name mismatch: a dropped brush stops painting, and the object
                            // returns home.
                            if (currentObject.GetComponent<BrushObject>())
                            {
                                brushPickedUp = false;
                            }

                            objectOnReset = true;

                            objectOnMove = false;

                            iTween.MoveTo(currentObject, iTween.Hash("x", objectStartPoint.x, "y", objectStartPoint.y, "z", objectStartPoint.z, "time", 2, "oncomplete", "ActivateColliderOfCurrentObject", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeInOutExpo, "speed", 10.0f));
                        }

                    }
                    else
                    {
                        if (currentObject.GetComponent<BrushObject>())
                        {
                            brushPickedUp = false;
                        }

                        objectOnReset = true;

                        objectOnMove = false;

                        iTween.MoveTo(currentObject, iTween.Hash("x", objectStartPoint.x, "y", objectStartPoint.y, "z", objectStartPoint.z, "time", 2, "oncomplete", "ActivateColliderOfCurrentObject", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeInOutExpo, "speed", 10.0f));
                    }
                }
                else
                {
                    if (currentObject.GetComponent<BrushObject>())
                    {
                        brushPickedUp = false;
                    }

                    objectOnReset = true;

                    objectOnMove = false;

                    iTween.MoveTo(currentObject, iTween.Hash("x", objectStartPoint.x, "y", objectStartPoint.y, "z", objectStartPoint.z, "time", 2, "oncomplete", "ActivateColliderOfCurrentObject", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeInOutExpo, "speed", 10.0f));
                }
            }

        }

        // Independent of the pickup and release branches above, so painting runs on every frame
        // the button is held while a brush is in hand.
        if (Input.GetMouseButton(0) && brushPickedUp)
        {
            Vector2 touchPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero, 0);

            if (hit && hit.collider != null)
            {
                if (hit.collider.gameObject.GetComponent<PaletteObject>())
                {
                    // Loads the palette's current color into the brush.
                    currentObject.GetComponent<BrushObject>().SetColor(hit.collider.gameObject.GetComponent<PaletteObject>().GetColor());
                }
                else if (hit.collider.gameObject.GetComponent<ConstructionItem>())
                {
					Debug.Log(1);
					// lp is compared with fp, the pointer position of the last stroke; before any
					// stroke fp is the zero vector.
					lp = Input.mousePosition; //mouse position

					//paints only after the finger has moved far enough
					if (Mathf.Abs(Vector3.Distance(fp, lp)) >= moveThreshold)
					{
						paintCount+=1;
						hit.collider.gameObject.GetComponent<ConstructionItem>().SetColor(currentObject.GetComponent<BrushObject>().GetColor());

						fp = Input.mousePosition;
						lp = fp;
					}
                }
            }
        }
    }

    /// <summary>
    /// The oncomplete target of every return tween. It lowers the sprite back to order 0, lets
    /// input resume, and re-enables the colliders so the object can be dragged again.
    /// </summary>
    void ActivateColliderOfCurrentObject()
    {
        currentObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
        objectOnReset = false;

        if (currentObject.GetComponent<BoxCollider2D>())
        {
            currentObject.GetComponent<BoxCollider2D>().enabled = true;
        }

        if (currentObject.GetComponent<PolygonCollider2D>())
        {
            currentObject.GetComponent<PolygonCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Used at stage end. It makes every part clickable and switches off the blueprint colliders so
    /// they no longer catch raycasts.
    /// </summary>
    void ActivateColliders()
    {
        for (int i = 0; i < parts.Count; i++)
        {
            if (parts[i].GetComponent<BoxCollider2D>())
            {
                parts[i].GetComponent<BoxCollider2D>().enabled = true;
            }

            if (parts[i].GetComponent<PolygonCollider2D>())
            {
                parts[i].GetComponent<PolygonCollider2D>().enabled = true;
            }

            if (bluePrints[i].GetComponent<BoxCollider2D>())
            {
                bluePrints[i].GetComponent<BoxCollider2D>().enabled = false;
            }

            if (bluePrints[i].GetComponent<PolygonCollider2D>())
            {
                bluePrints[i].GetComponent<PolygonCollider2D>().enabled = false;
            }
        }
    }

    IEnumerator Check()
    {
        // The wait lets the placement tween (2 seconds) finish before the count is tested.
        yield return new WaitForSeconds(4);

        if(numberOfToolsInserted == 8)
        {
            disableInput = true;

            // Moves colorEqu to (3.7, -2.5, 0) while input is blocked; Res re-enables input when
            // the tween ends.
            iTween.MoveTo(colorEqu, iTween.Hash("x", 3.7, "y", -2.5,"z",0, "time", 2, "oncomplete", "Res", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeInOutExpo, "speed", 10.0f));

            ActivateColliders();

            restartbutton.SetActive(true);
        }
    }

    /// <summary>
    /// iTween oncomplete callback for the colorEqu tween.
    /// </summary>
    public void Res()
    {      
	        disableInput = false;
    }


    public void BackToMenu()
    {
    	// Stores 6 under "lastgame" before loading scene index 1.
    	PlayerPrefs.SetInt("lastgame",6);
            loadingCanvas.GetComponent<LoadingScreen>().Load(1);
    }

    void OnApplicationPause()
    {
        // On pause, both stored keys are overwritten with -1.
        PlayerPrefs.SetInt("lastgame", -1);
        PlayerPrefs.SetInt("karakter", -1);
        Debug.Log("lastgame "+PlayerPrefs.GetInt("lastgame"));
        Debug.Log("karakter " + PlayerPrefs.GetInt("karakter"));
    }
}
