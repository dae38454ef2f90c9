/*
 * Forces a 1.5 camera aspect on start and tweens the home, replay and rate objects into place one
 * after another. When the last tween ends, Btns plays the stars particles and sound and calls
 * TsAdsManager. home and replay clear the same four GameManager fields before loading scene 0 or
 * 1, and rate forwards to TsAdsManager. Each frame the screen orientation is set back to landscape
 * left.
 */
using UnityEngine;
using DG.Tweening;

// home and restart game

public class s7_Final : MonoBehaviour
{

    // laptop
    public GameObject Laptop;
    public GameObject Tablet;

    void Start()
    {
        // for ipad
        Camera.main.aspect = 1.5f;

        // Animate btns on final scene
        GameObject.Find("home").transform.DOLocalMove(new Vector3(-2.28f, -1.51f, 1), 0.7f).SetDelay(0.1f).SetEase(Ease.OutElastic);
        GameObject.Find("replay").transform.DOLocalMove(new Vector3(-3.7f, -1.86f, 1), 0.7f).SetDelay(0.3f).SetEase(Ease.OutElastic);
        // The 0.1, 0.3 and 0.5 second delays stagger the buttons, and only this last tween's
        // completion runs Btns, at about 1.2 seconds after start.
        GameObject.Find("rate").transform.DOLocalMove(new Vector3(-0.94f, -1.86f, 1), 0.7f).SetDelay(0.5f).SetEase(Ease.OutElastic).OnComplete(() =>
        {
            Btns();
        });
    }

    void Btns()
    {
        GameObject.Find("stars").GetComponent<ParticleSystem>().Play();
        GameObject.Find("stars").GetComponent<AudioSource>().Play();

        TsAdsManager.ShowChartboost();
    }

    void home()
    {
        GameManager.Instance.towel = false;
        GameManager.Instance.toolCount = 0;
        GameManager.Instance.smokeCheck = false;
        GameManager.Instance.selectionCheck = 0;

        Application.LoadLevel(0);
    }

    void replay()
    {
        GameManager.Instance.towel = false;
        GameManager.Instance.toolCount = 0;
        GameManager.Instance.smokeCheck = false;
        GameManager.Instance.selectionCheck = 0;

        Application.LoadLevel(1);
    }

    void rate()
    {
        TsAdsManager.RateUs();
    }
    // Update is called once per frame
    void Update()
    {
        // lock app orientation
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
}
