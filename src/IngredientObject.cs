/*
 * Drags an ingredient with the pointer and glides it back to its start over one second when
 * released. After Drop it instead shrinks and spins the ingredient away over one second, destroys
 * it and calls ShowTutorial(1).
 */
using UnityEngine;

public class IngredientObject : MonoBehaviour {

	private bool isTaken;
	private bool left;
	private bool dropped;
	private Vector3 endPos;
	private Vector3 startPos;
	private Vector3 startSize;
	private Vector3 endSize;
	private float lerpTimer;

	public TutorialManager tutorialManager;

	// Use this for initialization
	void Start () {
		endPos = transform.position;
		startSize = transform.localScale;
		endSize = Vector3.zero;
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
			// The spin adds lerpTimer × 360 degrees per step, so it speeds up as the item shrinks.
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z + (lerpTimer * 360f));
			if (lerpTimer >= 1f) {
				lerpTimer = 0f;
				dropped = false;
				Destroy (gameObject);
				// Destroy takes effect after the current frame, so this call still runs;
				// tutorialManager must be assigned.
				tutorialManager.ShowTutorial (1);
			}
		}
	}

	public void Take () {
		isTaken = true;
		left = false;
		lerpTimer = 0f;
		transform.GetComponent<CircleCollider2D> ().enabled = false;
	}

	public void Leave () {
		isTaken = false;
		left = true;
		startPos = transform.position;
		transform.GetComponent<CircleCollider2D> ().enabled = true;
	}

	/// <summary>
	/// lerpTimer is not cleared here; after a Take it is still zero, so the shrink starts at full
	/// size.
	/// </summary>
	public void Drop () {
		isTaken = false;
		dropped = true;
	}
}
