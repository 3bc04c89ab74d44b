/*
 * Moves one pooled arrow leftward once activated, tells the dance manager which direction is
 * expected while the arrow is between the two active markers, and swaps its sprite and rotation by
 * tag as it enters the window, leaves it and runs off the track. DancingManager places the arrow
 * at its spawn point and then calls Activate. From then on FixedUpdate drives it until it reaches
 * mostLeft or a SetDone fade ends, and Deactivate snaps it back to where it was at Awake.
 * FixedUpdate stops when Time.timeScale is zero, so a tutorial pause freezes every arrow in place.
 */
using UnityEngine;

public class ArrowObject : MonoBehaviour {

	/// <summary>
	/// Direction code passed to SetMove; DancingManager compares it with swipes coded 1 right, 2
	/// down, 3 left, 4 up.
	/// </summary>
	public int move;
	public Transform activeRight, activeLeft, mostLeft;

	private bool isActivated;

	/// <summary>
	/// returnPos is the parking spot recorded in Awake; pos is captured in Activate, so the arrow
	/// keeps that y and z while only x changes.
	/// </summary>
	private Vector3 returnPos, pos;
	private float speed;
	private bool isTheMove, isDone;
	private float doneCounter;
	public Sprite finishedMove, inputBoxArrow, normalSprite;
	public DancingManager manager;
	private SpriteRenderer renderer;
	private Color color;
    public TutorialManager tm;
    public DancingManager dm;
    public int index;
	void Awake () {
		returnPos = transform.position;
		// Fixed world units per physics step, not scaled by elapsed time, so travel speed depends
		// on the fixed timestep.
		speed = 0.03f;
		renderer = transform.GetComponent<SpriteRenderer> ();
		color = renderer.color;
	}

	void FixedUpdate () {

		if (isActivated) {

			transform.position = new Vector3 (transform.position.x - speed, pos.y, pos.z);

			// isTheMove latches on the first step inside the window, so SetMove with this arrow's
			// code is sent once per pass, not every step.
			if (!isTheMove) {
				if (transform.position.x < activeRight.position.x) {
					if (transform.position.x > activeLeft.position.x) {
						isTheMove = true;
						manager.SetMove (move, this);

					InputBoxArrowSprite();
					if(tm)
					{
						// Runs only when tm is assigned; the dance manager then decides whether to
						// pause for the tutorial.
						dm.ShowT(index);
					}
					}
				}
			} else if (transform.position.x <= activeLeft.position.x) {
				// Once the arrow is past activeLeft, the expected move goes back to 0. No swipe
				// produces 0, so a late swipe counts as a miss.
				isTheMove = false;
				manager.SetMove (0, this);
				FinishedArrowSprite ();
			}

			if (isDone) {
				doneCounter += Time.deltaTime;
				// Fades alpha toward zero over one second of fixed time; at doneCounter 0.5 alpha
				// is half the original. The expected move is held at 0 on every step of the fade.
				renderer.color = Color.Lerp (color, new Color (color.r, color.g, color.b, 0f), doneCounter);
				manager.SetMove (0, this);
				if (doneCounter >= 1f) {
					doneCounter = 0f;
					// Colour is restored before deactivating so the pooled arrow is opaque on its
					// next pass.
					renderer.color = color;
					isDone = false;
					isTheMove = false;
					Deactivate ();
				}
			}

			// Running off the left end parks the arrow and resets its sprite and rotation for
			// reuse.
			if (transform.position.x <= mostLeft.position.x) {
				Deactivate ();
				NormalArrowSprite();
			}
		}
	}

	public void Activate () {
		pos = transform.position;
		isActivated = true;
	}

	public void SetDone () {
		isDone = true;
	}

	private void Deactivate () {
		isActivated = false;
		transform.position = returnPos;
	}

	private void FinishedArrowSprite ()
	{
		// Applies only between mostLeft and activeLeft, that is, after the arrow has left the
		// window.
		if (transform.position.x >= mostLeft.position.x) {
			if (transform.position.x <= activeLeft.position.x) {
				
				if (gameObject.tag == "Left") {
					gameObject.transform.eulerAngles = new Vector3 (0, 0, 90);
				} else if (gameObject.tag == "Up") {
					gameObject.transform.eulerAngles = new Vector3 (0, 0, 0);
				} else if (gameObject.tag == "Down") {
					gameObject.transform.eulerAngles = new Vector3 (0, 0, 180);
				} else if (gameObject.tag == "Right") {
					gameObject.transform.eulerAngles = new Vector3 (0, 0, -90);
				}

				gameObject.GetComponent<SpriteRenderer>().sprite = finishedMove;
			}
		}
	}

	private void InputBoxArrowSprite()
	{
		if (transform.position.x >= activeLeft.position.x) {
			if (transform.position.x <= activeRight.position.x) {

				if (gameObject.tag == "Left") {
					gameObject.transform.eulerAngles = new Vector3 (0, 0, 90);
				} else if (gameObject.tag == "Up") {
					gameObject.transform.eulerAngles = new Vector3 (0, 0, 0);
				} else if (gameObject.tag == "Down") {
					gameObject.transform.eulerAngles = new Vector3 (0, 0, 180);
				} else if (gameObject.tag == "Right") {
					gameObject.transform.eulerAngles = new Vector3 (0, 0, -90);
				}

				gameObject.GetComponent<SpriteRenderer>().sprite = inputBoxArrow;
			}
		}
	}

	private void NormalArrowSprite()
	{
		// These rotations differ from the two window sprites. The Right arrow also gets flipX set,
		// and nothing here clears it.
		if (gameObject.tag == "Left") {
			gameObject.transform.eulerAngles = new Vector3 (0, 0, 0);
		} else if (gameObject.tag == "Up") {
			gameObject.transform.eulerAngles = new Vector3 (0, 0, -90);
		} else if (gameObject.tag == "Down") {
			gameObject.transform.eulerAngles = new Vector3 (0, 0, 90);
		} else if (gameObject.tag == "Right") {
			gameObject.transform.eulerAngles = new Vector3 (0, 0, 0);
			gameObject.GetComponent<SpriteRenderer> ().flipX = true;
		}

		gameObject.GetComponent<SpriteRenderer>().sprite = normalSprite;
	}
}
