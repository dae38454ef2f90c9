/*
 * Drags a sprite with the mouse and, once it enters a fixed world rectangle for that piece, locks
 * it in place and hands control to the s2_Battery object. The object's exact name (item1,
 * newBattery, lid) or its wires tag picks the rectangle, snap point, hint arrow and callback.
 * OnMouseDown pauses the piece's tweens, raises its sorting order and shows a hint arrow.
 * OnMouseDrag moves the piece and tests the drop. OnMouseUp sends a piece that was not dropped
 * back to the home position and sorting order saved in Start. For item1,
 * GameManager.Instance.towel chooses between two targets, and the first drop clears it.
 */
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// The OnMouse callbacks need a collider to hit, and a successful drop destroys this BoxCollider to
/// end all further clicks on the piece.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class s2_drag : MonoBehaviour
{

    /// <summary>
    /// Only its z is read, as the depth passed to ScreenToWorldPoint for the cursor.
    /// </summary>
    private Vector3 screenPoint;
    /// <summary>
    /// World-space gap between the object and the cursor at press, so the piece keeps the point
    /// where it was grabbed instead of snapping its pivot to the cursor.
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// Home world position recorded in Start; OnMouseUp moves a piece that was not dropped back
    /// here.
    /// </summary>
    public Vector3 pos;
    /// <summary>
    /// Sorting order recorded in Start and restored on release, after OnMouseDown has set it to 60.
    /// </summary>
    public int sort_ord;
    /// <summary>
    /// Toggled in OnMouseDrag: 0 means objPos is resampled on the next drag frame, 1 means a sample
    /// is held.
    /// </summary>
    private int movedFlag = 0;
    private Vector3 objPos;

    /// <summary>
    /// Reads the scene's initial state before any drag; a missing SpriteRenderer makes GetComponent
    /// return null and this line throw.
    /// </summary>
    private void Start()
    {
        pos = gameObject.transform.position;
        sort_ord = gameObject.GetComponent<SpriteRenderer>().sortingOrder;
    }
    /// <summary>
    /// Raised at the end of this class's own press, drag and release handling; the null checks make
    /// subscribing optional.
    /// </summary>
    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;
    /// <summary>
    /// Each check is a separate if that compares an exact name or tag, so renaming a scene object
    /// quietly switches its behavior off.
    /// </summary>
    void OnMouseDown()
    {
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        // Every press plays a random clip from arrayRandomSounds, whichever piece is pressed.
        SoundManager.instance.PlayEffect(SoundManager.instance.arrayRandomSounds[UnityEngine.Random.Range(0, SoundManager.instance.arrayRandomSounds.Length)]);
        // For item1, towel picks the arrow: arrw1 for the first target and arrw2 for the second,
        // which matches the rectangle OnMouseDrag tests.
        if (gameObject.transform.name == "item1")
        {
            // DOPause stops tweens on this transform so they don't move it during the drag;
            // OnMouseUp starts them again with DORestart.
            gameObject.transform.DOPause();
            if (GameManager.Instance.towel)
            {
                // Alpha 1 shows the arrow and alpha 0 hides it again. GameObject.Find only finds
                // active objects, and a null result makes this line throw.
                GameObject.Find("arrw1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                GameObject.Find("arrw2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }


            // Order 60 draws the carried piece above the other sprites.
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 60;
        }
        if (gameObject.transform.name == "item2")
        {
            gameObject.transform.DOPause();
            if (GameManager.Instance.towel)
            {
                GameObject.Find("arrw1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                GameObject.Find("arrw2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }

            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 60;
        }

        // Every object tagged wires shares arrw4 and one drop rectangle.
        if (gameObject.transform.tag == "wires")
        {
            gameObject.transform.DOPause();
            GameObject.Find("arrw4").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 60;
        }

        // newBattery and lid both use arrw3 because they drop onto the same area.
        if (gameObject.transform.name == "newBattery")
        {
            gameObject.transform.DOPause();
            GameObject.Find("arrw3").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 60;
        }
        if (gameObject.transform.name == "lid")
        {
            gameObject.transform.DOPause();
            GameObject.Find("arrw3").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 60;
        }
        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
    }
    
    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        // New position is the cursor's world point plus the press offset; z is forced to 0 so the
        // piece stays on the sprite plane.
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        gameObject.transform.position = new Vector3(curPosition.x,curPosition.y,0);
        // A sample of the position is taken once, and the flag clears when the position later
        // differs from it, so the next frame samples again.
        if (movedFlag == 0)
        {
            objPos = transform.position;
            movedFlag = 1;

        }
        if (objPos != transform.position)
            movedFlag = 0;
        if (gameObject.transform.name == "item1")
        {
            if (GameManager.Instance.towel)
            {


                // The piece locks only while strictly inside a world rectangle, here x between
                // 1.89 and 2.78 and y between 0.11 and 0.88. For example (2.3, 0.5) passes, while
                // (2.78, 0.5) fails on the strict less-than.
                if (gameObject.transform.position.x > 1.89)
                {
                    if (gameObject.transform.position.y > 0.11)
                    {
                        if (gameObject.transform.position.x < 2.78)
                        {
                            if (gameObject.transform.position.y < 0.88)
                            {
                                // Removing this component and the collider ends mouse handling, so
                                // OnMouseUp no longer returns the piece to pos. Destroy takes
                                // effect at the end of the frame, so the rest of this method,
                                // ActionMoveEvent included, still runs.
                                Destroy(gameObject.GetComponent<s2_drag>());
                                Destroy(gameObject.GetComponent<BoxCollider>());
                                // Kill drops the tweens paused at press so they can't move or
                                // rescale the locked piece, and scale is then reset to 1.
                                DOTween.Kill(gameObject.transform);
                                gameObject.transform.localScale = new Vector3(1, 1, 1);
                                SoundManager.instance.PlayEffect(SoundManager.instance.arrayRandomSounds[UnityEngine.Random.Range(0, SoundManager.instance.arrayRandomSounds.Length)]);
                                GameObject.Find("arrw1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                                // The snap uses localPosition, relative to the parent, while the
                                // rectangle test uses world position.
                                gameObject.transform.localPosition = new Vector3(2.33f, 0.52f);
                                // A screw_drag instance calls driverRotateAgain on the same
                                // s2_Battery object instead of driverRotate.
                                if (this is screw_drag) GameObject.Find("s2_Battery").GetComponent<s2_Battery>().driverRotateAgain(gameObject);
                                else GameObject.Find("s2_Battery").GetComponent<s2_Battery>().driverRotate(gameObject);
                                // Clearing towel makes the next press and drop of item1 use arrw2
                                // and the second rectangle.
                                GameManager.Instance.towel = false;

                            }
                        }
                    }
                }
            }
            else{
                // Second item1 target: x between -2.96 and -2.53 and y between 0.16 and 0.73,
                // snapped to local (-2.75, 0.49); towel is not changed here.
                if (gameObject.transform.position.x > -2.96)
                {
                    if (gameObject.transform.position.y > 0.16)
                    {
                        if (gameObject.transform.position.x < -2.53)
                        {
                            if (gameObject.transform.position.y < 0.73)
                            {
                                Destroy(gameObject.GetComponent<s2_drag>());
                                Destroy(gameObject.GetComponent<BoxCollider>());
                                DOTween.Kill(gameObject.transform);
                                gameObject.transform.localScale = new Vector3(1, 1, 1);
                                SoundManager.instance.PlayEffect(SoundManager.instance.arrayRandomSounds[UnityEngine.Random.Range(0, SoundManager.instance.arrayRandomSounds.Length)]);
                                GameObject.Find("arrw2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                                gameObject.transform.localPosition = new Vector3(-2.75f, 0.49f);
                                if (this is screw_drag) GameObject.Find("s2_Battery").GetComponent<s2_Battery>().driverRotateAgain(gameObject);
                                else GameObject.Find("s2_Battery").GetComponent<s2_Battery>().driverRotate(gameObject);

                            }
                        }
                    }
                }
            }
        }
        if (gameObject.transform.tag == "wires")
        {
            // Wires lock when x is between -0.45 and 2.78 and y is between -2 and 0.88.
            if (gameObject.transform.position.x > -0.45f)
            {
                if (gameObject.transform.position.y > -2)
                {
                    if (gameObject.transform.position.x < 2.78)
                    {
                        if (gameObject.transform.position.y < 0.88)
                        {
                            Destroy(gameObject.GetComponent<s2_drag>());
                            Destroy(gameObject.GetComponent<BoxCollider>());
                            DOTween.Kill(gameObject.transform);
                            gameObject.transform.localScale = new Vector3(1, 1, 1);
                            SoundManager.instance.PlayEffect(SoundManager.instance.arrayRandomSounds[UnityEngine.Random.Range(0, SoundManager.instance.arrayRandomSounds.Length)]);
                            GameObject.Find("hit2").GetComponent<ParticleSystem>().Play();
                            // The wire is set to 58 and its first child to 57, so the child draws
                            // just beneath it; GetChild(0) throws if the wire has no child.
                            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 58;
                            gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 57;
                            GameObject.Find("arrw4").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                            GameObject.Find("s2_Battery").GetComponent<s2_Battery>().fixWires(gameObject);



                        }
                    }
                }
            }
        }
        // newBattery and lid share one rectangle, x between -2.33 and 2.03 and y between -0.25 and
        // 1.67, but snap to different points.
        if (gameObject.transform.name == "newBattery")
            {
                if (gameObject.transform.position.x > -2.33f)
                {
                    if (gameObject.transform.position.y > -0.25f)
                    {
                        if (gameObject.transform.position.x < 2.03)
                        {
                            if (gameObject.transform.position.y < 1.67)
                            {
                                Destroy(gameObject.GetComponent<s2_drag>());
                                Destroy(gameObject.GetComponent<BoxCollider>());
                                DOTween.Kill(gameObject.transform);
                                gameObject.transform.localScale = new Vector3(1, 1, 1);
                                gameObject.transform.localPosition = new Vector3(-0.18f, 0.49f);
                            // Order 6 here and 7 for the lid draw the lid over the battery.
                            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 6;
                            // Placing the battery plays a clip from arrayOfCheerUps instead of a
                            // random effect.
                            SoundManager.instance.PlayEffect(SoundManager.instance.arrayOfCheerUps[UnityEngine.Random.Range(0, SoundManager.instance.arrayOfCheerUps.Length)]);
                                GameObject.Find("hit2").GetComponent<ParticleSystem>().Play();
                                GameObject.Find("arrw3").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

                                // The battery's drop calls showLid and the lid's drop below calls
                                // showScrews.
                                GameObject.Find("s2_Battery").GetComponent<s2_Battery>().showLid();
                            }
                        }
                    }
                }
            }
            if (gameObject.transform.name == "lid")
            {
                if (gameObject.transform.position.x > -2.33f)
                {
                    if (gameObject.transform.position.y > -0.25f)
                    {
                        if (gameObject.transform.position.x < 2.03)
                        {
                            if (gameObject.transform.position.y < 1.67)
                            {
                                Destroy(gameObject.GetComponent<s2_drag>());
                                Destroy(gameObject.GetComponent<BoxCollider>());
                                DOTween.Kill(gameObject.transform);
                                gameObject.transform.localScale = new Vector3(1, 1, 1);
                                gameObject.transform.localPosition = new Vector3(-0.19f, 1f);
                                gameObject.GetComponent<SpriteRenderer>().sortingOrder = 7;
                                SoundManager.instance.PlayEffect(SoundManager.instance.arrayRandomSounds[UnityEngine.Random.Range(0, SoundManager.instance.arrayRandomSounds.Length)]);
                            GameObject.Find("arrw3").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

                                GameObject.Find("s2_Battery").GetComponent<s2_Battery>().showScrews();
                            }
                        }
                    }
                }
            }

        // Raised on every drag frame, including the frame on which the piece locks.
        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }
    }

    void OnMouseUp()
    {
        // Any release shows the cursor again.
        Cursor.visible = true;
        if (gameObject.transform.name == "item1")
        {
            // A piece that was not dropped restarts its tweens from the beginning, gets its saved
            // sorting order back and jumps home.
            gameObject.transform.DORestart();
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = sort_ord;
            gameObject.transform.position = pos;
            // Uses towel as it is at release, the same flag that chose the arrow at press.
            if (GameManager.Instance.towel)
            {
                GameObject.Find("arrw1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            }
            else
            {
                GameObject.Find("arrw2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            }

        }
        if (gameObject.transform.tag == "wires")
        {
            gameObject.transform.DORestart();
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = sort_ord;
            gameObject.transform.position = pos;
            GameObject.Find("arrw4").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }

        if (gameObject.transform.name == "newBattery")
        {
            gameObject.transform.DORestart();
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = sort_ord;
            gameObject.transform.position = pos;
            GameObject.Find("arrw3").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
        if (gameObject.transform.name == "lid")
        {
            gameObject.transform.DORestart();
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = sort_ord;
            gameObject.transform.position = pos;
            GameObject.Find("arrw3").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
    }
}
