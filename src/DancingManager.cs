/*
 * Runs the dance minigame. Every 1.25 seconds of scaled time it takes the next arrow from one of
 * four randomly chosen lane pools and starts it moving, and it reads mouse or touch drags as
 * swipes. Arrows report the expected direction through SetMove; a matching swipe scores 10 and
 * triggers the dance animation, and any other swipe costs 10 and stops it. On the first play ShowT
 * freezes time and points the tutorial at the needed button; the first recognized swipe clears the
 * tutorial and resumes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class DancingManager : MonoBehaviour {
	public LoadingScreen loadingCanvas;
	/// <summary>
	/// fp and lp are the press position and the current pointer position of the drag being
	/// measured.
	/// </summary>
	private Vector3 fp, lp;
	/// <summary>
	/// True after a swipe is recognized in the current press, so one hold gives one move until the
	/// button is released.
	/// </summary>
	private bool moveFlag;
	private float moveThreshold = 50f;

	public Transform mostRight;

	/// <summary>
	/// Written by arrows; it is 0 when no arrow is in the window, and swipes are only 1 to 4, so
	/// any swipe then misses.
	/// </summary>
	private int currentMove;

	public Text scoreText;
	private int score;

	private float spawnTimer;
	private float spawnTime;

	public Transform rightParent, leftParent, upParent, downParent;
	private Transform[] rightArrows, leftArrows, upArrows, downArrows;
	private int rightIndex, leftIndex, upIndex, downIndex;

    public TutorialManager tutorialManager;
	public Animator DancerAnimator;

	private Transform currentArrow;
	public Sprite catFirstPos;
	public GameObject cat;
	private bool correctMove;

    public GameObject soundManager;
    public Transform up, left, down, right;


    public GoogleAnalyticsV3 googleAnalytics;




    public void ShowT(int index)
    {
        // Only while the danceTut preference is still 0; CheckInput sets it to 1 after the first
        // swipe.
        if (PlayerPrefs.GetInt("danceTut") == 0)
        {
            // Freezing time stops arrow movement and spawning, but CheckInput still runs in
            // Update, so a swipe can resume play.
            Time.timeScale = 0;

            // Index chooses the button the drag hint points at: 0 right, 1 left, 2 up, 3 down.
            if (index == 0)
            {
                tutorialManager.tutorials[0].DragTarget.position = right.transform.position;
            }
            else if (index == 1)
            {
                tutorialManager.tutorials[0].DragTarget.position = left.transform.position;
            }
            else if (index == 2)
            {
                tutorialManager.tutorials[0].DragTarget.position = up.transform.position;
            }
            else if (index == 3)
            {
                tutorialManager.tutorials[0].DragTarget.position = down.transform.position;
            }
            tutorialManager.ShowTutorial(0);
        }
    }

	// Use this for initialization
	void Start () {
		spawnTime = 1.25f;
		rightArrows = new Transform[rightParent.childCount];
		leftArrows = new Transform[leftParent.childCount];
		upArrows = new Transform[upParent.childCount];
		downArrows = new Transform[downParent.childCount];
		LoadTransforms (rightParent, rightArrows);
		LoadTransforms (leftParent, leftArrows);
		LoadTransforms (upParent, upArrows);
		LoadTransforms (downParent, downArrows);

        soundManager.GetComponentInChildren<MusicManager>().PlayMusic(0);
        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);
	}

    public void BackToMenu()
    {
        Time.timeScale = 1;
        Destroy(tutorialManager);
        // A very large interval keeps further arrows from spawning while the loading screen runs.
        spawnTime = 200000;
        PlayerPrefs.SetInt("lastgame", 7);
        loadingCanvas.GetComponent<LoadingScreen>().Load(1);
    }

	private void LoadTransforms (Transform parent, Transform[] array)
	{
		for (int i = 0; i < array.Length; i++) {
			array [i] = parent.GetChild (i);
		}
	}

	// Update is called once per frame
	void Update () {

		CheckInput ();
		spawnTimer += Time.deltaTime;
		if (spawnTimer >= spawnTime) {
			spawnTimer = 0f;
			SpawnArrow ();
		}
	}

	private void SpawnArrow ()
	{
		// Integer Random.Range excludes the upper bound, so the lane is 1 to 4 with equal odds.
		switch (Random.Range (1, 5)) {
		case 1:
			currentArrow = rightArrows [rightIndex];
			rightIndex++;
			break;
		case 2:
			currentArrow = downArrows [downIndex];
			downIndex++;
			break;
		case 3:
			currentArrow = leftArrows [leftIndex];
			leftIndex++;
			break;
		case 4:
			currentArrow = upArrows [upIndex];
			upIndex++;
			break;
		}
		// The arrow is placed at the spawn point before Activate, so Activate captures this y and
		// z.
		currentArrow.position = mostRight.position;
		currentArrow.gameObject.GetComponent<ArrowObject> ().Activate ();

		// Each lane cycles through its children in order; with three right arrows, the indices go
		// 0, 1, 2, 0.
		if (rightIndex >= rightParent.childCount) {
			rightIndex = 0;
		}
		if (leftIndex >= leftParent.childCount) {
			leftIndex = 0;
		}
		if (upIndex >= upParent.childCount) {
			upIndex = 0;
		}
		if (downIndex >= downParent.childCount) {
			downIndex = 0;
		}
	}

	public void SetMove (int dir, ArrowObject arrowScript)
	{
		// Only the direction is kept. The arrow argument is ignored, and the latest caller wins.
		currentMove = dir;
	}

	private void CheckInput ()
	{
		if (Input.GetMouseButtonDown (0)) {
			fp = Input.mousePosition;
			lp = fp;
		} else if (Input.GetMouseButton (0) && moveFlag == false) {
			lp = Input.mousePosition;
			Debug.Log (moveThreshold);
			// A swipe counts once the pointer has moved more than moveThreshold pixels on either
			// axis while the button is held.
			if (Mathf.Abs (lp.y - fp.y) > moveThreshold || Mathf.Abs (lp.x - fp.x) > moveThreshold) {


                // The first recognized swipe also ends the tutorial, marks it as seen and restores
                // normal time.
                tutorialManager.PassTutorial();
                PlayerPrefs.SetInt("danceTut", 1);
                Time.timeScale = 1;
				// The larger axis decides, and ties go horizontal. Example: dx = 30, dy = -60
				// gives down (2). dx = dy = -60 gives left (3).
				if (Mathf.Abs (lp.y - fp.y) > Mathf.Abs (lp.x - fp.x)) {
					if (lp.y > fp.y) {
						Move (4);
					} else if (lp.y <= fp.y) {
						Move (2);
					}
				} else {
					if (lp.x > fp.x) {
						Move (1);
					} else if (lp.x <= fp.x) {
						Move (3);
					}
				}

				// This runs after Move, so moveFlag ends up true whether or not the swipe matched;
				// only button release clears it.
				moveFlag = true;
				fp = Vector3.zero;
				lp = Vector3.zero;
			}

		} else if (Input.GetMouseButtonUp (0)) {
			moveFlag = false;
			// On release, if the last move missed, or no correct move has happened yet, the Stop
			// trigger is sent.
			if (correctMove == false) {
				DancerAnimator.SetTrigger ("Stop");
			}
		}
	}

	private void Move (int dir)
	{
		if (dir == currentMove) {
			moveFlag = false;
			DancerAnimator.SetTrigger ("Dance");
			correctMove = true;
			KeepDancing ();
			score += 10;
		}
		else {
			// Score never drops below zero: 10 becomes 0 after a miss, and another miss leaves it
			// at 0.
			if (score != 0) {
				score -= 10;
			}
			correctMove = false;
			StopDancing ();
		}

		UpdateScore ();
	}

	private void KeepDancing ()
	{
		if (correctMove) {
			DancerAnimator.SetTrigger ("Dance");
		}
	}

	private void StopDancing ()
	{
		if (!correctMove) {
			DancerAnimator.SetTrigger ("Stop");
			// A miss also resets the cat to its first sprite.
			cat.GetComponent<SpriteRenderer> ().sprite = catFirstPos;
		}
	}

	private void UpdateScore () {
		scoreText.text = score.ToString ();
	}

	void OnApplicationPause ()
	{
		// Any pause callback writes -1 to both stored values.
		PlayerPrefs.SetInt ("lastgame", -1);
		PlayerPrefs.SetInt ("karakter", -1);
		Debug.Log("lastgame " + PlayerPrefs.GetInt("lastgame"));
		Debug.Log("karakter " + PlayerPrefs.GetInt("karakter"));
	}
}
