/*
 * Drags a colour item with the pointer and glides it back in local space when released. On a drop
 * it shrinks the item to nothing while spinning it, then destroys it. Take hands the caller the
 * item's integer colour code.
 */
using UnityEngine;

public class ColorObject : MonoBehaviour {

	/// <summary>
	/// Integer code returned by Take.
	/// </summary>
	public int color;

	private bool isTaken;
	private bool left;
	private bool dropped;
	private Vector3 endPos;
	private Vector3 startPos;
	private Vector3 posToLerp;
	private Vector3 startSize;
	private Vector3 endSize;
	private float lerpTimer;

	// Use this for initialization
	void Start () {
		endPos = transform.localPosition;
		startSize = transform.localScale;
		endSize = Vector3.zero;
	}

	void FixedUpdate () {

		if (isTaken) {
			transform.position = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y);
		} else if (left) {
			lerpTimer += Time.deltaTime;
			transform.localPosition = Vector3.Lerp (startPos, endPos, lerpTimer);
			if (lerpTimer >= 1f) {
				lerpTimer = 0f;
				left = false;
				transform.localPosition = endPos;
			}
		} else if (dropped) {
			lerpTimer += Time.deltaTime;
			transform.localScale = Vector3.Lerp (startSize, endSize, lerpTimer);
			// Adds lerpTimer × 360 degrees each step on top of the current angle, so the spin
			// speeds up as the shrink goes on.
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z + (lerpTimer * 360f));
			if (lerpTimer >= 1f) {
				lerpTimer = 0;
				dropped = false;
				transform.position = posToLerp;
				// Destroy ends the object after this frame; the collider disabled in Take is not
				// re-enabled on this path.
				Destroy (gameObject);
			}
		}
	}

	public int Take () {
		isTaken = true;
		// Clearing left cancels a return glide in progress so the item can be grabbed mid-flight.
		left = false;
		lerpTimer = 0f;
		transform.GetComponent<CircleCollider2D> ().enabled = false;
		return color;
	}

	public void Leave () {
		isTaken = false;
		left = true;
		startPos = transform.localPosition;
		transform.GetComponent<CircleCollider2D> ().enabled = true;
	}

	public void Drop (Vector3 pos) {
		startPos = transform.localPosition;
		posToLerp = pos;
		isTaken = false;
		dropped = true;
	}
}
