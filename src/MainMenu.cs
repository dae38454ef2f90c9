/*
 * Runs the main menu intro as a chain of DOTween callbacks. Start fixes the camera aspect, leaves
 * fullscreen, starts the background audio if idle, then jumps the title in. Its completion slides
 * in the buttons, and the last slide starts the play button's endless pulse.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    void Start()
    {
        Camera.main.aspect = 1.5f;
        Screen.fullScreen = false;
        if(GameObject.Find("BgSound").GetComponent<AudioSource>().isPlaying == false)
        {
            GameObject.Find("BgSound").GetComponent<AudioSource>().Play();
        }

        GameObject.Find("title").transform.DOLocalJump(new Vector3(2.8f, 0.9f, 1), 1f, 2, 0.7f).SetEase(Ease.Linear).OnComplete(delegate { showBtns(); });
    }


    void showBtns()
    {
        GameObject.Find("title").AddComponent<ButtonEffect>();
        GameObject.Find("play").transform.DOLocalMove(new Vector3(2.8f, -1.43f, 1), 0.5f).SetDelay(0.1f).SetEase(Ease.OutElastic);
        GameObject.Find("rate").transform.DOLocalMove(new Vector3(3.67f, -2.4f, 1), 0.5f).SetDelay(0.3f).SetEase(Ease.OutElastic).OnComplete(delegate { Btns(); });
    }

    void Btns()
    {
        // SetLoops(-1) repeats forever with the default Restart loop type, so the scale snaps back
        // each cycle.
        GameObject.Find("play").transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.5f).SetDelay(0.1f).SetLoops(-1);
    }
    void play()
    {
        // Loads by build index 1.
        Application.LoadLevel(1);
    }
    void rate()
    {
        TsAdsManager.RateUs();
    }
    void Update()
    {
        // Reassigned every frame, so landscape orientation is continually reapplied.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
}
