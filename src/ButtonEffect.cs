using UnityEngine;

// pulses a button that may be tapped; tapBtn stops it with iTween.Stop

public class ButtonEffect : MonoBehaviour
{
    void Start()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x * 0.9f, "y", transform.localScale.y * 0.9f, "time", 0.5f,
                                               "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
    }
}
