/*
 * Runs a drag-and-drop gardening minigame. Each frame RayCheck reads the pointer: a press picks up
 * an object that carries a TypeScript component, Update drags it, and a release applies that
 * tool's type to the SoilSlot under the pointer. A slot moves through a fixed order: type 1 digs
 * it, type 2 seeds it, type 3 waters it, and type 4 harvests it once the slot's own timer sets
 * seedDone. A drop out of that order shakes the tool the slot needs next. ResetCurrentObject
 * tweens the tool back, and its completion callback reopens input; when all four per-seed tallies
 * reach 3, the win sequence loads scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GardeningManager : MonoBehaviour
{
    public LoadingScreen loadingCanvas;
    int phase;
    int handItem;
    GameObject objectTaken;
    Vector3 fp;
    Vector3 lp;
    int smallMoveThreshold;
    int bigMoveThreshold;
    int waterCounter, waterCap;
    int digCounter, digCap;
    float timer, timerCap;
    public Text timerText;
    public GameObject timerObject;
    public SpriteRenderer diggedImage;
    bool getDigged;
    float digTimer;

    bool spawnLeaf;
    float leafTimer;
    int whichLeaf;
    float shouldSpawnLeafTimer;
    float leafTime;

    private void Start()
    {

        // Looks up the object named "GAv3" and logs the active scene name to it; if no such object
        // exists, Find returns null and GetComponent throws.
        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);


        smallMoveThreshold = 50;
        bigMoveThreshold = 150;

        waterCap = 50;
        digCap = 10;
        // GrowFlower splits this value into three 5-second segments.
        timerCap = 15;
        leafTime = 5;

        tutorialManager = GetComponent<TutorialManager>();
        // Tutorial step 0 shows at start, and the first successful pickup in RayCheck advances it
        // through PassTutorial.
        tutorialManager.ShowTutorial(0);
    }
    public SpriteRenderer flower1;
    public SpriteRenderer flower2;
    public SpriteRenderer flower3;
    public SpriteRenderer leaf1;
    public SpriteRenderer leaf2;
    public SpriteRenderer seed;
    bool isThereLeaf;

    public TutorialManager tutorialManager;

    public Canvas maincanvas;

    public GoogleAnalyticsV3 googleAnalytics;

    private void Update()
    {
        // RayCheck runs before the drag line so an object picked up this frame already follows the
        // pointer in the same frame.
        RayCheck();
        if (objectOnMove)
        {
            // Assigning a Vector2 sets z to 0, so a dragged tool loses its original depth until
            // the return tween restores startPosition.z.
            currentObject.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        }
    }

    /// <summary>
    /// Cross-fades two sprites inside a repeating segment of timerCap / 3 seconds: with timerCap 15
    /// and counter 7, t = 2 and t / 5 = 0.4, so the small sprite's alpha is 0.6 and the big one's
    /// is 0.4.
    /// </summary>
    void GrowFlower(SpriteRenderer flowerSmall, SpriteRenderer flowerBig, float counter)
    {
        float timerCap2 = timerCap / 3;
        float t = counter % timerCap2;
        flowerSmall.color = Color.Lerp(new Color(flowerSmall.color.r, flowerSmall.color.g, flowerSmall.color.b, 1), new Color(flowerSmall.color.r, flowerSmall.color.g, flowerSmall.color.b, 0), t / timerCap2);
        flowerBig.color = Color.Lerp(new Color(flowerBig.color.r, flowerBig.color.g, flowerBig.color.b, 0), new Color(flowerBig.color.r, flowerBig.color.g, flowerBig.color.b, 1), t / timerCap2);
    }
    void RayCheck()
    {
       
        if (Input.GetMouseButtonDown(0))
        {
            // A new pickup is blocked while a tool is being dragged, is tweening home, or is still
            // marked as picked up.
            if(objectOnMove==false && objectOnReset == false && obkecyPickedUp==false )
            {
                fp = Input.mousePosition;
                lp = fp;

                Vector2 touchPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
                // A zero-direction raycast returns whatever collider lies under the pointer's
                // world point.
                RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);

                // Only objects with a TypeScript component act as tools; its type field chooses
                // the branch taken on release.
                if (hit != null && hit.collider != null && hit.collider.gameObject.GetComponent<TypeScript>()!=null)
                {
                    tutorialManager.PassTutorial();

                    obkecyPickedUp = true;
                    currentObjectType = hit.collider.gameObject.GetComponent<TypeScript>().type;

                    // Disabling the tool's own collider lets the release raycast hit the slot
                    // beneath it instead of the tool. ActivateColliderOfCurrentObject turns it
                    // back on once the tool is home.
                    hit.collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;


                    currentObject = hit.collider.gameObject;                   
                    // ResetCurrentObject later sends the tool back to this position.
                    startPosition = currentObject.transform.position;
                    // Cancels any iTween still running on the tool, such as a shake from an
                    // earlier wrong drop.
                    iTween.Stop(currentObject);
                    objectOnMove = true;


                }
            }                   
        }
        else if (Input.GetMouseButton(0))
        {
            Vector2 touchPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);       
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // A release only counts while a drag is active and no return tween is running.
            if ( objectOnReset == false && objectOnMove == true)
            {


                Vector2 touchPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
                RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);

                if (hit != null && hit.collider != null)
                {
                    if (hit.collider.gameObject.GetComponent<SoilSlot>() != null)
                    {
                        // The slot's GameObject name must be an integer equal to its index in
                        // slots; a non-numeric name makes int.Parse throw FormatException.
                        currentSlot = int.Parse(hit.collider.gameObject.name);
                        // A type outside 1 to 4 matches no case, so only objectOnMove is cleared
                        // below.
                        switch (currentObjectType)
                        {
                            case 1:
                                //kurek
                                if (slots[currentSlot].digged == false)
                                {
                                    slots[currentSlot].digged = true;
                                    // Marks the slot as dug and swaps its sprite, then plays sound
                                    // 0. Digging an already dug slot instead plays sound 4 and
                                    // shakes the tool the slot needs next.
                                    slots[currentSlot].gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Toprak/1");
                                    ResetCurrentObject();

                                    soundManager.GetComponentInChildren<SoundManager>().PlaySound(0);
                                }
                                else
                                {
                                    ResetCurrentObject();

                                    soundManager.GetComponentInChildren<SoundManager>().PlaySound(4);
                                Shake(slots[currentSlot]);
                                }
                                break;
                            case 2:
                                //tohum
                                if (slots[currentSlot].gotSeed == false && slots[currentSlot].digged)
                                {
                                    slots[currentSlot].gotSeed = true;

                                    // The tool snaps to the slot's first child and rotates to 80
                                    // degrees over 3 s. It is not returned yet, so obkecyPickedUp
                                    // stays true and blocks new pickups until Delay calls
                                    // ResetCurrentObject a second later.
                                    currentObject.transform.position = slots[currentSlot].gameObject.transform.GetChild(0).position;
                                    iTween.RotateTo(currentObject, new Vector3(0, 0, 80), 3);
                                    currentObject.transform.GetChild(0).gameObject.SetActive(true);
                                    // The seed type, 1 to 4, decides which tally a later harvest
                                    // of this slot increases.
                                    slots[currentSlot].seedType = GenerateRandomSeed();
                                    slots[currentSlot].gotSeed = true;

                                    StartCoroutine(Delay(1.0f));
                                }
                                else
                                {
                                    ResetCurrentObject();
                                    soundManager.GetComponentInChildren<SoundManager>().PlaySound(4);
                                Shake(slots[currentSlot]);
                                }
                                break;
                            case 3:
                                //su
                                if (slots[currentSlot].gotWater == false && slots[currentSlot].gotSeed )
                                {
                                    slots[currentSlot].gotWater = true;
                                    
                                    currentObject.transform.position = slots[currentSlot].gameObject.transform.GetChild(0).position;
                                    currentObject.transform.GetChild(0).gameObject.SetActive(true);
                                    iTween.RotateTo(currentObject, new Vector3(0, 0, 60), 3);

                                    // startTimer starts the slot's own 10-second countdown that
                                    // ends in seedDone; plantOnProgress stays true until the slot
                                    // is Reset.
                                    slots[currentSlot].startTimer = true;
                                    slots[currentSlot].plantOnProgress = true;
                                    // As with seeding, the tool stays at the slot until Delay2
                                    // returns it after 1 s.
                                    StartCoroutine(Delay2(1.0f));


                                    soundManager.GetComponentInChildren<SoundManager>().PlaySound(1);
                                }
                                else
                                {
                                    ResetCurrentObject();
                                    soundManager.GetComponentInChildren<SoundManager>().PlaySound(4);
                                    Shake(slots[currentSlot]);

                                }
                                break;
                            case 4:
                                //makas
                                if (slots[currentSlot].seedDone == true)
                                {
                                    currentObject.GetComponent<Animator>().SetTrigger("play");

                                    int k = slots[currentSlot].seedType;
                                    if (k == 1)
                                    {
                                        count1 = count1 + 1;
                                        // Shows progress as text such as "2/3" on the counter's
                                        // first child; at 3 it hides that child and shows the
                                        // second one.
                                        count1GO.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = count1 + "/3";

                                        if (count1 >= 3)
                                        {
                                            count1GO.transform.GetChild(0).transform.gameObject.SetActive(false);
                                            count1GO.transform.GetChild(1).transform.gameObject.SetActive(true);
                                        }
                                    }
                                    else if (k == 2)
                                    {
                                        count2 = count2 + 1;
                                        count2GO.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = count2 + "/3";

                                        if (count2 >= 3)
                                        {
                                            count2GO.transform.GetChild(0).transform.gameObject.SetActive(false);
                                            count2GO.transform.GetChild(1).transform.gameObject.SetActive(true);
                                        }
                                    }
                                    else if (k == 3)
                                    {
                                        count3 = count3 + 1;
                                        count3GO.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = count3 + "/3";

                                        if (count3 >= 3)
                                        {
                                            count3GO.transform.GetChild(0).transform.gameObject.SetActive(false);
                                            count3GO.transform.GetChild(1).transform.gameObject.SetActive(true);
                                        }
                                    }
                                    else if (k == 4)
                                    {
                                        count4 = count4 + 1;
                                        count4GO.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = count4 + "/3";

                                        if (count4 >= 3)
                                        {
                                            count4GO.transform.GetChild(0).transform.gameObject.SetActive(false);
                                            count4GO.transform.GetChild(1).transform.gameObject.SetActive(true);
                                        }
                                    }

                                    // The game is won only when each of the four seed types has
                                    // been harvested at least 3 times. On that winning cut the
                                    // slot is not reset and the tool is not sent back before
                                    // Delay3 runs.
                                    if (count1 >= 3 && count2 >= 3 && count3 >= 3 && count4 >= 3)
                                    {
                                        PlayerPrefs.SetInt("lastgame", 4);
                                        soundManager.GetComponentInChildren<SoundManager>().PlaySound(2);
                                        StartCoroutine(Delay3());

                                    }
                                    else
                                    {
                                        soundManager.GetComponentInChildren<SoundManager>().PlaySound(5);
                                        // Undoes what Delay2 changed: the animator is turned off,
                                        // scale returns to 1, the collider gets its smaller offset
                                        // and size back, and the sprite is restored. Reset then
                                        // clears the slot's flags so it can be dug again.
                                        slots[currentSlot].gameObject.GetComponent<Animator>().enabled = false;
                                        slots[currentSlot].gameObject.GetComponent<Transform>().localScale= new Vector3(1,1,1);
                                        slots[currentSlot].gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0.2f, 0.25f);
                                        slots[currentSlot].gameObject.GetComponent<BoxCollider2D>().size = new Vector2(2.6f, 1.3f);
                                        slots[currentSlot].gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Toprak/0");
                                        slots[currentSlot].Reset();
                                        ResetCurrentObject();                                       
                                    }
                                }
                                else
                                {
                                    ResetCurrentObject();
                                    soundManager.GetComponentInChildren<SoundManager>().PlaySound(4);
                                Shake(slots[currentSlot]);
                                }
                                break;
                        }

                        // Ends the drag after any drop on a slot, whatever branch ran.
                        objectOnMove = false;
                    }
                    else 
                    {
                        // A release over a collider that is not a slot sends the tool back.
                        objectOnMove = false;
                        ResetCurrentObject();
      
                    }                          
                }               
                else
                {                   
                        // A release over empty space also sends the tool back.
                        objectOnMove = false;
                        ResetCurrentObject();                  
                }
            }
        }
    }

    /// <summary>
    /// Stores 5 under "lastgame" before loading scene 1 through the loading screen.
    /// </summary>
    public void BackToMenu()
    {
        
        PlayerPrefs.SetInt("lastgame", 5);

        loadingCanvas.GetComponent<LoadingScreen>().Load(1);
    }

    /// <summary>
    /// Set on each release over a slot and read later by the Delay coroutines, which rely on no new
    /// pickup changing it in the meantime.
    /// </summary>
    int currentSlot;






    //SEEDS 
    //KIRMIZI = 1
    //MAVI = 2
    //YESIL = 3
    //SARI = 4
    public int count1,count2,count3,count4;
    /// <summary>
    /// Indexed by the integer parsed from each slot's GameObject name.
    /// </summary>
    public List<SoilSlot> slots;


    /// <summary>
    /// True from pickup until release; while true, Update keeps the tool at the pointer.
    /// </summary>
    public bool objectOnMove;
    /// <summary>
    /// True while the return tween runs; cleared by ActivateColliderOfCurrentObject.
    /// </summary>
    public bool objectOnReset;
    /// <summary>
    /// Set on pickup and cleared only by ResetCurrentObject, so a tool left at a slot during a
    /// Delay coroutine still blocks pickups.
    /// </summary>
    public bool obkecyPickedUp;
    public GameObject currentObject;
    public int currentObjectType;
    public Vector3 startPosition;

    public GameObject count1GO;
    public GameObject count2GO;
    public GameObject count3GO;
    public GameObject count4GO;

    public int GenerateRandomSeed()
    {
        // Unity's integer Random.Range excludes the upper bound, so this yields 1, 2, 3 or 4, one
        // per tally.
        return Random.Range(1, 5);
    }

    /// <summary>
    /// After the wait it hides the tool's first child, sends the tool home, and changes the slot's
    /// sprite to show it is seeded.
    /// </summary>
    IEnumerator Delay(float delay)
    {
        yield return new WaitForSeconds(delay);
        currentObject.transform.GetChild(0).gameObject.SetActive(false);
        ResetCurrentObject();
        slots[currentSlot].gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Toprak/2");

    }

    /// <summary>
    /// Pushes the tool to sorting order 0 and the main canvas to 10000 so the tebrikler object is
    /// drawn on top. It shows that object for 3 s, then loads scene 1.
    /// </summary>
    IEnumerator Delay3()
    {
        currentObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
        maincanvas.sortingOrder = 10000;
        tebrikler.SetActive(true);
        yield return new WaitForSeconds(3);

        tebrikler.SetActive(false);

        loadingCanvas.GetComponent<LoadingScreen>().Load(1);
    }
    /// <summary>
    /// Turns a watered slot into a growing plant. It halves the slot's scale and enlarges and
    /// raises its collider so the plant can be hit, then returns the tool.
    /// </summary>
    IEnumerator Delay2(float delay)
    {
        yield return new WaitForSeconds(delay);

        slots[currentSlot].gameObject.GetComponent<Transform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);
        slots[currentSlot].gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0.2f, 1.8f);
        slots[currentSlot].gameObject.GetComponent<BoxCollider2D>().size =  new Vector2(4.6f, 4.3f);
        currentObject.transform.GetChild(0).gameObject.SetActive(false);


        ResetCurrentObject();

        // Sprite and animator controller are loaded by seed type, so resources named 1 to 4 must
        // exist under both folders.
        slots[currentSlot].gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cicek/" + slots[currentSlot].seedType);

        RuntimeAnimatorController newController = (RuntimeAnimatorController)Resources.Load("Animators/" + slots[currentSlot].seedType);
        slots[currentSlot].gameObject.GetComponent<Animator>().runtimeAnimatorController = newController;
        slots[currentSlot].gameObject.GetComponent<Animator>().enabled = true;

    }
    /// <summary>
    /// Called by iTween as the oncomplete handler of the return move in ResetCurrentObject; it
    /// reopens pickups by clearing objectOnReset.
    /// </summary>
    void ActivateColliderOfCurrentObject()
    {
        currentObject.GetComponent<BoxCollider2D>().enabled = true;
        objectOnReset = false;
    }
    /// <summary>
    /// Sets objectOnReset before starting the tween, so no pickup or release is handled until the
    /// move completes and calls ActivateColliderOfCurrentObject on this GameObject.
    /// </summary>
    void ResetCurrentObject()
    {
        obkecyPickedUp = false;
        objectOnReset = true;


        iTween.MoveTo(currentObject,iTween.Hash( "x",startPosition.x,"y",startPosition.y,"z",startPosition.z,"time",2,"oncomplete", "ActivateColliderOfCurrentObject"
            , "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear,"speed",10f));
        // Restores the tool's rotation to zero over 1 s, undoing the tilt from seeding or
        // watering.
        iTween.RotateTo(currentObject, new Vector3(0, 0, 0), 1);

    }
    bool CheckCounter(int counter, int cap)
    {
        // Returns true once counter reaches cap: with counter 50 and cap 50 it returns true, and
        // with 49 it returns false.
        if (counter >= cap)
        {
            return true;//Finished
        }
        return false; //UnFinished
    }


    public GameObject soundManager;

    public GameObject kurek;
    public GameObject tohum;
    public GameObject makas;
    public GameObject su;

    /// <summary>
    /// Shakes the tool for the slot's first unmet step, checked in dig, seed, water order; a
    /// watered slot with plantOnProgress set shakes makas. Each shake rotates up to 10 degrees
    /// around z.
    /// </summary>
    public void Shake(SoilSlot s)
    {
        if (s.digged == false)
        {
                //kurek;

            iTween.ShakeRotation(kurek, iTween.Hash("x", 0, "y", 0, "z", 10));
        }
        else if (s.gotSeed == false)
        {
                //tohum;
            iTween.ShakeRotation(tohum, iTween.Hash("x", 0, "y", 0, "z", 10));
        }
        else if (s.gotWater == false)
        {
                //su;
            iTween.ShakeRotation(su, iTween.Hash("x", 0, "y", 0, "z", 10));


        }
        else if (s.plantOnProgress == true)
        {
                //makas;
            iTween.ShakeRotation(makas, iTween.Hash("x", 0, "y", 0, "z", 10));
        }
    }

    
    void OnApplicationPause()
    {

        // Writes -1 to both "lastgame" and "karakter" when the application pauses, then logs the
        // stored values.
        PlayerPrefs.SetInt("lastgame", -1);

        PlayerPrefs.SetInt("karakter", -1);
        Debug.Log("lastgame " + PlayerPrefs.GetInt("lastgame"));

        Debug.Log("karakter " + PlayerPrefs.GetInt("karakter"));

    }

    public GameObject tebrikler;
}
