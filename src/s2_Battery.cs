/*
 * Runs a battery-replacement scene as a chain of DOTween animations. Each tween's OnComplete
 * callback starts the next step, so the flow moves on only when an animation finishes. Objects are
 * looked up by name with GameObject.Find on every use, so the scene must contain item1, screw1,
 * screw2, wire1, wire2, lid, old, needle, btn and the other named objects. The counters
 * screwCount, wireCount and screwDriverCheck pick the branches: two screws come out, then the lid,
 * the old battery, the wire test and the meter run in turn, and after the new battery goes in,
 * showLid and showScrews start a second pass that drives the screws back. Steps the player acts on
 * either enable a tk2dButton or add a drag component only at the moment that step is allowed.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class s2_Battery : MonoBehaviour
{

    /// <summary>
    /// Counts driverRotate calls and also names the screw to act on ("screw" + count), so the first
    /// call works screw1 and the second screw2; at 2, rePos ends the removal pass.
    /// </summary>
    int screwCount;
    /// <summary>
    /// Counts fixWires calls; the count, not the wire passed in, decides where each wire is placed.
    /// </summary>
    int wireCount;

    // Use this for initialization
    void Start()
    {
        // A fixed 3:2 aspect keeps the hardcoded local positions used below in the same place on
        // screen.
        Camera.main.aspect = 1.5f;

        GameManager.Instance.towel = true;
        // These buttons stay off until their step comes: old in batteryCover, needle on the second
        // fixWires call, btn in batteryBtn.
        GameObject.Find("old").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("needle").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("btn").GetComponent<tk2dButton>().enabled = false;
        // The driver is made draggable only once the slide-in has settled.
        GameObject.Find("item1").transform.DOLocalMove(new Vector3(-4.18f, -2.14f, 1), 0.7f).SetEase(Ease.OutElastic).OnComplete(() =>
            {
                dragDriver();
            });

    }

    void dragDriver()
    {

        GameObject.Find("item1").AddComponent<s2_drag>();
        GameObject.Find("item1").transform.localScale = new Vector3(1f, 1f, 1f);
        // SetLoops(-1) repeats without end, and with the default restart loop the scale snaps back
        // to 1 every 0.5 s, giving a pulse.
        GameObject.Find("item1").transform.DOScale(new Vector3(0.85f, 0.85f, 1f), 0.5f).SetDelay(0.1f).SetLoops(-1);


    }

    /// <summary>
    /// The counter is raised before it is used, so the name it builds matches the screw being
    /// turned.
    /// </summary>
    public void driverRotate(GameObject driver)
    {
        screwCount++;
        // 1080 degrees is three full turns in 0.7 s; the screw spins for the same time, so both
        // stop together before the drop starts.
        GameObject.Find("item1").transform.DOLocalRotate(new Vector3(0, 1080f, 0), 0.7f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).OnComplete(() =>
            {
                dropScrew();
            });
        GameObject.Find("screw" + screwCount).transform.DOLocalRotate(new Vector3(0, 0, 1080f), 0.7f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);

    }

    void dropScrew()
    {
        // The screw keeps its current x and falls to y -3.21.
        GameObject.Find("screw" + screwCount).transform.DOLocalMove(new Vector3(GameObject.Find("screw" + screwCount).transform.localPosition.x, -3.21f, 1), 0.7f).SetEase(Ease.Linear).OnComplete(() =>
            {
                rePos();
            });
    }

    void rePos()
    {
        // After the second screw the driver leaves to x -7 and the lid comes off; otherwise the
        // driver goes back to its start for the next screw.
        if (screwCount == 2)
        {
            GameObject.Find("item1").transform.DOLocalMove(new Vector3(-7f, -2.14f, 1), 0.7f).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    removeLid();
                });

            // For i = 1 and 2 the screws are hidden with zero scale and put back at their holes,
            // so showScrews can later grow them in place.
            for (int i = 1; i < 3; i++)
            {
                GameObject.Find("screw" + i).transform.localScale = new Vector3(0f, 0f);
            }

            GameObject.Find("screw1").transform.localPosition = new Vector3(2.34f, 1f);
            GameObject.Find("screw2").transform.localPosition = new Vector3(-2.76f, 1f);
        }
        else
        {
            GameObject.Find("item1").transform.DOLocalMove(new Vector3(-4.18f, -2.14f, 1), 0.7f).SetEase(Ease.OutElastic).OnComplete(() =>
                {
                    dragDriver();
                });
        }

        // The particles and sounds play on both branches.
        GameObject.Find("hit2").GetComponent<ParticleSystem>().Play();
        // The int overload of Random.Range excludes its maximum, so the index runs from 0 to
        // Length - 1.
        SoundManager.instance.PlayEffect(SoundManager.instance.arrayOfCheerUps[Random.Range(0, SoundManager.instance.arrayOfCheerUps.Length)]);
        SoundManager.instance.PlayEffect(SoundManager.instance.otherSound);
    }

    void removeLid()
    {
        GameObject.Find("lid").transform.DOLocalMove(new Vector3(-0.19f, -3.49f, 1), 0.7f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                batteryCover();
            });
    }

    void batteryCover()
    {
        // Alpha 1 makes the hint arrow visible; tapbattery sets it back to 0.
        GameObject.Find("old").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("arrw3").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Not called inside this class; the button is turned off first so a second tap cannot start
    /// the move again.
    /// </summary>
    void tapbattery()
    {
        GameObject.Find("old").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("arrw3").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        GameObject.Find("old").transform.DOLocalMove(new Vector3(-0.19f, -3.49f, 1), 0.7f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                showPopup();
            });
    }

    void showPopup()
    {
        SoundManager.instance.PlayEffect(SoundManager.instance.whistle);
        GameObject.Find("popup").transform.DOScale(new Vector3(1f, 1f, 1f), 0.7f).SetEase(Ease.OutBounce).OnComplete(() =>
            {
                showWires();
            });
    }

    void showWires()
    {
        // Delays of 0.1 and 0.3 s stagger the wires, and only wire2, which ends last, carries the
        // callback.
        GameObject.Find("wire1").transform.DOLocalMove(new Vector3(-2.33f, -2.79f, 1), 0.7f).SetDelay(0.1f).SetEase(Ease.OutBack);
        GameObject.Find("wire2").transform.DOLocalMove(new Vector3(-2.88f, -2.79f, 1), 0.7f).SetDelay(0.3f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                dragWires();
            });
    }

    void dragWires()
    {
        for (int i = 1; i < 3; i++)
        {
            GameObject.Find("wire" + i).AddComponent<s2_drag>();
            GameObject.Find("wire" + i).transform.DOScale(new Vector3(0.85f, 0.85f, 1f), 0.5f).SetDelay(0.1f).SetLoops(-1);
        }

    }

    /// <summary>
    /// Whichever wire arrives first goes to x 0.55 and the second to x 0.
    /// </summary>
    public void fixWires(GameObject wire)
    {
        wireCount++;
        if (wireCount == 1)
        {
            wire.transform.localPosition = new Vector3(0.55f, -1.96f);
        }

        // Only on the second wire do the needle button and its arrow become active.
        if (wireCount == 2)
        {
            wire.transform.localPosition = new Vector3(0f, -1.96f);
            GameObject.Find("needle").GetComponent<tk2dButton>().enabled = true;
            GameObject.Find("arrw5").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
    }
    void tapNeedle()
    {
        GameObject.Find("needle").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("arrw5").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        // DORotate sets the world rotation to -28 degrees on z.
        GameObject.Find("needle").transform.DORotate(new Vector3(0, 0, -28f), 1f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(() =>
            {
                showLowVolateg();
            });

    }

    void showLowVolateg()
    {
        // The blink runs on its own until stopMeter fires after 2 s; the string given to Invoke
        // must match the method name.
        StartCoroutine(blinkEffect());
        Invoke("stopMeter", 2f);

    }

    /// <summary>
    /// One cycle is 0.3 s hidden, then shown for 0.2 s, about 0.5 s in all; each pass starts a
    /// fresh coroutine, and only StopAllCoroutines in stopMeter ends the chain.
    /// </summary>
    IEnumerator blinkEffect()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject.Find("low").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(0.2f);
        GameObject.Find("low").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        StartCoroutine(blinkEffect());
    }

    void stopMeter()
    {
        StopAllCoroutines();
        // The wires drop to y -4.84 but keep the x values fixWires gave them.
        GameObject.Find("wire1").transform.DOLocalMove(new Vector3(0.55f, -4.84f, 1), 0.5f).SetDelay(0.1f).SetEase(Ease.OutBack);
        GameObject.Find("wire2").transform.DOLocalMove(new Vector3(0f, -4.84f, 1), 0.5f).SetDelay(0.3f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                popUPOut();
            });
        GameObject.Find("hit2").GetComponent<ParticleSystem>().Play();
        SoundManager.instance.PlayEffect(SoundManager.instance.arrayOfCheerUps[Random.Range(0, SoundManager.instance.arrayOfCheerUps.Length)]);
    }


    void popUPOut()
    {
        GameObject.Find("popup").transform.DOScale(new Vector3(0, 0, 1), 0.5f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                showText();
            });
    }

    void showText()
    {
        GameObject.Find("text").transform.DOLocalMove(new Vector3(0f, 0f, 1), 0.5f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                textOut();
            });
    }

    void textOut()
    {
        // SetDelay(1f) holds the text at the centre for a second before it leaves to the left.
        GameObject.Find("text").transform.DOLocalMove(new Vector3(-8f, 0f, 1), 0.5f).SetDelay(1f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                showBtn();
            });
    }

    void showBtn()
    {
        GameObject.Find("btn").transform.DOLocalMove(new Vector3(4.04f, 0.79f, 1), 0.5f).SetEase(Ease.OutElastic).OnComplete(() =>
            {
                batteryBtn();
            });

    }

    void batteryBtn()
    {
        GameObject.Find("btn").GetComponent<tk2dButton>().enabled = true;
        // The ButtonEffect added here is destroyed again in tapBtn.
        GameObject.Find("btn").AddComponent<ButtonEffect>();
    }

    /// <summary>
    /// Not called inside this class; both the button and its collider are turned off so the tap
    /// cannot repeat, and iTween.Stop halts any iTween animations on btn.
    /// </summary>
    void tapBtn()
    {
        GameObject.Find("btn").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("btn").GetComponent<BoxCollider>().enabled = false;
        Destroy(GameObject.Find("btn").GetComponent<ButtonEffect>());
        iTween.Stop(GameObject.Find("btn"));
        GameObject.Find("hit3").GetComponent<ParticleSystem>().Play();
        SoundManager.instance.PlayEffect(SoundManager.instance.otherSound);
        GameObject.Find("newBattery").transform.DOLocalMove(new Vector3(1.09f, -1.77f, 1), 0.5f).SetEase(Ease.OutElastic).OnComplete(() =>
            {
                dragBattery();
            });
    }

    void dragBattery()
    {
        GameObject.Find("newBattery").AddComponent<s2_drag>();
        GameObject.Find("newBattery").transform.DOScale(new Vector3(0.85f, 0.85f, 1f), 0.5f).SetDelay(0.1f).SetLoops(-1);
    }

    /// <summary>
    /// The lid comes back to y -1.2, above the spot removeLid moved it to.
    /// </summary>
    public void showLid()
    {
        GameObject.Find("lid").transform.DOLocalMove(new Vector3(-0.19f, -1.2f, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                dragLid();
            });

    }

    void dragLid()
    {
        GameObject.Find("lid").AddComponent<s2_drag>();
        GameObject.Find("lid").transform.DOScale(new Vector3(0.85f, 0.85f, 1f), 0.5f).SetDelay(0.1f).SetLoops(-1);
    }

    /// <summary>
    /// The screws grow from the zero scale rePos gave them; the screwdriver starts only after the
    /// later screw has appeared.
    /// </summary>
    public void showScrews()
    {
        GameObject.Find("screw1").transform.DOScale(new Vector3(1f, 1f, 1f), 0.7f).SetDelay(0.1f).SetEase(Ease.OutElastic);
        GameObject.Find("screw2").transform.DOScale(new Vector3(1f, 1f, 1f), 0.7f).SetDelay(0.3f).SetEase(Ease.OutElastic).OnComplete(() =>
            {
                screwDriver();
            });
    }

    /// <summary>
    /// Counts dragScrewDriver calls, not rotations; it is raised before screw_drag is added, so the
    /// first driverRotateAgain turns screw1.
    /// </summary>
    int screwDriverCheck;
    void screwDriver()
    {
        GameObject.Find("item1").transform.DOLocalMove(new Vector3(-4.18f, -2.14f, 1), 0.7f).SetEase(Ease.OutElastic).OnComplete(() =>
            {
                dragScrewDriver();
            });
        GameManager.Instance.towel = true;
    }

    void dragScrewDriver()
    {
        screwDriverCheck++;
        GameObject.Find("item1").AddComponent<screw_drag>();
        GameObject.Find("item1").transform.DOScale(new Vector3(0.85f, 0.85f, 1f), 0.5f).SetDelay(0.1f).SetLoops(-1);


    }

    /// <summary>
    /// This spins the object passed in rather than looking up item1, and it leaves the counter
    /// alone.
    /// </summary>
    public void driverRotateAgain(GameObject driver)
    {
        driver.transform.DOLocalRotate(new Vector3(0, 1080f, 0), 0.7f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).OnComplete(() =>
            {
                screwDriverPos();
            });
        GameObject.Find("screw" + screwDriverCheck).transform.DOLocalRotate(new Vector3(0, 0, 1080f), 0.7f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);


    }

    void screwDriverPos()
    {
        // Mirrors rePos: after the second screw the driver exits and the button slides away,
        // otherwise the driver returns for another screw.
        if (screwDriverCheck == 2)
        {
            GameObject.Find("item1").transform.DOLocalMove(new Vector3(-7f, -2.14f, 1), 0.7f).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    btnOut();
                });
        }
        else
        {
            GameObject.Find("item1").transform.DOLocalMove(new Vector3(-4.18f, -2.14f, 1), 0.7f).SetEase(Ease.OutElastic).OnComplete(() =>
                {
                    dragScrewDriver();
                });
        }

        GameObject.Find("hit2").GetComponent<ParticleSystem>().Play();
        SoundManager.instance.PlayEffect(SoundManager.instance.arrayOfCheerUps[Random.Range(0, SoundManager.instance.arrayOfCheerUps.Length)]);
        SoundManager.instance.PlayEffect(SoundManager.instance.otherSound);
    }

    void btnOut()
    {
        // x 7 puts the button off the right edge before the next arrow appears.
        GameObject.Find("btn").transform.DOLocalMove(new Vector3(7f, 0.79f, 1), 0.7f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                shownext();
            });
    }

    void shownext()
    {
        GameObject.Find("stars").GetComponent<ParticleSystem>().Play();
        GameObject.Find("stars").GetComponent<AudioSource>().Play();
        GameObject.Find("next").transform.DOLocalMove(new Vector3(3.5f, -1.6f, 1), 0.7f).SetEase(Ease.OutElastic).OnComplete(() =>
            {
                nextBtn();
            });
    }

    void nextBtn()
    {
        GameObject.Find("next").GetComponent<LeftArrowEffect>().enabled = true;
    }

    void next()
    {
        // Loads the scene at build index 4.
        Application.LoadLevel(4);
    }

    void Update()
    {
        // The orientation is set again on every frame, holding the screen in landscape left.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
}
