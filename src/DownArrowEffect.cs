/*
 * Bobs this object 0.2 units down and back forever, using an iTween ping-pong move of half a
 * second each way that starts once.
 */
using UnityEngine;

public class DownArrowEffect : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

        // The target keeps x, lowers y by 0.2 and sets z to 0.
        iTween.MoveTo(this.gameObject,
                     iTween.Hash("position", new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y-0.2f, 0f),
                                    "easeType", iTween.EaseType.easeOutSine,
                                  "time", 0.5f,
                                  "loopType", iTween.LoopType.pingPong
                             )
             );
    }


}
