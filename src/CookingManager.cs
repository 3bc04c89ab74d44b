/*
 * Runs a drag-and-drop cooking minigame for one recipe at a time. CookFood resets the scene, hides
 * the previous recipe's ingredients, lays out the new ones and sets currentObjectType to the first
 * required ingredient id. Each frame Update calls RayCheck, which picks up only the object whose
 * TypeScript type matches currentObjectType, drags it, and on release over the bowl (type 150)
 * tweens it to a pour point. The tween's oncomplete calls FinalizeIgredient, which animates the
 * ingredient and advances currentIngredientIndex and currentObjectType through
 * UpdateIngredientAndBowl. After the last ingredient comes a mixer stage (type 105) counted in
 * CheckMixture, then dragging the bowl onto the cooker (type 180), a 20-second timer in Update,
 * and FinalPhase; shared flags such as objectOnMove, objectOnReset, blendMixture and dragMixture
 * gate which input branch applies at each point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CookingManager : MonoBehaviour {


   
   
    /// <summary>
    /// -1 means no recipe has been chosen yet; CookFood checks for it before hiding the previous
    /// recipe's ingredients, and every other lookup into recepis needs a valid index.
    /// </summary>
    [HideInInspector]
    public int currentRecepi = -1;
    /// <summary>
    /// CookFood slides this panel to mainPanelOffPos and FinalPhase slides it back to
    /// mainPanelStartPos.
    /// </summary>
    public GameObject mainPanel;
    /// <summary>
    /// CookFood moves this panel to mainPanelStartPos, the point the main panel leaves, and
    /// FinalPhase returns it to malzemelerPanelStartPos.
    /// </summary>
    public GameObject ingredientsPanel;
    public GameObject loadingCanvas;
    public Transform mainPanelStartPos;
    public Transform mainPanelOffPos;
    public Transform malzemelerPanelStartPos;
    public Transform malzemelerPanelOffPos;
    /// <summary>
    /// Disabled in CookFood; KrepAnimationDelay and YumurtaAnimationDelay give it a controller
    /// loaded from Resources and enable it again.
    /// </summary>
    public Animator bowlAnimator;

    /// <summary>
    /// Used as a Resources folder prefix: bowl and pan sprites load as recepiName + "/" + step, so
    /// recipe 0 starts with "Waffle/0".
    /// </summary>
    public string recepiName;
    /// <summary>
    /// The TypeScript type the player must pick up next: an ingredient id from 110 to 129, 105
    /// during the mixer stage, 150 while the bowl must be dragged, and -1 once the mixture has been
    /// placed on the cooker for most recipes.
    /// </summary>
    public int currentObjectType;
    /// <summary>
    /// cooker points at owen for recipes 0 to 3 and at stove for 4 to 7; both start parked at x -30
    /// and CheckMixture tweens the chosen one to cookerPos.
    /// </summary>
    public GameObject currentObject, mixer, stove, owen,cooker;
    /// <summary>
    /// Position in the recipe's ingredientsList of the next ingredient to add; it also picks which
    /// ingredientTexts line gets its tick and the step number in sprite paths.
    /// </summary>
    int currentIngredientIndex;

    //pozisyonlar
    public Transform objectStartPosition,ingredientLerpPosition;
    /// <summary>
    /// Pour targets: ids 110 and 113 tilt toward bottleLerpPosition2, the other tilted ids toward
    /// bottleLerpPosition, and the rest move to mainLerpPosition.
    /// </summary>
    public Transform bottleLerpPosition,mainLerpPosition,cookerPos,bottleLerpPosition2;

    // Malzemeler
    public List<RecepiIngredients> recepis;
    /// <summary>
    /// Child order follows the ids: child index is id - 110 throughout this class, so id 123 is
    /// child 13 and id 129 is child 19.
    /// </summary>
    public GameObject ingredientsGameObjects;
    /// <summary>
    /// Layout slots filled from index 0 upward by ActivateIngredients, so there must be at least as
    /// many entries as the longest recipe has ingredients.
    /// </summary>
    public List<Transform> ingredientsPositions;
    // tabaklar 

    public GameObject dessertPlate, mainDishPlate,tatlılar,yemekler,tatlılarButton,yemeklerButton;
    /// <summary>
    /// Only their sprites are used, copied onto the two tab buttons by ShowDesserts and ShowMain.
    /// </summary>
    public Image selectedImage, defImage;

    //bool değişkenleri

    public bool objectOnMove, resetObjectPosition, checkRay, mixtureCompleted;
    public bool updateIngredientOnReset,activateMixer ;
    public bool lerpIngredientToPosition , lerpIngredientRotation;
    public bool ingredientFinalizeFlag;
    /// <summary>
    /// blendMixture marks the mixer stage, blenderPickedUp is set while the mixer is held during
    /// it, and dragMixture is set while the bowl must be carried to the cooker.
    /// </summary>
    public bool blendMixture,blenderPickedUp,dragMixture;
    /// <summary>
    /// True while an object tweens back to its start; RayCheck ignores all pointer input until
    /// ActivateColliderOfCurrentObject clears it.
    /// </summary>
    public bool objectOnReset;
    float lerpRotationValue;
    int phase;
    GameObject objectTaken;
    bool isTaken;
    int handItem;
    int numberOfIngredients, ingredientCounter;

    /// <summary>
    /// Screen-space pointer positions for counting mixer strokes; moveThreshold is in pixels
    /// because Input.mousePosition is.
    /// </summary>
    Vector3 fp, lp;
    float moveThreshold = 5f;
    /// <summary>
    /// mixCounter counts strokes of at least moveThreshold pixels; CheckMixture ends mixing at 50
    /// and CookFood resets it to 0.
    /// </summary>
    int numberOfMix;
    int mixCounter;
    /// <summary>
    /// startTimer runs the cooking countdown in Update; timer holds seconds elapsed and returns to
    /// 0 when it reaches 20.
    /// </summary>
    bool startTimer;
    public float timer;
    public Transform cookerStartPoint;
  

    public TutorialManager tutorialManager;

    /// <summary>
    /// Finished-dish and pan objects; CookFood parks the dishes at y -14 and FinalPhase tweens the
    /// current one up to the plate point.
    /// </summary>
    public GameObject cikoKek,waffle,elmaliKek,sutlac,corba,pilav,krepTava,krep,yumurtaTava,yumurta;
    /// <summary>
    /// Ingredient objects whose default sprites CookFood reloads from Resources each time a recipe
    /// starts.
    /// </summary>
    public GameObject sehriye, pure, bulgur, mercimek, pirinc, un,tereyag;
    /// <summary>
    /// One entry per recipe index; MealCompletedUpdate disables the Button on child 1 and shows
    /// child 0 when that recipe is finished.
    /// </summary>
    public List<GameObject> recepiButtonList;

    int ingredientTextsIndex;
    /// <summary>
    /// Line i lists ingredient i of the current recipe; its child 0 is switched on by
    /// UpdateIngredientAndBowl when that ingredient has been added.
    /// </summary>
    public List<Text> ingredientTexts;
    public SoundManager soundManager;
    public OtherSounds otherSounds;
    /// <summary>
    /// Lets SFXCheck start the looping mixer sound only once per hold; reset when mixing ends or
    /// the mixer is released.
    /// </summary>
    bool sfxFlag=true;

    /// <summary>
    /// Countdown display: saatText shows the seconds left and saatArka's fillAmount grows from 0 to
    /// 1 over the 20 seconds.
    /// </summary>
    public GameObject saat;
    public Image saatArka;
    public Text saatText;
    public GoogleAnalyticsV3 googleAnalytics;
    
    // Use this for initialization

    void Start () {

        // Empties every ingredient line before any recipe is chosen.
        ClearRecepiTexts();
        // Looks up a scene object named "GAv3"; if none exists, Find returns null and GetComponent
        // throws, so the analytics line below never runs.
        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);

    }

    /// <summary>
    /// Blanks all ingredient lines and hides their ticks, whatever the recipe length, so lines left
    /// from a longer earlier recipe do not stay visible.
    /// </summary>
    public void ClearRecepiTexts()
    {
        ingredientTextsIndex = 0;
        for (int i=0;i< ingredientTexts.Count;i++)
        {
            ingredientTexts[i].text = string.Empty;
            ingredientTexts[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Fills ingredientTexts line by line from the current recipe; it needs a valid currentRecepi
    /// and at least as many text lines as ingredients.
    /// </summary>
    public void WriteRecepi()
    {
        for(int i = 0; i < recepis[currentRecepi].ingredientsList.Count; i++)
        {
            string yazi=string.Empty;
            // Maps each ingredient id to its label text; an id outside 110 to 129 leaves the line
            // empty.
            switch(recepis[currentRecepi].ingredientsList[i])
            {

                case 110:
                    yazi = "SÜT";
                    break;
                case 113:
                    yazi = "SIVI YAĞ";
                    break;
                case 111:
                    yazi = "YUMURTA";
                    break;
                case 112:
                    yazi = "UN";
                    break;
                case 114:
                    yazi = "SEKER";
                    break;
                case 115:
                    yazi = "TEREYAĞ";
                    break;
                case 116:
                    yazi = "VANİLYA";
                    break;
                case 117:
                    yazi = "ELMA";
                    break;
                case 118:
                    yazi = "DAMLA ÇİKOLATA";
                    break;
                case 119:
                    yazi = "PİRİNÇ";
                    break;
                case 120:
                    yazi = "TUZ";
                    break;
                case 121:
                    yazi = "KEREVİZ";
                    break;
                case 122:
                    yazi = "KABAK";
                    break;
                case 123:
                    yazi = "KIRMIZI MERCİMEK";
                    break;
                case 124:
                    yazi = "BULGUR";
                    break;
                case 125:
                    yazi = "SUCUK";
                    break;
                case 126:
                    yazi = "KARABİBER";
                    break;
                case 127:
                    yazi = "SEHRİYE";
                    break;
                case 128:
                    yazi = "SALCA";
                    break;
                case 129:
                    yazi = "DOMATES PÜRESİ";
                    break;
            }

            // The text index equals the list index, so line order matches the order ingredients
            // must be added, not their shuffled layout.
            ingredientTexts[i].text = yazi;
        }
    }

	//recepi seçildikten sonra resetleme tipinde işlemler yaptık.
	public void CookFood(int recepiIndex)
    {
        // Stops any running tween on the bowl, such as a Shake, before its position is set
        // directly below.
        iTween.Stop(dessertPlate);
        saatText.text = string.Empty;
        saatArka.fillAmount = 0;
        mixCounter = 0;
        // Panels swap over 8 and 6 seconds, moving the recipe menu away and bringing the
        // ingredient list in.
        iTween.MoveTo(mainPanel, mainPanelOffPos.position, 8f);
        iTween.MoveTo(ingredientsPanel, mainPanelStartPos.position, 6f);
        ClearRecepiTexts();
        blenderPickedUp = false;
        mixtureCompleted = false;
        bowlAnimator.enabled = false;
        // The bowl is re-enabled and re-layered because the Krep and Yumurta coroutines and the
        // cooking phases can hide it or change its sorting order.
        dessertPlate.GetComponent<BoxCollider2D>().enabled=true;
        dessertPlate.GetComponent<SpriteRenderer>().sortingOrder = 0;
        dessertPlate.SetActive(true);
        // Puts the bowl back at (2.29, -5.34), the same point FinalPhase sends finished dishes to.
        dessertPlate.transform.position = new Vector3(2.29f,-5.34f,0);
        // Dishes are parked at y -14, below the play area, until CookingPhase or FinalPhase needs
        // them.
        cikoKek.transform.position = new Vector3(0, -14, 0);    
        waffle.transform.position = new Vector3(0, -14, 0);    
        elmaliKek.transform.position = new Vector3(0, -14, 0);
        krep.transform.position = new Vector3(0, -14, 0);
        krepTava.transform.position = new Vector3(0, -14, 0);
        yumurtaTava.transform.position = new Vector3(0, -14, 0);
        elmaliKek.transform.position = new Vector3(0, -14, 0);
    	sutlac.transform.position = new Vector3(0,-14,0);
        corba.transform.position = new Vector3(0,-14,0);
        pilav.transform.position = new Vector3(0,-14,0);
        // Both cookers are parked at x -30; CheckMixture brings only the one chosen below into
        // view.
        stove.transform.position = new Vector3(-30, 0, 0);
        owen.transform.position = new Vector3(-30, 0, 0);


        // Restores default sprites; tereyag's sprite in particular is swapped by
        // UpdateIngredientAndBowl when id 115 is added.
        tereyag.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("tereyag2");
        yumurta.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Kaplar/yumurta");
        mercimek.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Kaplar/mercimek");
        bulgur.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Kaplar/bulgur");
        pure.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Kaplar/pure");
        sehriye.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Kaplar/arp");
        pirinc.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Kaplar/pirinc");
        un.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Kaplar/un");
        // Resets before anything reads the index, since currentObjectType below and
        // UpdateIngredientAndBowl both rely on it starting at 0.
        currentIngredientIndex = 0;
        // Hides the previous recipe's ingredients, using child index id - 110, before
        // currentRecepi is replaced; on the first call there is nothing to hide.
        if (currentRecepi != -1)
        {
            for (int i=0;i<recepis[currentRecepi].ingredientsList.Count;i++)
            {
                switch (recepis[currentRecepi].ingredientsList[i])
                {

                    case 110:
                        ingredientsGameObjects.transform.GetChild(0).gameObject.SetActive(false);
                        break;
                    case 113:
                        ingredientsGameObjects.transform.GetChild(3).gameObject.SetActive(false);
                        break;
                    case 111:
                        ingredientsGameObjects.transform.GetChild(1).gameObject.SetActive(false);
                        break;
                    case 112:
                        ingredientsGameObjects.transform.GetChild(2).gameObject.SetActive(false);
                        break;
                    case 114:
                        ingredientsGameObjects.transform.GetChild(4).gameObject.SetActive(false);
                        break;
                    case 115:
                        ingredientsGameObjects.transform.GetChild(5).gameObject.SetActive(false);
                        break;
                    case 116:
                        ingredientsGameObjects.transform.GetChild(6).gameObject.SetActive(false);
                        break;
                    case 117:
                        ingredientsGameObjects.transform.GetChild(7).gameObject.SetActive(false);
                        break;
                    case 118:
                        ingredientsGameObjects.transform.GetChild(8).gameObject.SetActive(false);
                        break;
                    case 119:
                        ingredientsGameObjects.transform.GetChild(9).gameObject.SetActive(false);
                        break;
                    case 120:
                        ingredientsGameObjects.transform.GetChild(10).gameObject.SetActive(false);
                        break;
                    case 121:
                        ingredientsGameObjects.transform.GetChild(11).gameObject.SetActive(false);
                        break;
                    case 122:
                        ingredientsGameObjects.transform.GetChild(12).gameObject.SetActive(false);
                        break;
                    case 123:
                        ingredientsGameObjects.transform.GetChild(13).gameObject.SetActive(false);
                        break;
                    case 124:
                        ingredientsGameObjects.transform.GetChild(14).gameObject.SetActive(false);
                        break;
                    case 125:
                        ingredientsGameObjects.transform.GetChild(15).gameObject.SetActive(false);
                        break;
                    case 126:
                        ingredientsGameObjects.transform.GetChild(16).gameObject.SetActive(false);
                        break;
                    case 127:
                        ingredientsGameObjects.transform.GetChild(17).gameObject.SetActive(false);
                        break;
                    case 128:
                        ingredientsGameObjects.transform.GetChild(18).gameObject.SetActive(false);
                        break;
                    case 129:
                        ingredientsGameObjects.transform.GetChild(19).gameObject.SetActive(false);
                        break;
                }

            }
        }
        // Must change after the hiding loop, which reads the old recipe, and before WriteRecepi,
        // which reads the new one.
        currentRecepi = recepiIndex;
        WriteRecepi();
        // Recipes 0 to 3 use owen, with its animator turned off and its sprite reset to "mikro/1";
        // recipes 4 to 7 use stove.
        if (recepiIndex < 4)
        {
            cooker = owen;
            cooker.GetComponent<Animator>().enabled = false;
            cooker.GetComponent<SpriteRenderer>().sprite =  Resources.Load<Sprite>("mikro/1");
            switch (recepiIndex)
            {
                case 0:
                    recepiName = "Waffle";
                    break;
                case 1:
                    recepiName = "ElmaliKek";
                    break;
                case 2:
                    recepiName = "CikoKek";
                    break;
                case 3:
                    recepiName = "Sutlac";
                    break;
            }
        }
        else
        {
            cooker = stove;
            switch (recepiIndex)
            {
                case 4:
                    recepiName = "Krep";
                    break;
                case 5:
                    recepiName = "Corba";
                    break;
                case 6:
                    recepiName = "Yumurta";
                    break;
                case 7:
                    recepiName = "Pilav";
                    break;

            }


        }
        // Step 0 of the recipe's sprite set shows the empty bowl.
        dessertPlate.GetComponent<SpriteRenderer>().sprite =Resources.Load<Sprite>(recepiName+"/0");
        // Ingredients are shuffled on screen, but the first required type comes from list order,
        // so the player must find item 0 of the list wherever it landed.
        ActivateIngredients(recepiIndex);
        currentObjectType = recepis[currentRecepi].ingredientsList[currentIngredientIndex];
        checkRay = true;

    }

    /// <summary>
    /// Places each ingredient of the recipe in a slot: id 113 and then id 110 take the first slots
    /// when present, and the rest go in random order. For the list {110, 111, 112, 114}, 110 gets
    /// slot 0 and the other three are shuffled into slots 1 to 3.
    /// </summary>
    void ActivateIngredients(int recepiIndex)
    {
    
        // Works on a copy, since removals here must not change the recipe's own list, which later
        // steps index into.
        List<int> temporaryList = new List<int>(recepis[recepiIndex].ingredientsList);
        // This local shadows the field of the same name, so the field is not changed here.
        int ingredientCounter = 0;

        if (temporaryList.Contains(113))
        {
            SetIngredient(3, ingredientCounter);
            temporaryList.Remove(113);
            ingredientCounter++;
        }
        if (temporaryList.Contains(110))
        {
            SetIngredient(0, ingredientCounter);
            temporaryList.Remove(110);
            ingredientCounter++;
        }
        // The count is taken once because the list shrinks inside the loop.
        int count = temporaryList.Count;
        for (int i=0;i<count;i++)
        {

            // The integer Range excludes its upper bound, so any remaining entry can be drawn,
            // including index 0.
            int recepiListIndex = UnityEngine.Random.Range(0, temporaryList.Count);
            int ingredientIndex = temporaryList[recepiListIndex];
            // Remove deletes the first matching entry, so a duplicated id is placed once per
            // occurrence.
            temporaryList.Remove(ingredientIndex);
            // Ids 110 and 113 have no case here because the two checks above have already removed
            // them.
            switch (ingredientIndex)
            {
                case 111:
                    SetIngredient(1, ingredientCounter);
                    break;  
                case 112:
                    SetIngredient(2, ingredientCounter);
                    break;  
                case 114:
                    SetIngredient(4, ingredientCounter);
                    break;  
                case 115:
                    SetIngredient(5, ingredientCounter);
                    break;  
                case 116:
                    SetIngredient(6, ingredientCounter);
                    break;
                case 117:
                    SetIngredient(7, ingredientCounter);
                    break;  
                case 118:
                    SetIngredient(8, ingredientCounter);
                    break;  
                case 119:
                    SetIngredient(9, ingredientCounter);
                    break;  
                case 120:
                    SetIngredient(10, ingredientCounter);
                    break;  
                case 121:
                    SetIngredient(11, ingredientCounter);
                    break;  
                case 122:
                    SetIngredient(12, ingredientCounter);
                    break;  
                case 123:
                    SetIngredient(13, ingredientCounter);
                    break;  
                case 124:
                    SetIngredient(14, ingredientCounter);
                    break;  
                case 125:
                    SetIngredient(15, ingredientCounter);
                    break;  
                case 126:
                    SetIngredient(16, ingredientCounter);
                    break;  
                case 127:
                    SetIngredient(17, ingredientCounter);
                    break;  
                case 128:
                    SetIngredient(18, ingredientCounter);
                    break;  
                case 129:
                    SetIngredient(19, ingredientCounter);
                    break;
            }
            ingredientCounter++;
        }
    }

    /// <summary>
    /// Activates ingredient child ingredientIndex at slot positionIndex; it also leaves
    /// currentObject pointing at the last one placed until a pick-up replaces it.
    /// </summary>
    void SetIngredient(int ingredientIndex, int positionIndex)
    {
        currentObject = ingredientsGameObjects.transform.GetChild(ingredientIndex).gameObject;
        currentObject.transform.position = ingredientsPositions[positionIndex].position;
        currentObject.GetComponent<BoxCollider2D>().enabled = true;
        // Stops tweens left on the object, such as a return move or a shake, so they do not pull
        // it away from its new slot.
        iTween.Stop(currentObject);
        currentObject.SetActive(true);
    }
	// Update is called once per frame
	void Update () {

        // RayCheck must run before the follow step below, so a pick-up made this frame moves the
        // object at once.
        RayCheck();


        if (objectOnMove)
        {
            // Follows the pointer in world space; building a Vector2 sets z to 0.
            currentObject.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        }
        // Countdown: at timer 7.4 the text shows 20 - 7 = 13 and the fill is 0.37; once timer
        // reaches 20 it stops, resets and calls FinalPhase.
        if(startTimer)
        {
            timer += Time.deltaTime;
            saatText.text = (20 - (int)timer).ToString();
            saatArka.fillAmount = timer/20;
            if (timer >= 20)
            {
                startTimer = false;
                timer = 0;
                FinalPhase();
            }
        }

    }

    /// <summary>
    /// Called by iTween's oncomplete when a pour tween arrives. An object with its own Animator, or
    /// one with a single child, plays a one-second animation first; any other object advances the
    /// recipe and returns home at once.
    /// </summary>
    void FinalizeIgredient()
    {
        if (currentObject.GetComponent<Animator>())
        {
            StartCoroutine(PlayIngredientAnimation());
        }
        else if (currentObject.transform.childCount == 1)
        {
            StartCoroutine(PlayIngredientAnimationFromChildObject());
        }
        else
        {
            UpdateIngredientAndBowl();
            ResetIngredientPosition();
        }
    }

    /// <summary>
    /// Gives the bowl the "krep" animation, then hides the bowl after one second so the pan carries
    /// on.
    /// </summary>
    IEnumerator KrepAnimationDelay()
    {
        RuntimeAnimatorController newController = Resources.Load("krep") as RuntimeAnimatorController;
        bowlAnimator.runtimeAnimatorController = newController;
        bowlAnimator.enabled = true;
        yield return new WaitForSeconds(1f);
        dessertPlate.SetActive(false);

    }

    /// <summary>
    /// Same as KrepAnimationDelay but with the "yumurta" controller.
    /// </summary>
    IEnumerator YumurtaAnimationDelay()
    {
        RuntimeAnimatorController newController = Resources.Load("yumurta") as RuntimeAnimatorController;
        bowlAnimator.runtimeAnimatorController = newController;
        bowlAnimator.enabled = true;
        yield return new WaitForSeconds(1f);
        dessertPlate.SetActive(false);

    }


    /// <summary>
    /// Plays the object's own "play" trigger with a sound chosen by id, waits one second, then
    /// advances the recipe before sending the object home.
    /// </summary>
    IEnumerator PlayIngredientAnimation()
    {
        currentObject.GetComponent<Animator>().enabled = true;
        currentObject.GetComponent<Animator>().SetTrigger("play");
        if(currentObjectType==111)
        {
            soundManager.PlaySound(1);
        }
        else if(currentObjectType==119 || currentObjectType==123 || currentObjectType==124 || currentObjectType==127 || currentObjectType==112)
        {
            soundManager.PlaySound(2);
        }
        yield return new WaitForSeconds(1f);
        // UpdateIngredientAndBowl runs first because it may deactivate the object, and then
        // ResetIngredientPosition skips the return tween.
        UpdateIngredientAndBowl();
        currentObject.GetComponent<Animator>().enabled= false;
        ResetIngredientPosition();
        soundManager.StopSound();

    }

    /// <summary>
    /// Like PlayIngredientAnimation, but the animation lives on child 0, which is shown only while
    /// it plays.
    /// </summary>
    IEnumerator PlayIngredientAnimationFromChildObject()
    {
        
        currentObject.transform.GetChild(0).gameObject.SetActive(true);
        currentObject.transform.GetChild(0).GetComponent<Animator>().enabled = true;
        currentObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger("play");
        if(currentObjectType == 120 || currentObjectType==126 || currentObjectType==114 || currentObjectType==116 || currentObjectType==118)
        {
            soundManager.PlaySound(0);

        }
        else if (currentObjectType == 110 || currentObjectType == 113)
        {
            soundManager.PlaySound(3);
        }
        yield return new WaitForSeconds(1f);
        UpdateIngredientAndBowl();
        currentObject.transform.GetChild(0).gameObject.SetActive(false);
        currentObject.transform.GetChild(0).GetComponent<Animator>().enabled = false;
        ResetIngredientPosition();
        soundManager.StopSound();
    }

    /// <summary>
    /// Tweens an active ingredient back upright and to its pick-up point over two seconds;
    /// objectOnReset blocks input until the oncomplete callback re-enables its collider.
    /// </summary>
    void ResetIngredientPosition()
    {
        if (currentObject.activeSelf == true)
        {
            objectOnReset = true;
             // Undoes the 72 degree tilt given for pouring.
             iTween.RotateTo(currentObject, new Vector3(0, 0, 0), 2);
            iTween.MoveTo(currentObject, iTween.Hash("x", objectStartPosition.position.x, "y", objectStartPosition.position.y, "z", objectStartPosition.position.z, "time", 2, "oncomplete", "ActivateColliderOfCurrentObject", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear, "speed", 100));

        }

    }

    /// <summary>
    /// Handles pointer input in three exclusive phases: pressing picks up the required object,
    /// holding rubs the held mixer over the bowl during mixing, and releasing decides where the
    /// carried object goes.
    /// </summary>
    private void RayCheck()
    {
        // A new pick-up is allowed only when nothing is carried and no return tween is running.
        if(Input.GetMouseButtonDown(0)  && !objectOnMove && !objectOnReset)
        {
            var v2 = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            
            // A zero-length ray at the pointer's world point returns whichever 2D collider lies
            // under it.
            RaycastHit2D hit = Physics2D.Raycast(v2, Vector2.zero, 0f);

            if (hit.collider != null && hit.collider)
            {
                if (hit.collider.gameObject.GetComponent<TypeScript>())
                {
                    int tempType = hit.collider.gameObject.GetComponent<TypeScript>().type;
                    // Only the object whose type matches the current step can be lifted; any other
                    // object plays sound 9 and shakes the expected object as a hint.
                    if (tempType == currentObjectType)
                    {
                        if(!resetObjectPosition)
                        {
                            currentObject = hit.collider.gameObject;
                            // Sorting order 1000 draws the carried object above everything;
                            // disabling its collider lets the drop raycast see what lies beneath
                            // instead of the object itself.
                            currentObject.GetComponent<SpriteRenderer>().sortingOrder = 1000;
                            currentObject.GetComponent<BoxCollider2D>().enabled = false;
                            objectStartPosition.position = currentObject.transform.position;
                            checkRay = false;
                            objectOnMove = true;
                            // The mixer (105) counts as picked up only during the mixer stage, and
                            // picking up the bowl (150) starts its drag to the cooker.
                            if (tempType == 105 && blendMixture)
                            {
                                blenderPickedUp = true;
                                objectOnMove = true;
                            }
                            else if(tempType==150)
                            {
                                objectOnMove = true;
                                dragMixture = true;
                            }

                        }
                        
                       




                    }
                    else
                    {
                        soundManager.PlaySound(9);
                        Shake();

                    }


                }
            }

        }
        else if(Input.GetMouseButton(0) && objectOnMove && !objectOnReset)
        {
            if(blendMixture)
            {
                var v2 = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
                RaycastHit2D hit = Physics2D.Raycast(v2, Vector2.zero, 0f);
                if (hit.collider != null && hit.collider != null)
                {
                    if (hit.collider.gameObject.GetComponent<TypeScript>())
                    {
                        int tempType = hit.collider.gameObject.GetComponent<TypeScript>().type;
                        if (tempType == 150 && blenderPickedUp)
                        {
                            // Starts the looping mixer sound on the first frame over the bowl, not
                            // every frame.
                            if(sfxFlag)
                            {
                                sfxFlag = false;
                                SFXCheck();
                            }

                            lp = Input.mousePosition;
                            if (Mathf.Abs(Vector3.Distance(fp, lp)) >= moveThreshold)
                            {
                                // Resets the reference point so the next stroke is measured from
                                // here.
                                fp = Input.mousePosition;
                                lp = fp;
                                mixCounter++;
                            
                                CheckMixture();

                            }
                        }
                    }
                }
            }


        }
        else if(Input.GetMouseButtonUp(0) && objectOnMove && !objectOnReset)
        {


            if (objectOnMove)
            {
                
                var v2 = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);

                RaycastHit2D hit = Physics2D.Raycast(v2, Vector2.zero, 0f);

                if (hit.collider != null && hit.collider)
                {
                    if (hit.collider.gameObject.GetComponent<TypeScript>())
                    {
                        int tempType = hit.collider.gameObject.GetComponent<TypeScript>().type;
                        // An ingredient dropped on the bowl before the mixer stage is poured; the
                        // tween's oncomplete hands over to FinalizeIgredient.
                        if (tempType==150 && !mixtureCompleted)
                        {

                            Debug.Log(1);
                            objectOnMove = false;
                            // Ids in this list are tilted 72 degrees and poured from a bottle
                            // position; any other id moves flat to mainLerpPosition.
                            if (currentObjectType == 110 || currentObjectType == 113 || currentObjectType == 114 || currentObjectType == 116 || currentObjectType == 118 || currentObjectType == 120 ||  currentObjectType == 126 || currentObjectType == 128 || currentObjectType == 126)
                            {

                                if (currentObjectType == 110 || currentObjectType == 113)
                                {
                                  
                                    iTween.RotateTo(currentObject, new Vector3(0, 0, 72), 2);
                                    iTween.MoveTo(currentObject, iTween.Hash("x", bottleLerpPosition2.position.x, "y", bottleLerpPosition2.position.y, "z", bottleLerpPosition2.position.z, "oncomplete", "FinalizeIgredient", "oncompletetarget", gameObject,"easetype",iTween.EaseType.linear,"speed",20));
                                }
                                else
                                {
                                    iTween.RotateTo(currentObject, new Vector3(0, 0, 72), 2);
                                    iTween.MoveTo(currentObject, iTween.Hash("x", bottleLerpPosition.position.x, "y", bottleLerpPosition.position.y, "z", bottleLerpPosition.position.z, "oncomplete", "FinalizeIgredient", "oncompletetarget", gameObject,"easetype",iTween.EaseType.linear,"speed",20));
                                }

                            }
                            else
                            {  
                                iTween.MoveTo(currentObject, iTween.Hash("x", mainLerpPosition.position.x, "y", mainLerpPosition.position.y, "z", mainLerpPosition.position.z, "oncomplete", "FinalizeIgredient", "oncompletetarget", gameObject,"easetype",iTween.EaseType.linear,"speed",20));

                            }
                        }
                        else if(tempType == 180 && dragMixture)
                        {
                            if(cooker.GetComponent<Animator>())
                            {
                                cooker.GetComponent<Animator>().enabled = true;
                            }

                            // Recipe 4 moves the bowl to krepTava's child 0 and hands the bowl
                            // animation to KrepAnimationDelay before cooking starts.
                            if (currentRecepi == 4)
                            {

                                dessertPlate.transform.position = krepTava.transform.GetChild(0).transform.position;
                                objectOnMove = false;
                                dragMixture = false;
                                currentObjectType = -1;
                                StartCoroutine(KrepAnimationDelay());
                                CookingPhase();

                            }
                            else if (currentRecepi == 6)
                            {
                                dessertPlate.transform.position = yumurtaTava.transform.GetChild(0).transform.position;
                                objectOnMove = false;
                                soundManager.GetComponent<AudioSource>().loop = false;
                                soundManager.StopSound();
                                dragMixture = false;
                                StartCoroutine(YumurtaAnimationDelay());
                                CookingPhase();
                            }
                            else
                            {
                                objectOnMove = false;
                                dragMixture = false;
                                currentObjectType = -1;
                                dessertPlate.GetComponent<SpriteRenderer>().sortingOrder = 0;
                                dessertPlate.transform.position = cooker.transform.GetChild(0).transform.position;
                                CookingPhase();

                            }

                        }
                        else if(tempType==180 && currentRecepi==6)
                        {
                            objectOnMove = false;
                            iTween.MoveTo(currentObject, iTween.Hash("x", yumurtaTava.transform.GetChild(0).transform.position.x, "y", yumurtaTava.transform.GetChild(0).transform.position.y, "z", yumurtaTava.transform.GetChild(0).transform.position.z, "oncomplete", "FinalizeIgredient", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear, "speed", 100));
                        }
                        else
                        {


                            objectOnMove = false;
                            objectOnReset = true;
                            iTween.MoveTo(currentObject, iTween.Hash("x", objectStartPosition.position.x, "y", objectStartPosition.position.y, "z", objectStartPosition.position.z, "oncomplete", "ActivateColliderOfCurrentObject", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear, "speed", 100));
                        }
                    }

                }
                else
                {
                    objectOnMove = false;
                    objectOnReset = true;
                    iTween.MoveTo(currentObject, iTween.Hash("x", objectStartPosition.position.x, "y", objectStartPosition.position.y, "z", objectStartPosition.position.z, "oncomplete", "ActivateColliderOfCurrentObject", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear, "speed", 100));

                }


                // Releasing the mixer always returns it and stops its loop, overriding the
                // branches above; sfxFlag is reset so the next hold restarts the sound.
                if (currentObjectType == 105)
                {
                    sfxFlag = true;
                    soundManager.GetComponent<AudioSource>().loop = false;
                    soundManager.StopSound();
                    blenderPickedUp = false;
                    objectOnMove = false;
                    objectOnReset = true;
                    iTween.MoveTo(currentObject, iTween.Hash("x", objectStartPosition.position.x, "y", objectStartPosition.position.y, "z", objectStartPosition.position.z, "oncomplete", "ActivateColliderOfCurrentObject", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear, "speed", 100));

                }

            }


        }

    }

    /// <summary>
    /// Picks the looping mixer sound: 6 for recipe 6, 7 for all others.
    /// </summary>
    void SFXCheck()
    {

        if(currentRecepi==6)
        {
            soundManager.PlaySound(6);
        }
        else
        {
            soundManager.PlaySound(7);
        }
        soundManager.GetComponent<AudioSource>().loop = true;
    }
    /// <summary>
    /// iTween oncomplete target for return tweens: it ends the reset lock and makes currentObject
    /// clickable and normally layered again.
    /// </summary>
    void ActivateColliderOfCurrentObject()
    {
        objectOnReset = false;
        currentObject.GetComponent<BoxCollider2D>().enabled = true;
        currentObject.GetComponent<SpriteRenderer>().sortingOrder = 0 ;

    }

    /// <summary>
    /// Runs after each ingredient is added: it hides ids 111, 117, 121, 122 and 125, swaps
    /// tereyag's sprite, ticks the ingredient's line and picks the next required type.
    /// </summary>
    void UpdateIngredientAndBowl()
    {
        if (currentObjectType == 111 || currentObjectType == 117 || currentObjectType == 121 || currentObjectType == 122 || currentObjectType == 125)
        {
            Debug.Log(1);
            objectOnReset = false;
            currentObject.SetActive(false);
        }
        if(currentObjectType==115)
        {
            currentObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("tereyag");
        }
        ingredientTexts[currentIngredientIndex].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        
        currentIngredientIndex++;

        // Recipe 6 follows a fixed order: after ingredient 1 comes the mixer, after 2 the pan
        // shows sprite 8 and waits for id 125, after 3 the pan shows sprite 9 and the bowl drag
        // begins.
        if(currentRecepi==6)
        {
            if(currentIngredientIndex==1)
            {
                mixer.GetComponent<BoxCollider2D>().enabled = true;
                mixtureCompleted = true;
                currentObjectType = 105;
                blendMixture = true;
                dessertPlate.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(recepiName + "/" + currentIngredientIndex);
            }
            else if(currentIngredientIndex == 2)
            {
                yumurtaTava.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(recepiName + "/" + 8);
                currentObjectType = 125;
            }
            else if(currentIngredientIndex==3)
            {
                yumurtaTava.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(recepiName + "/" + 9);
                dragMixture = true;
                currentObjectType = 150;
            }
        }
        else
        {
            // For a four-ingredient recipe the index reaches 4 after the last pour, so the bowl
            // shows step 4 and the mixer (105) becomes the required object.
            if (currentIngredientIndex == recepis[currentRecepi].ingredientsList.Count)
            {
                mixer.GetComponent<BoxCollider2D>().enabled = true;
                mixtureCompleted = true;
                currentObjectType = 105;
                dessertPlate.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(recepiName + "/" + currentIngredientIndex);
                blendMixture = true;
            }
            else
            {
                // Otherwise the bowl shows the step just reached and the next list entry becomes
                // the required id.
                dessertPlate.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(recepiName + "/" + currentIngredientIndex);
                currentObjectType = recepis[currentRecepi].ingredientsList[currentIngredientIndex];
            }
        }

    }




    /// <summary>
    /// Finishes mixing at 50 strokes: stops the loop, tweens the cooker in over two seconds and
    /// makes the bowl (150) the next required object. For a four-ingredient recipe the index goes
    /// from 4 to 5 and the bowl shows step 5.
    /// </summary>
    void CheckMixture()
    {
        if(mixCounter>=50)
        {
            sfxFlag = true;
            soundManager.GetComponent<AudioSource>().loop = false;
            soundManager.StopSound();
            if (currentRecepi==4)
            {
                // Recipe 4's pan is placed on the stove's child 0 and parented to the cooker, so
                // it rides the cooker's tween.
                krepTava.transform.position = stove.transform.GetChild(0).transform.position;
                krepTava.transform.SetParent(cooker.transform);
            }
            iTween.MoveTo(cooker, cookerPos.position, 2f);
            blendMixture = false;
            if (currentRecepi != 6)
            {
                currentIngredientIndex++;
            }

            dessertPlate.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(recepiName + "/" + currentIngredientIndex);
            currentObjectType = 150;
            // Recipe 6 instead shows bowl step 2 and requires list entry currentIngredientIndex,
            // still 1 here, while its pan is attached to the stove.
            if(currentRecepi==6)
            {
                dessertPlate.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(recepiName + "/" + 2);
                currentObjectType = recepis[currentRecepi].ingredientsList[currentIngredientIndex];
                yumurtaTava.transform.position = stove.transform.GetChild(0).transform.position;
                yumurtaTava.transform.SetParent(cooker.transform);
            }

        }


    }

    /// <summary>
    /// Sets up the cooking view for the current recipe, starts the 20-second timer and plays sound
    /// 4 on loop until FinalPhase turns looping off.
    /// </summary>
    void CookingPhase()
    {
        switch(currentRecepi)
        {
            // Recipes 1 and 2 hide the bowl and show the cake object at its spot; recipes 0, 3, 5
            // and 7 need no change here.
            case 1:
                dessertPlate.SetActive(false);
                elmaliKek.transform.position = dessertPlate.transform.position;
                elmaliKek.SetActive(true);
                break;
            case 2:
                dessertPlate.SetActive(false);
                cikoKek.transform.position = dessertPlate.transform.position;
                cikoKek.SetActive(true);
                break;
            case 4:
                krepTava.GetComponent<Animator>().enabled = true;
                otherSounds.PlaySound(1);
                break;
            case 6:
                yumurtaTava.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(recepiName + "/" + 10);
                otherSounds.PlaySound(1);
                break;
        }

        startTimer = true;
        soundManager.GetComponent<AudioSource>().loop = true;
        soundManager.PlaySound(4);

    }
    /// <summary>
    /// Called from Update when the timer reaches 20: plays sound 5, marks the recipe done, tweens
    /// the finished dish to (2.29, -5.34) over two seconds and brings both panels back over four.
    /// </summary>
    void FinalPhase()
    {
        otherSounds.StopSound();
        soundManager.GetComponent<AudioSource>().loop = false;
        soundManager.PlaySound(5);

        MealCompletedUpdate();
        switch (currentRecepi)
        {
            case 0:
                dessertPlate.SetActive(false);
                iTween.MoveTo(waffle, iTween.Hash("x",2.29,"y",-5.34,"z",0, "time", 2));
                break;
            case 1:
                elmaliKek.GetComponent<SpriteRenderer>().sortingOrder = 100;
                iTween.MoveTo(elmaliKek, iTween.Hash("x", 2.29, "y", -5.34, "z", 0, "time", 2));
                break;
            case 2:
                cikoKek.GetComponent<SpriteRenderer>().sortingOrder = 100;
                iTween.MoveTo(cikoKek, iTween.Hash("x", 2.29, "y", -5.34, "z", 0, "time", 2));
                break;
            case 3:
                dessertPlate.SetActive(false);
                iTween.MoveTo(sutlac, iTween.Hash("x",2.29,"y",-5.34,"z",0, "time", 2));
                break;
            case 4:
                // Detaches the pan from the cooker so later cooker moves leave it behind.
                krepTava.transform.SetParent(null);
                krepTava.GetComponent<Animator>().enabled = false;
                krepTava.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("krep_1");
              
                krep.GetComponent<SpriteRenderer>().sortingOrder = 100;
                iTween.MoveTo(krep, iTween.Hash("x", 2.29, "y", -5.34, "z", 0, "time", 2));
                break;
            case 5:
                dessertPlate.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Corba/0");
                corba.GetComponent<SpriteRenderer>().sortingOrder =100;
                iTween.MoveTo(corba, iTween.Hash("x",2.29,"y",-5.34,"z",0, "time", 2));
                break;
            // Recipe 6 has no separate dish; the pan is detached and shows its final sprite 11.
            case 6:
                yumurtaTava.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("krep_1");
                yumurtaTava.transform.SetParent(null); 
                yumurtaTava.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(recepiName + "/" + 11);
                break;
            case 7:
                dessertPlate.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Pilav/0");
                pilav.GetComponent<SpriteRenderer>().sortingOrder = 100;
                // The oncomplete here acts on currentObject, not on pilav.
                iTween.MoveTo(pilav, iTween.Hash("x",2.29,"y",-5.34,"z",0, "time", 2, "oncomplete", "ActivateColliderOfCurrentObject", "oncompletetarget", gameObject));    
            
                break;
        }
        iTween.MoveTo(mainPanel, mainPanelStartPos.position, 4f);
        iTween.MoveTo(ingredientsPanel, malzemelerPanelStartPos.position, 4f);

    }


    /// <summary>
    /// Tab switch: highlights the desserts button, shows the tatlılar group and hides the yemekler
    /// group.
    /// </summary>
    public void ShowDesserts()
    {
        tatlılarButton.GetComponent<Image>().sprite = selectedImage.sprite;
        yemeklerButton.GetComponent<Image>().sprite = defImage.sprite;
        tatlılar.SetActive(true);
        yemekler.SetActive(false);
    }
    public void ShowMain()
    {
        yemeklerButton.GetComponent<Image>().sprite = selectedImage.sprite;
        tatlılarButton.GetComponent<Image>().sprite = defImage.sprite;
        tatlılar.SetActive(false);
        yemekler.SetActive(true);
    }
    /// <summary>
    /// Marks the current recipe as done; it relies on currentRecepi still being valid, as set by
    /// CookFood.
    /// </summary>
    public void MealCompletedUpdate()
    {
        recepiButtonList[currentRecepi].transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
        recepiButtonList[currentRecepi].transform.GetChild(0).gameObject.SetActive(true);

    }

    /// <summary>
    /// Stores 1 under "lastgame" before LoadingScreen.Load(1) is called.
    /// </summary>
    public void BackToMenu()
    {
        PlayerPrefs.SetInt("lastgame", 1);
        loadingCanvas.GetComponent<LoadingScreen>().Load(1);
    }

    /// <summary>
    /// Shakes the object the player should have picked: ingredient child id - 110, the mixer for
    /// 105 or the bowl for 150; any other type, such as -1, shakes nothing.
    /// </summary>
    public void Shake()
    {
        switch(currentObjectType)
        {
            case 110:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;

            case 113:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(3).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 111:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 112:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(2).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 114:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(4).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 115:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(5).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 116:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(6).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 117:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(7).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 118:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(8).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 119:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(9).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 120:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(10).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 121:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(11).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 122:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(12).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 123:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(13).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 124:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(14).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 125:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(15).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 126:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(16).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 127:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(17).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 128:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(18).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 129:
                iTween.ShakeRotation(ingredientsGameObjects.transform.GetChild(19).gameObject, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 105:
                iTween.ShakeRotation(mixer, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;
            case 150:
                iTween.ShakeRotation(dessertPlate, iTween.Hash("x", 0, "y", 0, "z", 10));

                break;

        }

    }
    /// <summary>
    /// Writes -1 under "lastgame" and "karakter" and logs both values read back.
    /// </summary>
    private void OnApplicationPause()
    {
        PlayerPrefs.SetInt("lastgame", -1);
        PlayerPrefs.SetInt("karakter", -1);
        Debug.Log("lastgame "+PlayerPrefs.GetInt("lastgame"));
        Debug.Log("karakter "+PlayerPrefs.GetInt("karakter"));
    }
}
