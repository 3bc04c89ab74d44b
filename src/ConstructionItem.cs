/*
 * Drags a construction piece with the pointer in world space, then over one second either glides
 * it back to where it started (Leave) or glides it to a given spot (Drop). A separate one-second
 * fade, started by SetColor, blends the sprite toward a new colour and can overlap either glide.
 */
using UnityEngine;

public class ConstructionItem : MonoBehaviour {

	private SpriteRenderer renderer;
	private bool isTaken;
	private bool left;
	private bool dropped;
	private Vector3 endPos;
	private Vector3 startPos;
	private Vector3 posToLerp;
	private float lerpTimer;
	private float colorTimer;
	private Color currentColor;
	private Color nextColor;
	private bool shouldChangeColor;

	// Use this for initialization
	void Start () {
		// endPos never changes after Start, so a later Leave returns the piece to its original
		// place, not to where it was last dropped.
		endPos = transform.position;
		renderer = transform.GetComponent<SpriteRenderer>();
		currentColor = renderer.color;
		nextColor = currentColor;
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
			transform.position = Vector3.Lerp (startPos, posToLerp, lerpTimer);
			if (lerpTimer >= 1f) {
				lerpTimer = 0f;
				dropped = false;
				// The collider, off since Take, comes back only when the drop glide finishes, so
				// the piece cannot be picked up while it is moving.
				transform.GetComponent<BoxCollider2D> ().enabled = true;
				transform.position = posToLerp;
			}
		}

		// The colour fade has its own timer, so it can run beside a glide.
		if (shouldChangeColor) {
			colorTimer += Time.deltaTime;
			renderer.color = Color.Lerp (currentColor, nextColor, colorTimer);
			if (colorTimer >= 1f) {
				currentColor = nextColor;
				colorTimer = 0;
				renderer.color = nextColor;
				shouldChangeColor = false;
			}
		}
	}

	public void Take () {
		isTaken = true;
		left = false;
		transform.GetComponent<BoxCollider2D> ().enabled = false;
		// Resetting here makes the next glide start from zero.
		lerpTimer = 0;
	}

	public void Leave () {
		isTaken = false;
		left = true;
		startPos = transform.position;
		transform.GetComponent<BoxCollider2D> ().enabled = true;
	}

	public void Drop (Vector3 pos) {
		// lerpTimer is not cleared here; after a Take it is still zero, so the glide starts
		// exactly at startPos.
		startPos = transform.position;
		posToLerp = pos;
		isTaken = false;
		dropped = true;
	}

	public void SetColor (Color color) {
		// The fade blends from currentColor, which updates only when a fade completes. Calling
		// this again mid-fade keeps the timer running toward the new target.
		nextColor = color;
		shouldChangeColor = true;
	}
}
