/*
 * Runs a repair scene with a laptop or tablet, chosen by GameManager.Instance.selectionCheck. The
 * steps are chained through tween OnComplete callbacks. Two buttons slide in and are enabled one
 * at a time. Each tapped button brings its tool in to be dragged, and the second tool goes out
 * after the shared toolCount passes 4. The device then flips to its back, four screws are unlocked
 * one by one for the screwdriver, and the scene ends with stars and a next button. btnCheck and
 * the static screwCount act as step counters, so these methods depend on being called in this
 * order.
 */
using UnityEngine;
using DG.Tweening;

// cleaning tools are placed and draggable

// accordingly, 1/2 tools are used

public class s5_Broken : MonoBehaviour
{

    /// <summary>
    /// Counts enabled buttons from 0. gridBtn raises it to pick "btn1" then "btn2", and dragTool
    /// reads it to pick the matching "item" object.
    /// </summary>
    private int btnCheck;

    // laptop
    public GameObject Laptop;
    public GameObject Tablet;


    public GameObject laptoBottom;
    public GameObject tabletBottom;

    // screwdriver
    public static int screwCount = 0;
    

    // Use this for initialization
    void Start()
    {
        // for ipad hd
        Camera.main.aspect = 1.5f;

        // reset
        GameManager.Instance.toolCount = 1;
        // Reset here because a static field keeps its value when the scene is loaded again, unlike
        // the instance fields.
        screwCount = 0;

        // condition of laptop or tablet
        if (GameManager.Instance.selectionCheck == 1)
        {
            // A selectionCheck of 1 shows the laptop and its bottom; any other value shows the
            // tablet set.
            laptoBottom.SetActive(true);
            tabletBottom.SetActive(false);

            Laptop.SetActive(true);
            Tablet.SetActive(false);

           // screen display
            GameObject.Find("screen").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("s1_Laptop/a/screen");
            // The tablet screen sprite uses its own scale (0.7) and x offset, so each branch
            // places the shared "screen" object differently.
            GameObject.Find("screen").transform.localScale = new Vector3(1, 1);
            GameObject.Find("screen").transform.localPosition = new Vector3(-2.02f, 2.3f);
        }
        else
        {
            tabletBottom.SetActive(true);
            laptoBottom.SetActive(false);

            Tablet.SetActive(true);
            Laptop.SetActive(false);

            // screen display
            GameObject.Find("screen").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("s2_Tablet/e/screen");
            GameObject.Find("screen").transform.localScale = new Vector3(0.7f, 0.7f);
            GameObject.Find("screen").transform.localPosition = new Vector3(-0.7f, 2.3f);
        }

		// Move btns on Screen ///////////////////////////////
        GameObject.Find("btn1").transform.DOLocalMove(new Vector3(3.88f, 0.97f, 1), 0.7f).SetDelay(0.1f).SetEase(Ease.OutElastic);
        // btn2 has the longer delay (0.3 s against 0.1 s), so its completion fires after both
        // buttons have arrived; gridBtn then enables only btn1.
        GameObject.Find("btn2").transform.DOLocalMove(new Vector3(3.88f, -0.77f, 1), 0.7f).SetDelay(0.3f).SetEase(Ease.OutElastic).OnComplete(() =>
        {
            gridBtn();
        });
		// Move btns on Screen ///////////////////////////////
		

    }

    void gridBtn()
    {
		// activate listner to btns
        btnCheck++;
        // btnCheck is raised before the lookup, so the first call enables "btn1" and the second
        // enables "btn2".
        GameObject.Find("btn"+btnCheck).GetComponent<tk2dButton>().enabled = true;
		// btn btnEffect
        GameObject.Find("btn"+btnCheck).AddComponent<ButtonEffect>();
    }

    // Taping btns
    void tapBtn(int num)
    {
		// deactivate listner to btns
        GameObject.Find("btn" + num).GetComponent<tk2dButton>().enabled = false;
		// btn btnEffect
        Destroy(GameObject.Find("btn" + num).GetComponent<ButtonEffect>());
        // Stops any iTween animation still on the button, then fades it to half alpha to mark it
        // as used.
        iTween.Stop(GameObject.Find("btn" + num));
        GameObject.Find("btn" + num).GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0.5f), 0.7f);
		// effect
        GameObject.Find("hit" + num).GetComponent<ParticleSystem>().Play();
        SoundManager.instance.PlayEffect(SoundManager.instance.otherSound);
        // condition if sony brush is tappped 
        if (num == 1)
        {
            // Each tapped number slides its own item to a fixed resting point, and that item
            // becomes draggable after it arrives.
            GameObject.Find("item1").transform.DOLocalMove(new Vector3(-2.6f, -1.83f, 1), 0.7f).SetDelay(0.3f).SetEase(Ease.OutElastic).OnComplete(() =>
            {
                dragTool();
            });
        }
		// condition if stanly brush is tappped 
        if(num == 2)
        {
            GameObject.Find("item2").transform.DOLocalMove(new Vector3(-4.03f, -1.09f, 1), 0.7f).SetDelay(0.3f).SetEase(Ease.OutElastic).OnComplete(() =>
           {
               dragTool();
           });
        }

    }

    /// <summary>
    /// Picks the item by btnCheck rather than by the tapped number, so it expects the tapped button
    /// to be the one most recently enabled.
    /// </summary>
    void dragTool()
    {
		// listenrs
        GameObject.Find("item"+btnCheck).AddComponent<s5_drag>();
        GameObject.Find("item"+btnCheck).transform.localScale = new Vector3(1, 1, 1);
        // Scale is set to 1 first so the endless loop (-1) keeps pulsing between 1 and 0.9 from a
        // known size.
        GameObject.Find("item"+btnCheck).transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.5f).SetDelay(0.1f).SetLoops(-1);
		
        // The four colliders col1 to col4 are switched on only once the second tool is in play.
        if(btnCheck == 2)
        {
            // for brush 1 and 2, use colliders 
            for (int i = 1;i  < 5 ; i++)
            {
                GameObject.Find("col"+i).GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

	// animate plier
    public void plier(GameObject plier)
    {
        // When the plier has moved aside, gridBtn enables the next button, which is how btn2
        // becomes tappable.
        plier.transform.DOLocalMove(new Vector3(-7f, -1.58f, 1), 0.5f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            gridBtn();
        });
    }

	// show second tool, if tool count is greater than 4 tools have to used
    public void rePosTool()
    {
        // toolCount starts at 1 from Start, so the calls take it to 2, 3, 4 and 5, and only the
        // fourth call goes past 4 and ends the tool stage.
        GameManager.Instance.toolCount++;
        if (GameManager.Instance.toolCount > 4)
        {
            print("end");
            GameObject.Find("item2").transform.DOLocalMove(new Vector3(-7f, -1.5f, 1), 0.7f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                btnsOut();
            });
            // Adds 1080 degrees, which is three full turns, while the tool leaves.
            GameObject.Find("item2").transform.DORotate(new Vector3(0, 0, 1080), 0.7f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
        }
        else
        {
            // rest tool transform
            GameObject.Find("item2").transform.localRotation = Quaternion.Euler(0, 0, 0);
            // Otherwise the tool's rotation is cleared and it returns to the point used in tapBtn,
            // to be dragged again.
            GameObject.Find("item2").transform.DOLocalMove(new Vector3(-4.03f, -1.09f, 1), 0.7f).SetDelay(0.3f).SetEase(Ease.OutElastic).OnComplete(() =>
            {
                dragToolAgain();
            });
        }
    }

    /// <summary>
    /// Same setup as dragTool but fixed to item2, because only the second tool is reused.
    /// </summary>
    void dragToolAgain()
    {
		// listeners
        GameObject.Find("item2").AddComponent<s5_drag>();
        GameObject.Find("item2").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("item2").transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.5f).SetDelay(0.1f).SetLoops(-1);
    }

	// remove tools from game after used and go to next level
    void btnsOut()
    {
		// move out btns
        GameObject.Find("btn1").transform.DOLocalMove(new Vector3(-8f, 0.97f, 1), 0.7f).SetDelay(0.1f).SetEase(Ease.InOutBack);
        // Starts the exit chain, in order: btnsOut, laptopOut, backsideLaptop, showScrews.
        GameObject.Find("btn2").transform.DOLocalMove(new Vector3(-8f, -0.77f, 1), 0.7f).SetDelay(0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            laptopOut();
        });
    }

    void laptopOut()
    {
		// move off laptop for screwing
        if (GameManager.Instance.selectionCheck == 1)
        {
            // Whichever device is shown slides off to x = -10 before its back panel comes in.
            GameObject.Find("laptop").transform.DOLocalMove(new Vector3(-10f, -0.53f, 1), 1f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                backsideLaptop();
            });
        }
        else
        {
            GameObject.Find("tablet").transform.DOLocalMove(new Vector3(-10f, -0.48f, 1), 1f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                backsideLaptop();
            });
        }

    }

    void backsideLaptop()
    {
		// enter backside of laptop
        if (GameManager.Instance.selectionCheck == 1)
        {
            // The laptop and tablet back panels stop at different heights.
            GameObject.Find("laptopbottom").transform.DOLocalMove(new Vector3(0f, -1.94f, 1), 1f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                showScrews();
            });
        }
        else
        {
            GameObject.Find("tabletbottom").transform.DOLocalMove(new Vector3(0f, -0.43f, 1), 1f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                showScrews();
            });
        }

    }

	// screws ani
    void showScrews()
    {
        GameObject.Find("screw1").transform.DOScale(new Vector3(1f, 1f, 1), 0.7f).SetDelay(0.1f).SetEase(Ease.OutElastic);
        GameObject.Find("screw2").transform.DOScale(new Vector3(1f, 1f, 1), 0.7f).SetDelay(0.3f).SetEase(Ease.OutElastic);
        GameObject.Find("screw3").transform.DOScale(new Vector3(1f, 1f, 1), 0.7f).SetDelay(0.5f).SetEase(Ease.OutElastic);
        // The screws grow in with delays of 0.1 to 0.7 s, and only the last one's completion
        // unlocks dragging.
        GameObject.Find("screw4").transform.DOScale(new Vector3(1f, 1f, 1), 0.7f).SetDelay(0.7f).SetEase(Ease.OutElastic).OnComplete(() =>
        {
            dragScrews();
        });
    }

    void dragScrews()
    {
        // Raised before the lookup, so each call activates the next screw: the first call
        // activates screw1 and the fourth activates screw4.
        screwCount++;
        GameObject.Find("screw"+screwCount).AddComponent<s5_drag>();
        GameObject.Find("screw" + screwCount).transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("screw" + screwCount).transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.3f).SetDelay(0.1f).SetLoops(-1);
    }

	// get screwdriver ani, to open backside of laptop
    public void screwDriver()
    {
        GameObject.Find("item3").transform.DOLocalMove(new Vector3(-3.82f, -0.7f, 1), 1f).SetDelay(0.2f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            dragItem3();
        });
    }

    void dragItem3()
    {
        // Uses the current screwCount, so with screwCount 2 the collider on "screw2a" becomes a
        // trigger for the screwdriver.
        GameObject.Find("screw"+screwCount+"a").GetComponent<BoxCollider>().isTrigger = true;

        GameObject.Find("item3").AddComponent<s5_drag>();
        GameObject.Find("item3").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("item3").transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.4f).SetDelay(0.1f).SetLoops(-1);
    }

	// reposition 3rd tool
    public void rePosDriver()
    {
        // A screwCount above 3 means screw4 has been handled, so the driver leaves and the scene
        // finishes; otherwise it returns and dragScrews moves on to the next screw.
        if (screwCount > 3)
        {
            GameObject.Find("item3").transform.DOLocalMove(new Vector3(-6f, -0.7f, 1), 0.7f).SetDelay(0.2f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                shownext();
            });
        }
        else
        {
            GameObject.Find("item3").transform.DOLocalMove(new Vector3(-3.82f, -0.7f, 1), 0.7f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                dragScrews();
            });
        }
    }

	// play stars, and show next button
    void shownext()
    {
        GameObject.Find("stars").GetComponent<ParticleSystem>().Play();
        GameObject.Find("stars").GetComponent<AudioSource>().Play();
        GameObject.Find("next").transform.DOLocalMove(new Vector3(3.5f, -1.6f, 1), 0.7f).SetEase(Ease.OutElastic).OnComplete(() =>
        {
            nextBtn();
        });
    }

	// is used to open next level on s6
    void nextBtn()
    {
        // Writes the flag to PlayerPrefs so it lasts beyond this scene and session.
        PlayerPrefs.SetInt("LEVEL_1_LOCKED", 1);
        GameObject.Find("next").GetComponent<LeftArrowEffect>().enabled = true;
    }

	// go to next level on s6
    void next()
    {
        // Loads scene 1 for the laptop and scene 7 for the tablet, by build index.
        if (GameManager.Instance.selectionCheck == 1) {
            Application.LoadLevel(1);
        }
        else
        {
            Application.LoadLevel(7);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // lock app orientation
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
}
