/*
 * Runs the shooter scene. It builds a staggered grid from four color pools, aims a launcher by
 * horizontal drag, fires the current ball and loads the next one a second later. A press on the
 * object named "plat" arms aiming and records the start position. While the button is held, the
 * gun turns, and releasing it fires. SetCurrentBall ends the game when the new ball's spot is
 * crowded, and BackToMenu stores lastgame 7 and loads scene 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BrickBrakerManager : MonoBehaviour {

	public LoadingScreen loadingCanvas;

	public Transform blackBaloonParent;
	public Transform yellowBaloonParent;
	public Transform redBaloonParent;
	public Transform blueBaloonParent;

	GameObject[] blackBaloons;
	GameObject[] yellowBaloons;
	GameObject[] redBaloons;
	GameObject[] blueBaloons;

	int blackIndex = 0;
	int yellowIndex = 0;
	int redIndex = 0;
	int blueIndex = 0;


	public LayerMask layer1;
	public LayerMask layer2;

	public Transform pivot;

	public Transform gunPoint;
	public Transform gun;

	public Transform spawnPos;

	GameObject currentBall;

	float force;

	float rotateSpeed;

	bool rotateRight;
	bool rotateLeft;

	public List<GameObject> list;
	public bool gameover;
	public bool check;

	float deltaValueX;

	public Vector3 latePosition;
	public Vector3 currentPos;

	public GoogleAnalyticsV3 googleAnalytics;
	public bool flag = true;

	public void BackToMenu () {
		gameover = true;
		PlayerPrefs.SetInt ("lastgame", 7);
		loadingCanvas.GetComponent<LoadingScreen> ().Load (1);
	}

	void Start () {

		googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.LogScreen (Application.loadedLevelName);
		flag = true;
		force = 0.1f;

		rotateSpeed = 0.03f;

		blackBaloons = new GameObject[blackBaloonParent.childCount];
		LoadBaloons ( blackBaloonParent, blackBaloons);
		yellowBaloons = new GameObject[yellowBaloonParent.childCount];
		LoadBaloons ( yellowBaloonParent, yellowBaloons);
		redBaloons = new GameObject[redBaloonParent.childCount];
		LoadBaloons ( redBaloonParent, redBaloons);
		blueBaloons = new GameObject[blueBaloonParent.childCount];
		LoadBaloons ( blueBaloonParent, blueBaloons);

		GenerateBaloons ();

		SetCurrentBall ();
	
	}

	public void Update()
	{
		if (!gameover) {
			if (check) {

				if (Input.GetMouseButton (0) && currentBall != null) {

					Debug.Log (3);

					latePosition = Input.mousePosition;

					Debug.Log (latePosition);

					// The turn each frame is proportional to the offset from the press point, not
					// to the movement since the last frame, so holding still off-center keeps
					// turning. For example, 100 px right turns 3 degrees clockwise per frame.
					deltaValueX = latePosition.x - currentPos.x;

					Debug.Log (deltaValueX);

					if (deltaValueX > 0) {
						gun.transform.Rotate (-Vector3.forward * rotateSpeed * Mathf.Abs (deltaValueX));
						// eulerAngles.z reads in the range 0 to 360, so the clamp holds the aim
						// between 35 and 135 degrees.
						gun.transform.eulerAngles = new Vector3(0,0,Mathf.Clamp(gun.transform.eulerAngles.z, 35, 135));
					} else if (deltaValueX < 0) {
						gun.transform.Rotate (Vector3.forward * rotateSpeed * Mathf.Abs (deltaValueX));
						gun.transform.eulerAngles = new Vector3(0,0,Mathf.Clamp(gun.transform.eulerAngles.z, 35, 135));
					} 

				} else if (Input.GetMouseButtonUp (0) && currentBall != null) {
					deltaValueX = 0;
					Fire ();
				}
			
			}


		}

		RayCheck ();
	}

	void RayCheck(){
		// Arming needs a fresh press on "plat" after each shot, because Fire clears check.
		if (Input.GetMouseButtonDown (0) && !check) {
			Debug.Log (2);

			Vector2 touchingRayPos = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y);

			RaycastHit2D hit;
			hit = Physics2D.Raycast (touchingRayPos, Vector2.zero, 0);

			if(hit != null && hit.collider != null) 
			{
				if (hit.collider.name == "plat") {
					check = true;
					currentPos = Input.mousePosition;
				}
			}

		}
	}

	/// <summary>
	/// Each array must already be sized to its parent's child count, as Start does.
	/// </summary>
	void LoadBaloons(Transform parentObject, GameObject[] array){

		for (int i = 0; i < array.Length; i++) {
			array [i] = parentObject.GetChild (i).gameObject;
		}
	}

	void FixedUpdate() {

	}

	/// <summary>
	/// Even rows (j = 0 and 2) skip slot 0 and place 11 balls at x offsets 1 to 11. The odd row
	/// places 12 balls at 0.5 to 11.5. Rows step 1 unit down, for 34 balls in all.
	/// </summary>
	void GenerateBaloons(){
		for (int j = 0; j < 3; j++) {
			for (int i = 0; i < 12; i++) {

				int color = Random.Range(0, 4);
				
				GameObject mGameObject = GetBaloon(color);

				if (j % 2 == 0) {
					if (i == 0) {
						i = 1;
					} else if (i == 12) {
						break;
					}
					mGameObject.transform.position = new Vector3 (pivot.position.x + (i * 1f), pivot.position.y - (j * 1f), 0);
				} else {
					if (i == 12) {
						break;
					}

					mGameObject.transform.position = new Vector3 (pivot.position.x + 0.5f + (i * 1f), pivot.position.y - (j * 1f), 0);
				}
			}
		}
	}

	/// <summary>
	/// 0 is red, 1 is blue, 2 is yellow and 3 is black. Each pool is read round-robin, so more
	/// requests than children reuse objects already placed. Any other index returns null.
	/// </summary>
	GameObject GetBaloon(int index){

		GameObject currentBaloon = null;

		switch (index) {
		case 0:

			currentBaloon = redBaloons [redIndex];
			redIndex += 1;
			if (redIndex >= redBaloons.Length) {
				redIndex = 0;
			}
			break;
		case 1:
			currentBaloon = blueBaloons [blueIndex];
			blueIndex++;
			if (blueIndex >= blueBaloons.Length) {
				blueIndex = 0;
			}
			break;
		case 2:
			currentBaloon = yellowBaloons [yellowIndex];
			yellowIndex++;
			if (yellowIndex >= yellowBaloons.Length) {
				yellowIndex = 0;
			}
			break;
		case 3:
			currentBaloon = blackBaloons [blackIndex];
			blackIndex++;
			if (blackIndex >= blackBaloons.Length) {
				blackIndex = 0;
			}
			break;
		}
		return currentBaloon;
	}

	void SetCurrentBall(){
		int color = Random.Range(0, 4);

		currentBall = GetBaloon (color);

		currentBall.transform.position = spawnPos.position;

		// The new ball gets a fresh Rigidbody2D, which BaloonScript removes again when the ball
		// hits something.
		currentBall.AddComponent<Rigidbody2D> ();

		flag = true;
		// More than two colliders overlapping the spawn point counts as blocked. The game then
		// ends and returns to the menu after one second.
		if (!CheckBaloon())
		{
			Debug.Log (1);
			gameover = true;
			StartCoroutine(GameOver());
		}
	}

	public void Fire()
	{
		currentBall.GetComponent<BaloonScript> ().check = true;
		currentBall.layer = LayerMask.NameToLayer ("current");
		// The ball is pushed along the gun's right axis with force 800. Clearing currentBall makes
		// Update ignore input until Check spawns the next ball one second later.
		currentBall.GetComponent<Rigidbody2D> ().AddForce (gun.right * 800);
		currentBall = null;
		StartCoroutine (Check());
		check = false;
	}

	IEnumerator Check()
	{
		yield return new WaitForSeconds (1);
		SetCurrentBall ();
	}

	IEnumerator GameOver()
	{
		yield return new WaitForSeconds (1);
		BackToMenu ();
	}
	

	public void RotateRight(bool isTrue)
	{
		if (isTrue) {
			rotateRight = true;
		} else {
			rotateRight = false;
		}
	}

	public void RotateLeft(bool isTrue)
	{
		if (isTrue) {
			rotateLeft = true;
		} else {
			rotateLeft = false;
		}
	}

	public void ButtonDown()
	{

	}

	/// <summary>
	/// Both PlayerPrefs keys are set to -1 whenever Unity sends this pause message.
	/// </summary>
	void OnApplicationPause() 
	{
		PlayerPrefs.SetInt ("lastgame", -1);
		PlayerPrefs.SetInt ("karakter", -1);
		Debug.Log ("lastgame " + PlayerPrefs.GetInt ("lastgame"));
		Debug.Log ("karakter " + PlayerPrefs.GetInt ("karakter"));
	}

	public bool CheckBaloon()
	{
		Collider2D[] list = Physics2D.OverlapCircleAll (currentBall.transform.position, 0.69f);

		if (list.Length > 2) {
			return false;
		} else {
			return true;
		}
	}
}
