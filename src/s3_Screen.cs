/*
 * Runs a scripted repair scene for a laptop or a tablet, picked by
 * GameManager.Instance.selectionCheck (1 shows the laptop objects, anything else the tablet ones).
 * Each step is a DOTween animation whose OnComplete starts the next one, so control runs as a
 * chain: buttons slide in, a tool is dragged, the plier step opens the device, the second tool
 * takes out four screws, a popup shows wires for a meter, the reading blinks, and a next button
 * appears. The fields btnCheck, screwCount and wireCount, plus GameManager.Instance.toolCount,
 * carry progress between calls. Objects are looked up by name each time, so names such as "btn1",
 * "item2" and "screw3" must exist in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class s3_Screen : MonoBehaviour
{
	/// <summary>
	/// Count of gridBtn calls. Both gridBtn and dragTool build "btn"/"item" names from it, so it
	/// also decides which item becomes draggable.
	/// </summary>
	private int btnCheck;

	/// <summary>
	/// Screws handled so far; rePosTool picks a target position from this count.
	/// </summary>
	private int screwCount;

	/// <summary>
	/// Wires placed so far; fixWires picks a slot from this count.
	/// </summary>
	private int wireCount;
	public GameObject Laptop;
	public GameObject Tablet;
	public GameObject laptoBottom;
	public GameObject tabletBottom;
	public GameObject laptopBattery;
	public GameObject tabletBattery;
	void Start ()
	{
		// Forces a 3:2 width-to-height camera ratio whatever the screen shape.
		Camera.main.aspect = 1.5f;
		// Starts at 1 and rePosTool adds one per screw, so item2Pos sees 2 to 5, and only the
		// fourth screw (5 > 4) ends the screw stage.
		GameManager.Instance.toolCount = 1;
		// The needle stays untappable until fixWires places the second wire.
		GameObject.Find ("needle").GetComponent<tk2dButton> ().enabled = false;

		GameObject.Find ("btn1").transform.DOLocalMove (new Vector3 (3.88f, 0.97f,1), 0.7f).SetDelay(0.1f).SetEase(Ease.OutElastic);
		// Only btn2's tween calls gridBtn, so btn1 becomes tappable after both buttons have
		// arrived (0.3 s delay plus 0.7 s).
		GameObject.Find ("btn2").transform.DOLocalMove (new Vector3 (3.88f, -0.77f,1), 0.7f).SetDelay(0.3f).SetEase (Ease.OutElastic).OnComplete(()=>{gridBtn();});
		if(GameManager.Instance.selectionCheck==1){
			print("a");
			Laptop.SetActive(true);
			Tablet.SetActive(false);
			laptoBottom.SetActive(true);
			tabletBottom.SetActive(false);
			laptopBattery.SetActive(true);
			tabletBattery.SetActive(false);
			GameObject.Find ("text").GetComponent<SpriteRenderer>().sprite=Resources.Load<Sprite>("s1_Laptop/d/text");
		}
		else{
			print("b");
			Tablet.SetActive(true);
			Laptop.SetActive(false);
			tabletBottom.SetActive(true);
			laptoBottom.SetActive(false);
			tabletBattery.SetActive(true);
			laptopBattery.SetActive(false);
			GameObject.Find ("text").GetComponent<SpriteRenderer>().sprite=Resources.Load<Sprite>("s1_Laptop/b/text2");
		}
	}

	/// <summary>
	/// The first call (from Start) enables btn1; the second (from flipLaptop) enables btn2.
	/// </summary>
	private void gridBtn(){
		btnCheck++;
		GameObject.Find ("btn" + btnCheck).GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find ("btn" + btnCheck).AddComponent<ButtonEffect> ();
	}

	private void tapBtn (int num)
	{
		// Disabling the button blocks a second tap; the sprite then fades to half alpha to show it
		// is used.
		GameObject.Find ("btn" + num).GetComponent<tk2dButton> ().enabled = false;
		Destroy (GameObject.Find ("btn" + num).GetComponent<ButtonEffect> ());
		iTween.Stop (GameObject.Find ("btn" + num));
		GameObject.Find ("btn" + num).GetComponent<SpriteRenderer> ().DOColor (new Color (1f, 1f, 1f, 0.5f), 0.7f);
		GameObject.Find ("hit" + num).GetComponent<ParticleSystem> ().Play ();
		SoundManager.instance.PlayEffect (SoundManager.instance.otherSound);
		if (num == 1) {
			GameObject.Find ("item1").transform.DOLocalMove (new Vector3 (-3.85f, -0.3f,1), 0.7f).SetDelay (0.3f).SetEase(Ease.OutElastic).OnComplete(()=>{dragTool();});
		}
		if (num == 2) {
			GameObject.Find ("item2").transform.DOLocalMove (new Vector3 (-3.85f, -0.3f,1), 0.7f).SetDelay (0.3f).SetEase(Ease.OutElastic).OnComplete(()=>{dragTool();});
		}
	}

	/// <summary>
	/// Uses btnCheck, not the tapped number, so item1 is made draggable after the first gridBtn and
	/// item2 after the second.
	/// </summary>
	private void dragTool(){
		GameObject.Find ("item"+btnCheck).AddComponent<s3_drag> ();
		GameObject.Find ("item"+btnCheck).transform.localScale=new Vector3(1,1,1);
		// SetLoops(-1) repeats forever, restarting from the scale the tween began at. That is why
		// the scale is set to 1 first, giving a 1 to 0.9 pulse every 0.5 s.
		GameObject.Find ("item"+btnCheck).transform.DOScale (new Vector3 (0.9f, 0.9f,1), 0.5f).SetDelay(0.1f).SetLoops(-1);
	}

	/// <summary>
	/// The rotation is -45 degrees for the laptop and -73 for the tablet. After it, plierOut,
	/// laptopOut, flipLaptop and gridBtn run in turn, each waiting for the previous tween.
	/// </summary>
	public void plier(GameObject plier){
		if (GameManager.Instance.selectionCheck == 1) {
			plier.transform.DORotate (new Vector3 (0,0, -45), 0.5f).SetEase(Ease.Linear).OnComplete(()=>{plierOut();});
		}
		else {
			plier.transform.DORotate (new Vector3 (0,0, -73), 0.5f).SetEase(Ease.Linear).OnComplete(()=>{plierOut();});
		}
	}

	private void plierOut(){
		GameObject.Find ("item1").transform.DOLocalMove (new Vector3 (-7f, -1.58f,1), 0.7f).SetEase(Ease.Linear).OnComplete(()=>{laptopOut();});
	}

	private void laptopOut(){
		if (GameManager.Instance.selectionCheck == 1) {
			GameObject.Find ("laptop").transform.DOLocalMove (new Vector3 (-10f, -0.4f,1), 0.7f).SetDelay(0.3f).SetEase(Ease.Linear).OnComplete(()=>{flipLaptop();});
		} else {
			GameObject.Find ("tablet").transform.DOLocalMove (new Vector3 (-10f, -0.4f,1), 0.7f).SetDelay(0.3f).SetEase(Ease.Linear).OnComplete(()=>{flipLaptop();});
		}
	}

	private void flipLaptop(){
		if (GameManager.Instance.selectionCheck == 1) {
			// The completion of this bottom view enables btn2 through the second gridBtn call.
			GameObject.Find ("laptopbottom").transform.DOLocalMove (new Vector3 (0, -1.94f,1), 0.7f).SetEase (Ease.OutBack).OnComplete (() => {
				gridBtn ();
			});
		} else {
			GameObject.Find ("tabletbottom").transform.DOLocalMove (new Vector3 (0.08f, -0.95f,1), 0.7f).SetEase (Ease.OutBack).OnComplete (() => {
				gridBtn ();
			});
		}

	}


	/// <summary>
	/// Each call counts one screw and one tool use, and the target differs per device. A count
	/// above 4 matches no branch, so no tween runs and item2Pos is not reached.
	/// </summary>
	public void rePosTool(){
		screwCount++;
		GameManager.Instance.toolCount++;
		if (GameManager.Instance.selectionCheck == 1) {
			if (screwCount == 1) {
				GameObject.Find ("screw" + screwCount).transform.DOLocalMove (new Vector3 (3, -2.17f,1), 0.7f).SetEase (Ease.OutBack).OnComplete (() => {
					item2Pos ();
				});
			}
			if (screwCount == 2) {
				GameObject.Find ("screw" + screwCount).transform.DOLocalMove (new Vector3 (-3, -2.07f,1), 0.7f).SetEase (Ease.OutBack).OnComplete (() => {
					item2Pos ();
				});
			}
			if (screwCount == 3) {
				GameObject.Find ("screw" + screwCount).transform.DOLocalMove (new Vector3 (3.6f, -2.17f,1), 0.7f).SetEase (Ease.OutBack).OnComplete (() => {
					item2Pos ();
				});
			}
			if (screwCount == 4) {
				GameObject.Find ("screw" + screwCount).transform.DOLocalMove (new Vector3 (-3.6f, -2.07f,1), 0.7f).SetEase (Ease.OutBack).OnComplete (() => {
					item2Pos ();
				});
			}
		} else {
			if (screwCount == 1) {
				GameObject.Find ("screw" + screwCount).transform.DOLocalMove (new Vector3 (-3.52f, -2.17f,1), 1).SetEase (Ease.OutBack).OnComplete (() => {
					item2Pos ();
				});
			}
			if (screwCount == 2) {
				GameObject.Find ("screw" + screwCount).transform.DOLocalMove (new Vector3 (-3.37f, 2.48f,1), 1).SetEase (Ease.OutBack).OnComplete (() => {
					item2Pos ();
				});
			}
			if (screwCount == 3) {
				GameObject.Find ("screw" + screwCount).transform.DOLocalMove (new Vector3 (-3.28f, 2.47f,1), 1).SetEase (Ease.OutBack).OnComplete (() => {
					item2Pos ();
				});
			}
			if (screwCount == 4) {
				GameObject.Find ("screw" + screwCount).transform.DOLocalMove (new Vector3 (-3.5f, -2.46f,1), 1).SetEase (Ease.OutBack).OnComplete (() => {
					item2Pos ();
				});
			}
		}
	}

	/// <summary>
	/// After the fourth screw toolCount is 1 + 4 = 5, so item2 moves to x = -7 and the buttons
	/// follow. After screws 1 to 3 item2 returns and dragTool runs again for item{btnCheck}.
	/// </summary>
	private void item2Pos(){
		if (GameManager.Instance.toolCount > 4) {
			GameObject.Find ("item2").transform.DOLocalMove (new Vector3 (-7f, -0.3f,1), 0.7f).SetEase(Ease.OutBack).OnComplete(()=>{BtnsOut();});
		} else {
			GameObject.Find ("item2").transform.DOLocalMove (new Vector3 (-3.85f, -0.3f,1), 0.7f).SetDelay (0.3f).SetEase(Ease.OutElastic).OnComplete(()=>{dragTool();});
		}
		GameObject.Find ("task").GetComponent<ParticleSystem> ().Play ();
		// Integer Random.Range excludes its upper bound, so any index of a non-empty array can be
		// picked.
		SoundManager.instance.PlayEffect (SoundManager.instance.arrayOfCheerUps [Random.Range (0, SoundManager.instance.arrayOfCheerUps.Length)]);
		SoundManager.instance.PlayEffect (SoundManager.instance.otherSound);
	}

	/// <summary>
	/// Only btn2's tween continues the chain into popUp.
	/// </summary>
	private void BtnsOut(){
		GameObject.Find ("btn1").transform.DOLocalMove (new Vector3 (7f, 0.97f,1), 0.7f).SetDelay(0.1f).SetEase(Ease.OutElastic);
		GameObject.Find ("btn2").transform.DOLocalMove (new Vector3 (7f, -0.77f,1), 0.7f).SetDelay(0.3f).SetEase (Ease.OutElastic).OnComplete(()=>{popUp();});
	}

	private void popUp(){
		SoundManager.instance.PlayEffect (SoundManager.instance.whistle);
		// The popup grows to full scale, then showWires, showText and dragWires run in turn.
		GameObject.Find ("popup").transform.DOScale (new Vector3 (1, 1,1), 0.7f).SetEase (Ease.OutElastic).OnComplete (() => {
			showWires ();
		});

	}

	private void showWires(){
		GameObject.Find ("wire1").transform.DOLocalMove (new Vector3 (-1.34f, -3.07f,1), 0.7f).SetDelay(0.1f).SetEase(Ease.OutBack);
		GameObject.Find ("wire2").transform.DOLocalMove (new Vector3 (-1.89f, -3.07f,1), 0.7f).SetDelay(0.3f).SetEase (Ease.OutBack).OnComplete(()=>{showText();});
	}

	private void showText(){
		GameObject.Find ("text").transform.DOLocalMove (new Vector3 (-3.35f, -2.34f,1), 0.7f).SetDelay(0.3f).SetEase(Ease.OutElastic).OnComplete(()=>{dragWires();});
	}

	private void dragWires(){
		// Covers wire1 and wire2.
		for (int i = 1; i < 3; i++) {
			GameObject.Find ("wire"+i).AddComponent<s3_drag>();
			GameObject.Find ("wire"+i).transform.DOScale (new Vector3 (0.85f, 0.85f,1), 0.5f).SetDelay(0.1f).SetLoops(-1);
		}
	}

	/// <summary>
	/// The first call puts the passed wire in the first slot. The second call uses the second slot
	/// and unlocks the needle and its arrow. Later calls only raise the counter. The two-argument
	/// Vector3 sets z to 0, unlike the z = 1 used by the tweens.
	/// </summary>
	public void fixWires(GameObject wire){
		wireCount++;
		if (wireCount == 1) {
			wire.transform.localPosition = new Vector3 (0.22f, -2.18f);
		}
		if (wireCount == 2) {
			wire.transform.localPosition = new Vector3 (-1.04f, -2.18f);
			GameObject.Find ("needle").GetComponent<tk2dButton> ().enabled = true;
			GameObject.Find ("arrw3").GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
		}
	}

	/// <summary>
	/// Disables the needle and hides arrw3, then turns the needle to -28 degrees before showing the
	/// reading.
	/// </summary>
	private void tapNeedle(){
		GameObject.Find ("needle").GetComponent<tk2dButton> ().enabled = false;
		GameObject.Find ("arrw3").GetComponent<SpriteRenderer>().color=new Color(1,1,1,0);
		GameObject.Find ("needle").transform.DORotate (new Vector3 (0, 0,-28), 0.7f).SetEase (Ease.Linear).OnComplete (() => {
			showLowVolateg ();});
	}

	private void showLowVolateg(){
		GameObject.Find ("15").GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
		// The blinking continues until stopMeter runs 2 s later.
		StartCoroutine(blinkEffect());
		Invoke("stopMeter",2f);
	}

	/// <summary>
	/// Each pass shows "low" after 0.3 s, hides it after 0.2 s, then starts a fresh copy. The cycle
	/// repeats every 0.5 s until StopAllCoroutines ends it.
	/// </summary>
	IEnumerator blinkEffect()
	{
		yield return new WaitForSeconds(0.3f);
		GameObject.Find ("low").GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
		yield return new WaitForSeconds(0.2f);
		GameObject.Find ("low").GetComponent<SpriteRenderer>().color=new Color(1,1,1,0);
		StartCoroutine(blinkEffect());
	}

	private void stopMeter(){
		// Ends the blink chain; StopAllCoroutines stops every coroutine started on this component.
		StopAllCoroutines();
		GameObject.Find ("wire1").transform.DOLocalMove (new Vector3 (0.55f, -4.84f,1), 0.5f).SetDelay(0.1f).SetEase(Ease.OutBack);
		GameObject.Find ("wire2").transform.DOLocalMove (new Vector3 (0, -4.84f,1), 0.5f).SetDelay(0.3f).SetEase (Ease.OutBack).OnComplete(()=>{popUPOut();});
	}

	private void popUPOut(){
		SoundManager.instance.PlayEffect (SoundManager.instance.whistle);
		GameObject.Find ("popup").transform.DOScale (new Vector3 (0, 0,1), 0.5f).SetEase (Ease.InOutBack).OnComplete (() => {
			textOutside ();
		});

	}

	private void textOutside(){
		// Moves the text down to y = -5 before the stars and the next button appear.
		GameObject.Find ("text").transform.DOLocalMove (new Vector3 (-3.35f, -5f,1), 0.7f).SetEase(Ease.OutBack).OnComplete(()=>{shownext();});
	}

	private void shownext(){
		GameObject.Find ("stars").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("stars").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("next").transform.DOLocalMove (new Vector3 (3.5f, -1.6f,1), 0.7f).SetEase(Ease.OutElastic).OnComplete (() => {
			nextBtn();});
	}

	private void nextBtn(){
		// Turns on the arrow effect once the next button has settled.
		GameObject.Find ("next").GetComponent<LeftArrowEffect> ().enabled = true;
	}
	private void next(){
		// Application.LoadLevel loads the scene at build index 5 in the build settings.
		Application.LoadLevel (5);
	}

	void Update(){
		// Set again every frame, which keeps the screen in landscape-left.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
}
