/*
 * Runs a scripted repair scene as a chain of DOTween completion callbacks. Start picks laptop or
 * tablet art from GameManager.Instance.selectionCheck and scales in four parts, which then become
 * draggable. Update waits until "chips" has four children and then brings in the gun once. Public
 * gunOut moves the gun away and opens a popup whose wires become draggable. Two fixWires calls
 * seat the wires and enable the needle, and tapNeedle blinks the "15" readout before everything
 * tweens out and the next button appears.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class s4_Chips : MonoBehaviour
{
		/// <summary>
		/// Set once in Update so the gun entrance and task effects fire a single time, even though
		/// Update runs every frame.
		/// </summary>
		bool checkChips;
		/// <summary>
		/// Counts fixWires calls; only the values 1 and 2 trigger any action, and later calls only
		/// increment it.
		/// </summary>
		int wireCount=0;
	public GameObject Laptop;
	public GameObject Tablet;
		void Start ()
		{
		Camera.main.aspect = 1.5f;
		GameManager.Instance.toolCount = 1;
		// Stays disabled until fixWires has seated the second wire.
		GameObject.Find ("needle").GetComponent<tk2dButton> ().enabled = false;
		// A value of 1 selects the laptop art; any other value, zero included, falls to the tablet
		// art.
		if (GameManager.Instance.selectionCheck == 1) {
			Laptop.SetActive (true);
			Tablet.SetActive (false);
			GameObject.Find ("text").GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("s1_Laptop/d/text");
			GameObject.Find ("15").GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("s1_Laptop/e/30");
		} else {
			Tablet.SetActive (true);
			Laptop.SetActive (false);
			GameObject.Find ("text").GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("s1_Laptop/b/text2");
			GameObject.Find ("15").GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("s2_Tablet/d/20");
		}
				// The delays .1, .3, .5 and .7 stagger the pops; part4 is the last to finish, at
				// 1.4 seconds, so its callback enables dragging only after every part has scaled
				// in.
				GameObject.Find ("part1").transform.DOScale (new Vector3 (1f, 1f, 1f), .7f).SetDelay (.1f).SetEase (Ease.OutElastic);
				GameObject.Find ("part2").transform.DOScale (new Vector3 (1f, 1f, 1f), .7f).SetDelay (.3f).SetEase (Ease.OutElastic);
				GameObject.Find ("part3").transform.DOScale (new Vector3 (1f, 1f, 1f), .7f).SetDelay (.5f).SetEase (Ease.OutElastic);
				GameObject.Find ("part4").transform.DOScale (new Vector3 (1f, 1f, 1f), .7f).SetDelay (.7f).SetEase (Ease.OutElastic).OnComplete (delegate(){
						dragParts ();
				});
		}

		void dragParts ()
		{
				for (int i=1; i<5; i++) {
						GameObject.Find ("part" + i).AddComponent<s4_drag> ();
			// A loop count of -1 repeats the pulse toward 0.9 scale forever, every half second.
			GameObject.Find ("part" + i).transform.DOScale (new Vector3 (.9f, .9f,1f), .5f).SetDelay (.1f).SetLoops (-1);

			
				}
		}

		void dragGun ()
		{
				GameObject.Find ("gun").AddComponent<s4_drag> ();
		GameObject.Find ("gun").transform.DOScale (new Vector3 (.6f, .6f,1f), .5f).SetDelay (.1f).SetLoops (-1);
		
		}

		public void gunOut ()
		{
		GameObject.Find ("gun").transform.DOLocalMove (new Vector3 (7f, -.52f, 1f), .7f).SetDelay (.3f).SetEase (Ease.InOutBack).OnComplete (delegate(){
						showPopup ();
				});
		}


		void showPopup ()
		{
				SoundManager.instance.PlayEffect (SoundManager.instance.whistle);
		GameObject.Find ("popup").transform.DOScale(new Vector3(1f,1f,1f), .7f).SetEase(Ease.OutElastic).OnComplete(delegate(){
			showWires();
		});
		}

		void showWires ()
		{
		GameObject.Find ("wire1").transform.DOLocalMove (new Vector3 (-1.24f, -3.07f, 1f), .7f).SetDelay (.1f).SetEase (Ease.OutBack);
				GameObject.Find ("wire2").transform.DOLocalMove (new Vector3 (-1.79f, -3.07f, 1f), .7f).SetDelay (.3f).SetEase (Ease.OutBack).OnComplete (delegate(){
						showText ();
				});
		}

		void showText ()
		{
		GameObject.Find ("text").transform.DOLocalMove (new Vector3 (-3.35f, -2.34f, 1f), .7f).SetDelay (.3f).SetEase (Ease.OutElastic).OnComplete (delegate(){
						dragWires ();
				});
		}

		void dragWires ()
		{
				for (int i=1; i<3; i++) {
			GameObject.Find ("wire" + i).AddComponent<s4_drag> ();
			GameObject.Find ("wire" + i).transform.DOScale (new Vector3 (.85f, .85f,1f), .5f).SetDelay (.1f).SetLoops (-1);

				}
		}
		/// <summary>
		/// The slot depends only on call order and not on which wire is passed: the first call puts
		/// it at x 0.22, the second at x -1.04.
		/// </summary>
		public void fixWires (GameObject wire)
		{
		wireCount++;
		if (wireCount == 1) {
			wire.transform.localPosition = new Vector3(0.22f, -2.18f);
		
				} 
		if (wireCount == 2) {
			wire.transform.localPosition = new Vector3(-1.04f, -2.18f);
			GameObject.Find ("needle").GetComponent<tk2dButton> ().enabled = true;
			GameObject.Find ("arrw5").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
		} 
		}


		/// <summary>
		/// The needle button is disabled first, so further taps cannot restart the one-second
		/// rotation to -28 degrees.
		/// </summary>
		void tapNeedle ()
		{
		GameObject.Find ("needle").GetComponent<tk2dButton> ().enabled = false;
		GameObject.Find ("arrw5").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
		GameObject.Find ("needle").transform.DORotate (new Vector3 (0f, 0f, -28f), 1f).SetEase (Ease.Linear).OnComplete (delegate(){
			showLowVolateg();
		});
		}

		void showLowVolateg ()
		{
		GameObject.Find ("15").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				// The coroutine restarts itself after each 0.5-second on/off cycle, so the
				// blinking lasts until stopMeter runs two seconds later.
				StartCoroutine (blinkEffect ());
				Invoke ("stopMeter", 2f);
		}

		IEnumerator blinkEffect ()
		{
				yield return new WaitForSeconds (.3f);
		GameObject.Find ("15").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				yield return new WaitForSeconds (.2f);
		GameObject.Find ("15").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
				StartCoroutine (blinkEffect ());
		}

		void stopMeter ()
		{
				// Halts the self-restarting blink coroutine before the exit sequence begins.
				StopAllCoroutines ();
		GameObject.Find ("wire1").transform.DOLocalMove (new Vector3 (.55f, -4.84f, 1f), .5f).SetDelay (.1f).SetEase (Ease.OutBack);
		GameObject.Find ("wire2").transform.DOLocalMove (new Vector3 (.0f, -4.84f, 1f), .5f).SetDelay (.3f).SetEase (Ease.OutBack).OnComplete (delegate() {
						popUPOut ();
				});
		GameObject.Find ("task").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("task").GetComponent<AudioSource> ().Play ();
				// The integer Random.Range excludes its upper bound, so the index always falls
				// within arrayOfCheerUps.
				SoundManager.instance.PlayEffect (SoundManager.instance.arrayOfCheerUps [Random.Range (0, SoundManager.instance.arrayOfCheerUps.Length)]);
		}

		void popUPOut () {
		GameObject.Find ("popup").transform.DOScale (new Vector3 (0f, 0f, 1f), .5f).SetEase (Ease.InOutBack).OnComplete (delegate() {
						textOutside ();
				});
				SoundManager.instance.PlayEffect (SoundManager.instance.whistle);
		}

		void textOutside ()
		{
		GameObject.Find ("text").transform.DOLocalMove (new Vector3 (-3.35f, -5f, 1f), .7f).SetEase (Ease.OutBack).OnComplete (delegate() {
						shownext ();
				});
		}

		void shownext ()
		{
		GameObject.Find ("stars").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("stars").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("next").transform.DOLocalMove (new Vector3 (3.5f, -1.6f, 1f), .7f).SetEase (Ease.OutElastic).OnComplete (delegate() {
						nextBtn ();
				});
				// The ad call runs at the same time as the next button starts its tween, not after
				// it.
				TsAdsManager.ShowUnityAd ();
		}

	void nextBtn()
	{ GameObject.Find ("next").GetComponent<LeftArrowEffect> ().enabled = true; 	}
		void next ()
        {
                // Scene build index 6 is loaded.
                Application.LoadLevel (6);
        }

		void Update ()
		{
		// The landscape orientation is reapplied on every frame.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// The check runs every frame; checkChips keeps it from firing again after "chips" reaches
		// exactly four children.
		if (GameObject.Find ("chips").transform.childCount == 4 && checkChips == false) {
			GameObject.Find ("gun").transform.DOLocalMove (new Vector3 (4.07f, -.52f, 1f), .7f).SetDelay (.3f).SetEase (Ease.OutBack).OnComplete (delegate() {
						dragGun ();
				});
			GameObject.Find ("task").GetComponent<ParticleSystem> ().Play ();
			GameObject.Find ("task").GetComponent<AudioSource> ().Play ();
			checkChips = true; 
				}
		}
}
