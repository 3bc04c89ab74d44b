/*
 * Spawns pooled good and bad balloons once per second and scores taps on them. Start fills two
 * arrays from the children of the two parent transforms. Each spawn picks good with about 66%
 * chance, takes that kind's next balloon in round-robin order, moves it to a random x between
 * leftMost and rightMost at rightMost's height, and calls Activate on it. A tap on a balloon
 * explodes it and updates the on-screen counter, unless that kind's tutorial is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaloonManager : MonoBehaviour {

	public Transform parentObjectGood;
	public Transform parentObjectBad;

	Transform[] goodBaloons;
	Transform[] badBaloons;

	public Transform leftMost;
	public Transform rightMost;

	int goodBaloonIndex =  0;
	int badBaloonIndex = 0;

	float goodBaloonRatio;
	float badBaloonRatio;

	float baloonSpawnTime;
	float baloonSpawnTimer;

	public Text baloonCounterText;
	int baloonCount = 0;

	public TutorialManager tutorialManager;

	public GameObject soundManager;

	void Start(){
		goodBaloons = new Transform[parentObjectGood.childCount];
		badBaloons = new Transform[parentObjectBad.childCount];

		LoadGoodBaloons ();
		LoadBadBaloons ();

		goodBaloonRatio = 0.66f;
		badBaloonRatio = 1.0f - goodBaloonRatio;

		baloonSpawnTime = 1.0f;
	}

	void Update(){

		baloonSpawnTimer += Time.deltaTime;

		// The timer is reset to zero rather than reduced, so there is at most one spawn per frame
		// and any overshoot is dropped.
		if (baloonSpawnTimer >= baloonSpawnTime) {
			baloonSpawnTimer = 0;
			SpawnBaloons ();
		}

		RayCheck ();


	}

	void RayCheck(){
		if (Input.GetMouseButtonDown (0)) {

			Vector2 touchingRayPos = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y);

			RaycastHit2D hit;
			// A zero-length ray at the tap point works as a point query for the 2D collider under
			// the pointer.
			hit = Physics2D.Raycast (touchingRayPos, Vector2.zero, 0);

			if(hit != null && hit.collider != null) 
			{
				// Tutorial 1 goes with bad balloons and tutorial 0 with good ones; while it is
				// active, taps on that kind are ignored. A bad tap resets the streak to zero, and
				// a good tap adds one.
				if (hit.collider.tag == "BadBaloon" && !tutorialManager.tutorials [1].IsActive()) {
					hit.collider.gameObject.GetComponent<BaloonObject> ().Explode ();
					baloonCount = 0;
					UpdateBaloonCount ();
					soundManager.GetComponentInChildren<SoundManager> ().PlaySound (1);
				} else if(hit.collider.tag == "GoodBaloon" && !tutorialManager.tutorials [0].IsActive()){
					hit.collider.gameObject.GetComponent<BaloonObject> ().Explode ();
					baloonCount++;
					UpdateBaloonCount ();
					soundManager.GetComponentInChildren<SoundManager> ().PlaySound (0);
				}
			}

		}
	}

	void UpdateBaloonCount(){
		baloonCounterText.text = baloonCount.ToString ();
	}

	void LoadGoodBaloons(){

		for (int i = 0; i < parentObjectGood.childCount; i++) {
			goodBaloons [i] = parentObjectGood.GetChild (i);
		}

	}

	void LoadBadBaloons(){

		for (int i = 0; i < parentObjectBad.childCount; i++) {
			badBaloons [i] = parentObjectBad.GetChild (i);
		}
	}

	void SpawnBaloons(){

		float ratio = Random.Range (0.0f, 1.0f);

		Vector3 posToSpawnIn = new Vector3 (Random.Range (leftMost.position.x, rightMost.position.x), rightMost.position.y, rightMost.position.z);

		if (ratio < goodBaloonRatio) {
			Transform goodBaloon = goodBaloons [goodBaloonIndex];
			goodBaloonIndex++;
			// Wrapping reuses the oldest balloon even if it is still rising, so it jumps to the
			// new spawn point and carries on from there.
			if (goodBaloonIndex >= goodBaloons.Length) {
				goodBaloonIndex = 0;
			}
			goodBaloon.position = posToSpawnIn;
			goodBaloon.gameObject.GetComponent<BaloonObject> ().Activate ();
		} else {
			Transform badBaloon = badBaloons [badBaloonIndex];
			badBaloonIndex++;
			if (badBaloonIndex >= badBaloons.Length) {
				badBaloonIndex = 0;
			}
			badBaloon.position = posToSpawnIn;
			badBaloon.gameObject.GetComponent<BaloonObject> ().Activate ();
		}

	}

}
