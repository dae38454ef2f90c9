/*
 * Makes a sprite draggable with the mouse and, for objects named item1 and item2, checks each drag
 * frame whether the object is inside a target rectangle in world space. OnMouseDown stores the
 * grab offset, pauses the object's DOTween animation and shows a hint arrow. OnMouseDrag moves the
 * object and runs the drop or scrub logic. OnMouseUp returns the object to the position and
 * sorting order saved in Start. Which target and arrow item2 uses depends on the shared
 * GameManager.Instance.towel flag, which finishing the first scrub clears.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Unity only sends the OnMouse callbacks to objects with a collider, so a BoxCollider is required.
/// </summary>
[RequireComponent(typeof(BoxCollider))]

public class s1_drag : MonoBehaviour {
	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;

	/// <summary>
	/// screenPoint is only read, so its z of 0 is the depth passed to every ScreenToWorldPoint
	/// call.
	/// </summary>
	private Vector3 screenPoint;
	private Vector3 offset;
	public Vector3 pos;
	public int sort_ord;
	/// <summary>
	/// Tracks whether the object moved between sampled drag frames. When it is 0, the current
	/// position is stored and it becomes 1. It goes back to 0 once the position differs from the
	/// stored one. The scrub branches only progress while it is 0, so holding still stops the
	/// scrubbing.
	/// </summary>
	private int movedFlag = 0;
	private Vector3 objPos;

	// Use this for initialization
	void Start () {
		// These are captured once so OnMouseUp can restore both after every release.
		pos = gameObject.transform.position;
		sort_ord = gameObject.GetComponent<SpriteRenderer>().sortingOrder;

	}

	/// <summary>   
	/// onMouse Down Event
	/// </summary>   
			void OnMouseDown()
			{
				// Keeps the distance between pointer and object so the sprite does not jump to the
				// cursor when grabbed.
				offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

		SoundManager.instance.PlayEffect (SoundManager.instance.arrayRandomSounds [Random.Range (0, SoundManager.instance.arrayRandomSounds.Length)]);
		if(transform.name == "item1")
		{
			transform.DOPause ();
			GameObject.Find ("arrw1").GetComponent<SpriteRenderer>().color = new Color (1f,1f,1f, 1f);
			// Sorting order 60 lifts the dragged sprite above anything with a lower order until
			// release.
			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 60;
		}
		if(transform.name == "item2")
		{
			transform.DOPause ();
			// The arrow shown matches the target OnMouseDrag will test, chosen by the same towel
			// flag.
			if(GameManager.Instance.towel)
			{
				GameObject.Find ("arrw1").GetComponent<SpriteRenderer>().color = new Color (1f,1f,1f, 1f);
			}
			else
			{
				GameObject.Find ("arrw2").GetComponent<SpriteRenderer>().color = new Color (1f,1f,1f, 1f);
			}
			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 60;
		}

				if(ActionDownEvent != null) {
					ActionDownEvent();
					}

			}

	/// <summary>   
	/// onMouse Drag Event
	/// </summary>
			void OnMouseDrag()
			{
				Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
				Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
				// z is forced to 0 so the sprite stays on the 2D plane whatever depth the
				// conversion returns.
				gameObject.transform.position = new Vector3(curPosition.x, curPosition.y, 0);

				if (movedFlag == 0) {
					objPos = transform.position;
					movedFlag = 1;

				}
				if (objPos != transform.position)
					movedFlag = 0;

		if (transform.name == "item1") {
			// item1 is accepted as soon as it is inside x from -2.55 to -0.2 and y from -0.37 to
			// 1.63, all exclusive.
			if (gameObject.transform.position.x > -2.55f) {
				if (gameObject.transform.position.y > -.37f) {
					if (gameObject.transform.position.x < -.2f) {
						if (gameObject.transform.position.y < 1.63f) {
							// Destroy takes effect at the end of the frame, so the rest of this
							// call, including ActionMoveEvent, still runs. After that, no further
							// mouse callbacks reach this object.
							Destroy (gameObject.GetComponent<s1_drag> ());
							Destroy (gameObject.GetComponent<BoxCollider> ());
							SoundManager.instance.PlayEffect (SoundManager.instance.arrayRandomSounds [Random.Range (0, SoundManager.instance.arrayRandomSounds.Length)]);
							transform.DOKill ();
							GameObject.Find ("arrw1").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
							gameObject.transform.localPosition = new Vector3 (-2.43f, -0.22f);


							GameObject.Find ("s1_Laptop").GetComponent<s1_Laptop> ().bottle (gameObject);



						}
					}

				}
			}
		}
		if(transform.name == "item2")
		{
			if (GameManager.Instance.towel == true) {
				if (gameObject.transform.position.x > -2.55f) {
					if (gameObject.transform.position.y > -.37f) {
						if (gameObject.transform.position.x < -.2f) {
							if (gameObject.transform.position.y < 1.63f && movedFlag == 0) {
								if (GameObject.Find ("scrub").GetComponent<AudioSource> ().isPlaying == false) {GameObject.Find ("scrub").GetComponent<AudioSource> ().Play ();
								}
								// Each qualifying frame lowers both alphas by 0.009. Starting from
								// 1, alpha is still 0.001 after 111 steps and falls below 0 on
								// step 112, so the completion branch runs on the next qualifying
								// frame.
								if (GameObject.Find ("splash1").GetComponent<SpriteRenderer> ().color.a > 0) {
									GameObject.Find ("splash1").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, GameObject.Find ("splash1").GetComponent<SpriteRenderer> ().color.a - 0.009f);
									GameObject.Find ("dirt1").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, GameObject.Find ("dirt1").GetComponent<SpriteRenderer> ().color.a - 0.009f);
								} else {
									Destroy (gameObject.GetComponent<s1_drag> ());
									Destroy (gameObject.GetComponent<BoxCollider> ());
									GameObject.Find ("arrw1").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
									GameObject.Find ("scrub").GetComponent<AudioSource> ().Stop ();
									GameObject.Find ("task").GetComponent<ParticleSystem> ().Play ();
									GameObject.Find ("task").GetComponent<AudioSource> ().Play ();
									SoundManager.instance.PlayEffect (SoundManager.instance.arrayOfCheerUps [Random.Range (0, SoundManager.instance.arrayOfCheerUps.Length)]);
									GameObject.Find ("s1_Laptop").GetComponent<s1_Laptop> ().rePos (gameObject);
									// Clearing the flag makes later item2 drags use the second
									// rectangle and the arrw2 arrow.
									GameManager.Instance.towel = false;

								}
							}
						}

					}
				}
			} else {
				// Second target: x from 0.36 to 2.1 and y from -0.57 to 0.9. Finishing here calls
				// towelOut and leaves the towel flag false.
				if (gameObject.transform.position.x > .36f) {
					if (gameObject.transform.position.y > -.57f) {
						if (gameObject.transform.position.x < 2.1f) {
							if (gameObject.transform.position.y < 0.9f && movedFlag == 0) {
								if (GameObject.Find ("scrub").GetComponent<AudioSource> ().isPlaying == false) {GameObject.Find ("scrub").GetComponent<AudioSource> ().Play ();
								}
								if (GameObject.Find ("splash2").GetComponent<SpriteRenderer> ().color.a > 0) {
									GameObject.Find ("splash2").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, GameObject.Find ("splash2").GetComponent<SpriteRenderer> ().color.a - 0.009f);
									GameObject.Find ("dirt2").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, GameObject.Find ("dirt2").GetComponent<SpriteRenderer> ().color.a - 0.009f);
								} else {
									Destroy (gameObject.GetComponent<s1_drag> ());
									Destroy (gameObject.GetComponent<BoxCollider> ());
									GameObject.Find ("scrub").GetComponent<AudioSource> ().Stop ();
									GameObject.Find ("task").GetComponent<ParticleSystem> ().Play ();
									GameObject.Find ("task").GetComponent<AudioSource> ().Play ();
									SoundManager.instance.PlayEffect (SoundManager.instance.arrayOfCheerUps [Random.Range (0, SoundManager.instance.arrayOfCheerUps.Length)]);
									GameObject.Find ("arrw2").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
									GameObject.Find ("s1_Laptop").GetComponent<s1_Laptop> ().towelOut (gameObject);

								}
							}
						}

					}
				}
			}
		}

				if(ActionMoveEvent != null) {
					ActionMoveEvent();
					}
			}
	/// <summary>   
	/// onMouse Up Event
	/// </summary>     
			void OnMouseUp()
			{
				Cursor.visible = true;


		if(transform.name == "item1")
		{
			// DORestart replays the paused tween from its start, and the stored position undoes
			// the drag.
			transform.DORestart ();
			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = sort_ord;
			gameObject.transform.position = pos;
			GameObject.Find ("arrw1").GetComponent<SpriteRenderer>().color = new Color (1f,1f,1f, 0f);
		}
		if(transform.name == "item2")
		{
			transform.DORestart ();
			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = sort_ord;
			gameObject.transform.position = pos;
			GameObject.Find ("scrub").GetComponent<AudioSource> ().Stop ();
				
			if (GameManager.Instance.towel) {
				GameObject.Find ("arrw1").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
			} else {
				GameObject.Find ("arrw2").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
			}
		}
				if(ActionUpEvent != null) {
					ActionUpEvent();
					}
			}
}
