using UnityEngine;

public class LoopRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.transform.Rotate(new Vector3(0f, 0f, 0f));
        // -1080 degrees is three full turns; the loop restarts from the start each cycle.
        iTween.RotateTo(gameObject, iTween.Hash("z", -1080f,"loopType", iTween.LoopType.loop, "speed", 45f, "easeType",
                            iTween.EaseType.linear));               
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
