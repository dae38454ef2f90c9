/*
 * Each frame, offsets this object from its starting local position toward the mouse's world point,
 * clamped to 0.1 units, e.g. a pointer 5 units away still moves it only 0.1.
 */
using UnityEngine;
using DG.Tweening;
public class Eye : MonoBehaviour {

	 public  Vector3 lensOriginalPlace ;  

	    
	   void Start()  
	    {
	       lensOriginalPlace = transform.localPosition;  
	    }


	// Update is called once per frame
	void Update () {
	        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	        pos.z = 0;

	        Vector3 posDiff = (pos - gameObject.transform.position) * 1f;
	        posDiff = Vector3.ClampMagnitude(posDiff, 0.1f);

	        gameObject.transform.localPosition = lensOriginalPlace + posDiff;

	    
	}
 
}
