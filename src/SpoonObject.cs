/*
 * Drags a spoon with the pointer and glides it back to its start when released. Drop instead
 * stretches its scale to a fixed (2, 5, 1) over one second and leaves it there.
 */
using UnityEngine;

public class SpoonObject : MonoBehaviour {

	private bool isTaken;
	private bool left;
	private bool dropped;
	private Vector3 endPos;
	private Vector3 startPos;
	private Vector3 startSize;
	private Vector3 endSize;
	private float lerpTimer;

	// Use this for initialization
	void Start () {
		endPos = transform.position;
		startSize = transform.localScale;
		endSize = new Vector3 (2f, 5f, 1f);
	}

	void FixedUpdate () {

		if (isTaken) {
			transform.position = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y);
		} else if (left) {
			lerpTimer += Time.deltaTime;
			transform.position = Vector3.Lerp (startPos, endPos, lerpTimer);
			if (lerpTimer >= 1f) {
				lerpTimer = 0f;
				left = false;
				transform.position = endPos;
			}
		} else if (dropped) {
			lerpTimer += Time.deltaTime;
			transform.localScale = Vector3.Lerp (startSize, endSize, lerpTimer);
			if (lerpTimer >= 1f) {
				lerpTimer = 0f;
				// The spoon keeps its stretched scale and stays where it was dropped; nothing
				// resets the scale, and its collider stays disabled from Take.
				dropped = false;
			}
		}
	}

	public void Take () {
		isTaken = true;
		left = false;
		lerpTimer = 0f;
		transform.GetComponent<BoxCollider2D> ().enabled = false;
	}

	public void Leave () {
		isTaken = false;
		left = true;
		// If Leave follows a Drop, the spoon glides home but keeps whatever scale the drop
		// reached.
		startPos = transform.position;
		transform.GetComponent<BoxCollider2D> ().enabled = true;
	}

	public void Drop () {
		isTaken = false;
		dropped = true;
	}
}
