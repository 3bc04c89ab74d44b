/*
 * Lets a brush follow the pointer while held and glide back to its starting local position over
 * one second after release. Separately, it fades its sprite toward a requested colour over one
 * second. Take and Leave switch between following and returning, and SetColor starts the fade.
 */
using UnityEngine;

public class BrushObject : MonoBehaviour {

	private SpriteRenderer renderer;
	private bool isTaken;
	private bool left;
	private Color currentColor;
	private Color nextColor;
	private Vector3 endPos;
	private Vector3 startPos;
	private bool shouldChangeColor;
	private float lerpTimer;
	private float colorTimer;

	public TutorialManager tutorialManager;

	// Use this for initialization
	void Start () {
		endPos = transform.localPosition;
		renderer = transform.GetComponent<SpriteRenderer>();
		currentColor = renderer.color;
	}
	
	void FixedUpdate () {

		if (shouldChangeColor) {
			colorTimer += Time.deltaTime;
			renderer.color = Color.Lerp (currentColor, nextColor, colorTimer);
			if (colorTimer >= 1f) {
				colorTimer = 0;
				shouldChangeColor = false;
				currentColor = nextColor;
				renderer.color = nextColor;
			}
		}

		if (isTaken) {
			// Uses world position while held; Leave then records the local position, so the glide
			// back works in local space.
			transform.position = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y);
		} else if (left) {
			lerpTimer += Time.deltaTime;
			transform.localPosition = Vector3.Lerp (startPos, endPos, lerpTimer);
			if (lerpTimer >= 1f) {
				lerpTimer = 0f;
				left = false;
				transform.localPosition = endPos;
			}
		}
	}

	public void SetColor (Color color) {
		nextColor = color;
		shouldChangeColor = true;
	}

	/// <summary>
	/// Returns the colour from the last finished fade, so during a fade it still reports the old
	/// colour.
	/// </summary>
	public Color GetColor () {
		return currentColor;
	}

	public void Take () {
		isTaken = true;
		// Clearing lerpTimer here means a grab in the middle of a glide makes the next glide start
		// from zero.
		lerpTimer = 0f;
		transform.GetComponent<BoxCollider2D> ().enabled = false;
	}

	public void Leave () {
		isTaken = false;
		left = true;
		startPos = transform.localPosition;
		transform.GetComponent<BoxCollider2D> ().enabled = true;
	}
}
