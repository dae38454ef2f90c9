/*
 * Runs a two-step scene: two grid buttons slide in, each unlocks a draggable tool, and finishing
 * both brings in a next arrow that loads another scene. Progress is kept in btnCheck, which counts
 * enabled buttons and also picks the item that dragTool makes draggable, so the bottle step must
 * end before the second button opens. Steps are chained through DOTween OnComplete callbacks, so
 * each method starts a tween whose end calls the next one. The bottle path sprays twice through
 * playPar, counted by splashCount, while the towel path is driven from outside through rePos and
 * towelOut.
 */
using DG.Tweening;
using UnityEngine;

public class s1_Laptop : MonoBehaviour
{
    /// <summary>
    /// Buttons enabled so far by gridBtn: 1 after the intro slide, 2 after the bottle leaves.
    /// </summary>
    private int btnCheck;
    /// <summary>
    /// Sprays so far; 1 leads to a second spray, 2 ends the bottle step.
    /// </summary>
    private int splashCount;
    private bool checkTowel;

    public GameObject Laptop;
    public GameObject Tablet;


    void Start()
    {
        Camera.main.aspect = 1.5f;
        // Stays false until gridBtn enables the second button.
        GameManager.Instance.towel = false;

        if (GameManager.Instance.selectionCheck == 1)
        {
            Laptop.SetActive(true);
            Tablet.SetActive(false);
        }
        else
        {
            Tablet.SetActive(true);
            Laptop.SetActive(false);
        }

        GameObject.Find("btn1").transform.DOLocalMove(new Vector3(3.88f, .97f, 1), 0.7f).SetDelay(0.1f).SetEase(Ease.OutElastic);
        // Only btn2's tween calls gridBtn, and that first call enables btn1 alone; btn2 stays
        // disabled until the bottle step ends.
        GameObject.Find("btn2").transform.DOLocalMove(new Vector3(3.88f, -.77f, 1), 0.7f).SetDelay(0.3f).SetEase(Ease.OutElastic).OnComplete(delegate { gridBtn(); });

        TsAdsManager.InitializeAdmobInterstitial();
    }

    void gridBtn()
    {
        btnCheck++;

        // First call gives btnCheck 1 and enables btn1; the call from bottleOut gives 2 and
        // enables btn2.
        GameObject.Find("btn" + btnCheck).GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("btn" + btnCheck).AddComponent<ButtonEffect>();

        if(btnCheck == 2)
        {
            GameManager.Instance.towel = true;
        }
    }
    /// <summary>
    /// Locks the tapped button, plays its hit effect and slides the matching item to the tool spot
    /// before making it draggable.
    /// </summary>
    void tapBtn(int num)
    {
        GameObject.Find("btn" + num).GetComponent<tk2dButton>().enabled = false;

        Destroy(GameObject.Find("btn" + num).GetComponent<ButtonEffect>());
        iTween.Stop(GameObject.Find("btn" + num));

        GameObject.Find("hit" + num).GetComponent<ParticleSystem>().Play();

        if (num == 1)
        {
            GameObject.Find("item1").transform.DOLocalMove(new Vector3(-3.87f, -0.3f, 1), 0.7f).SetDelay(0.3f).SetEase(Ease.OutElastic).OnComplete(delegate { dragTool(); });
        }

        if (num == 2)
        {
            GameObject.Find("item2").transform.DOLocalMove(new Vector3(-3.87f, -0.3f, 1), 0.7f).SetDelay(0.3f).SetEase(Ease.OutElastic).OnComplete(delegate { dragTool(); });
        }
    }

    void dragTool()
    {
        // Uses btnCheck, not the tapped number, so the item chosen is the one for the most
        // recently enabled button.
        GameObject.Find("item" + btnCheck).AddComponent<s1_drag>();
        // SetLoops(-1) repeats this pulse without end.
        GameObject.Find("item" + btnCheck).transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.5f).SetDelay(0.1f).SetLoops(-1);
    }

    public void bottle(GameObject bottle)
    {
        GameObject.Find("handle").transform.DORotate(new Vector3(0f, 0f, -30f), 0.2f).SetEase(Ease.Linear).OnComplete(delegate { playPar(); });
    }

    void playPar()
    {
        splashCount += 1;

        // Trace: bottle calls playPar with count 1, then nextPos, handleRotate and playPar again
        // with count 2, then bottleOut; one bottle call plays splash1 and splash2.
        if(splashCount > 1)
        {
            GameObject.Find("water").GetComponent<ParticleSystem>().Play();
            SoundManager.instance.PlayEffect(SoundManager.instance.spraySound);
            GameObject.Find("splash" + splashCount).transform.DOScale(new Vector3(0.4f, 0.4f, 1), 0.5f).SetDelay(0.3f).SetEase(Ease.OutElastic).OnComplete(delegate { bottleOut(); });
        }
        else
        {
            GameObject.Find("water").GetComponent<ParticleSystem>().Play();
            SoundManager.instance.PlayEffect(SoundManager.instance.spraySound);
            GameObject.Find("splash" + splashCount).transform.DOScale(new Vector3(0.4f, 0.4f, 1), 0.5f).SetDelay(0.3f).SetEase(Ease.OutElastic).OnComplete(delegate { nextPos(); });
        }
    }

    void nextPos()
    {
        GameObject.Find("task").GetComponent<ParticleSystem>().Play();
        GameObject.Find("task").GetComponent<AudioSource>().Play();

        // Puts the handle back at 0 so the next rotation to -30 tilts it again.
        GameObject.Find("handle").transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

        GameObject.Find("item1").transform.DOLocalMove(new Vector3(0f, -0.82f, 1), 0.7f).SetEase(Ease.Linear).OnComplete(delegate { handleRotate(); });
    }

    void handleRotate()
    {
        GameObject.Find("handle").transform.DORotate(new Vector3(0f, 0f, -30f), 0.2f).SetEase(Ease.Linear).OnComplete(delegate { playPar(); });
    }

    void bottleOut()
    {
        GameObject.Find("task").GetComponent<ParticleSystem>().Play();
        GameObject.Find("task").GetComponent<AudioSource>().Play();

        // After item1 reaches x -8, gridBtn runs a second time and enables btn2.
        GameObject.Find("item1").transform.DOLocalMove(new Vector3(-8f, -0.82f, 1), 0.7f).SetEase(Ease.InOutBack).OnComplete(delegate { gridBtn(); });
    }

    public void rePos(GameObject towel)
    {
        towel.transform.DOLocalMove(new Vector3(-3.87f, -0.3f, 1), 0.7f).SetEase(Ease.OutBack).OnComplete(delegate { dragTowel(); });
    }

    void dragTowel()
    {
        GameObject.Find("item2").AddComponent<s1_drag>();
        // Resets scale before restarting the pulse so it begins from full size.
        GameObject.Find("item2").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("item2").transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.5f).SetDelay(0.1f).SetLoops(-1);
    }
    
    public void towelOut(GameObject towel)
    {
        // Ends the towel step; the grid buttons then slide out and the next arrow appears.
        towel.transform.DOLocalMove(new Vector3(-8f, -0.82f, 1), 0.7f).SetEase(Ease.InOutBack).OnComplete(delegate { gridBtnsOut(); });
    }

    void gridBtnsOut()
    {
        GameObject.Find("btn1").transform.DOLocalMove(new Vector3(7f, .97f, 1), 0.7f).SetDelay(0.1f).SetEase(Ease.InOutBack);
        GameObject.Find("btn2").transform.DOLocalMove(new Vector3(7f, -.77f, 1), 0.7f).SetDelay(0.3f).SetEase(Ease.InOutBack).OnComplete(delegate { shownext(); });
    }

    void shownext()
    {
        GameObject.Find("stars").GetComponent<ParticleSystem>().Play();
        GameObject.Find("stars").GetComponent<AudioSource>().Play();

        GameObject.Find("next").transform.DOLocalMove(new Vector3(3.5f, -1.6f, 1), 0.7f).SetEase(Ease.OutElastic).OnComplete(delegate { nextBtn(); });
    }

    void nextBtn()
    {
        GameObject.Find("next").GetComponent<LeftArrowEffect>().enabled = true;
    }

    void next()
    {
        if (GameManager.Instance.selectionCheck == 1)
        {
            // selectionCheck 1, the laptop case, loads scene 3; any other value loads scene 4.
            Application.LoadLevel(3);
        }
        else
        {
            Application.LoadLevel(4);
        }
        
    }


    void Update()
    {
        // Set on every frame, so the orientation is reapplied continuously.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
}
