/*
 * Per-ball logic for the shooter scene that finds same-colored neighbours and removes groups of
 * three or more. CountBalls flood-fills through overlapping balls of the same color and marks each
 * visited ball isCounted so the recursion stops. The caller then hides the whole group with
 * FakeDestroy, or clears the marks if the group is smaller than three. Check is a separate
 * recursive walk that moves matching balls to the "current" layer and adds them to the manager's
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaloonScript : MonoBehaviour {

	public BrickBrakerManager man;
	public StaticBallType.BallColor ballColor;

	public bool isCounted;
	public bool test;
	public bool check;
	public bool setFalseIfFinal;

	void Start()
	{
		man = GameObject.Find ("BrickBrakerManager").GetComponent<BrickBrakerManager> ();
	}

	void FixedUpdate()
	{
		if (test) {

			List<GameObject> list = CountBalls ();

			foreach (GameObject mGameObject in list) {
				if (list.Count >= 3) {
					Destroy (mGameObject);
				} else {
					mGameObject.GetComponent<BaloonScript> ().isCounted = false;

				}
			}
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		// Any non-border hit removes the Rigidbody2D, so a fired ball stops where it first touches
		// something.
		if (other.gameObject.tag != "Border") {
			if (GetComponent<Rigidbody2D> ()) {
				Destroy (GetComponent<Rigidbody2D> ());
			}


			if (check) {
				if (other.gameObject.tag == "LowerBorder") {
					FakeDestroy (transform);

				}
				else if (other.gameObject.tag == "Border") 
				{

				} 
				else {

					List<GameObject> list = CountBalls();

					foreach (GameObject mGameObject in list) {
						if (list.Count >= 3) {
							FakeDestroy(mGameObject.transform);
						} else {
							mGameObject.GetComponent<BaloonScript> ().isCounted = false;
						}
					}
				}
			}
		}
	}

	public List<GameObject> CountBalls()
	{
		isCounted = true;

		// This ball is marked before the search and visited balls are skipped, so each ball
		// appears once in the result, which includes this ball. For example, starting from one of
		// three touching reds returns a list of three.
		Collider2D[] allhits = Physics2D.OverlapCircleAll (transform.position, 0.69f);

		List<GameObject> list = new List<GameObject>();

		foreach (var item in allhits) {
			if (item.gameObject.GetComponent<BaloonScript>() != null) {
				BaloonScript script = item.gameObject.GetComponent<BaloonScript>();
				if (!script.isCounted) {
					if (script.ballColor.Equals (ballColor)) {
						List<GameObject> newlist = script.CountBalls ();
						foreach (GameObject mGameObject in newlist) {
							list.Add (mGameObject);
						}
					} 
				}
			}
		}

		list.Add (this.gameObject);

		return list;
	}

	void FakeDestroy(Transform trans)
	{
		// Hiding moves the object to local (0, 0, 10) instead of destroying it, so it stays in its
		// pool.
		trans.localPosition = new Vector3 (0, 0, 10);
	}

	public void Check()
	{
		Collider2D[] list = Physics2D.OverlapCircleAll (transform.position, 0.7f, 1 << LayerMask.NameToLayer("ball"));
		if (list.Length == 0 && setFalseIfFinal) {
			man.list.Add (this.gameObject);
		}

		for (int i = 0; i < list.Length; i++) {
			if (list [i].gameObject.GetComponent<BaloonScript> ().ballColor == ballColor) {
				list [i].gameObject.layer = LayerMask.NameToLayer ("current");
				list [i].gameObject.GetComponent<BaloonScript> ().check = true;
				list [i].gameObject.GetComponent<BaloonScript> ().setFalseIfFinal = true;
				list [i].gameObject.GetComponent<BaloonScript> ().Check ();
				man.list.Add (this.gameObject);
			}
		}
	}

	void OnApplicationQuit() 
	{
		PlayerPrefs.SetInt ("lastgame", -1);
		PlayerPrefs.SetInt ("karakter", -1);
		Debug.Log ("lastgame " + PlayerPrefs.GetInt ("lastgame"));
		Debug.Log ("karakter " + PlayerPrefs.GetInt ("karakter"));
	}
}
