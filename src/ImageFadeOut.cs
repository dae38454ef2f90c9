using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ImageFadeOut : MonoBehaviour
{

    public tk2dSprite img;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(FadeImage(true));
    }

    /// <summary>
    /// Alpha drops by frame time from 1. The loop exits once below 0, so the last alpha may stay
    /// slightly above zero. false does nothing.
    /// </summary>
    IEnumerator FadeImage(bool fadeAway)
    {
        if (fadeAway)
        {
            // loop over 1 second backwards
            for (float i = 1; i >= 0; i -= Time.deltaTime)
            {
                // set color with i as alpha
                img.color = new Color(1, 1, 1, i);
                yield return null;
            }
        }
    }
}
