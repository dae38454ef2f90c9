/*
 * Drags the pieces of the screen stage with the mouse and, once a piece is strictly inside a fixed
 * world rectangle, locks it and calls the s3_Screen object. item1 has two targets chosen by
 * GameManager.Instance.selectionCheck, each with its own snap point and rotation, and on locking
 * it takes the screen object as a child. While item2 is held, a hint arrow or pointer is shown and
 * the col collider becomes a trigger, and release reverses both. Objects tagged wires lock onto
 * one area and call fixWires. Start saves the home position and sorting order that OnMouseUp
 * restores.
 */
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// The mouse callbacks need this collider, and locking a piece destroys it.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class s3_drag : MonoBehaviour
{

    private Vector3 screenPoint;
    /// <summary>
    /// Cursor-to-object gap captured at press and added back on each drag frame.
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// Home position and sorting order are recorded in Start for OnMouseUp to restore.
    /// </summary>
    public Vector3 pos;
    public int sort_ord;
    private int movedFlag = 0;
    private Vector3 objPos;

    private void Start()
    {
        // Reads the initial state before any drag; a missing SpriteRenderer makes this throw.
        pos = gameObject.transform.position;
        sort_ord = gameObject.GetComponent<SpriteRenderer>().sortingOrder;
    }
    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;
    void OnMouseDown()
    {
        // Keeps the grab point under the cursor instead of jumping the pivot to it.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        SoundManager.instance.PlayEffect(SoundManager.instance.arrayRandomSounds[UnityEngine.Random.Range(0, SoundManager.instance.arrayRandomSounds.Length)]);
        if (gameObject.transform.name == "item1")
        {
            gameObject. transform.DOPause();
            GameObject.Find("arrw1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            // item1 goes to order 20 with its first child at 25, so the child draws on top. On
            // release the child is set to 22 instead.
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 20;
            gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 25;
        }
        if (gameObject.transform.name == "item2")
        {
            gameObject.transform.DOPause();
            // selectionCheck 1 shows the arrow named arrw_ plus toolCount and any other value
            // shows pointer_ plus toolCount; for example toolCount 2 gives arrw_2 or pointer_2.
            if (GameManager.Instance.selectionCheck == 1)
            {
                GameObject.Find("arrw_"+ GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                GameObject.Find("pointer_" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                
            }
            
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 60;
            // While item2 is held, col acts as a trigger, so it reports overlaps without blocking
            // physical contact; OnMouseUp turns it back to solid.
            GameObject.Find("col").GetComponent<BoxCollider>().isTrigger = true;
        }

        if (gameObject.transform.tag == "wires")
        {
            gameObject.transform.DOPause();
            // Every wires-tagged object shares arrw2.
            GameObject.Find("arrw2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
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
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        // z is forced to 0 to keep the piece on the sprite plane.
        gameObject.transform.position = new Vector3(curPosition.x,curPosition.y,0);
        // objPos is sampled once, and the flag clears when the position later changes, so the next
        // frame resamples.
        if (movedFlag == 0)
        {
            objPos = transform.position;
            movedFlag = 1;

        }
        if (objPos != transform.position)
            movedFlag = 0;
        if (gameObject.transform.name == "item1")
        {
            if (GameManager.Instance.selectionCheck == 1)
            {


                // First item1 target, used when selectionCheck is 1: x between 1.22 and 3.50, y
                // between -1.77 and 0.07.
                if (gameObject.transform.position.x > 1.22)
                {
                    if (gameObject.transform.position.y > -1.77)
                    {
                        if (gameObject.transform.position.x < 3.50)
                        {
                            if (gameObject.transform.position.y < 0.07)
                            {
                                // Removing the script and collider stops further input, so
                                // OnMouseUp won't send the locked piece home. Destroy is deferred,
                                // so the rest of this method still runs.
                                Destroy(gameObject.GetComponent<s3_drag>());
                                Destroy(gameObject.GetComponent<BoxCollider>());
                                SoundManager.instance.PlayEffect(SoundManager.instance.arrayRandomSounds[UnityEngine.Random.Range(0, SoundManager.instance.arrayRandomSounds.Length)]);
                                DOTween.Kill(gameObject.transform);
                                // The locked piece drops to order 5 while its child stays at 25.
                                gameObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
                                gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 25;
                                // Snaps to local (1.61, -1.58) tilted -47 degrees about z; the
                                // other target uses (0.58, -2.55) and -77.
                                gameObject.transform.localPosition = new Vector3(1.61f, -1.58f);
                                gameObject.transform.localRotation = Quaternion.Euler(0, 0, -47);
                                // Assigning parent keeps screen's world position, so from now on
                                // screen moves and rotates with this object. Find only returns an
                                // active object named screen.
                                GameObject.Find("screen").transform.parent = gameObject.transform;
                                GameObject.Find("arrw1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

                                GameObject.Find("s3_Screen").GetComponent<s3_Screen>().plier(gameObject);
                            }
                        }
                    }
                }
            }
            else
            {
                // Second item1 target, for any other selectionCheck: x between 0.1 and 2.2, y
                // between -2.94 and -0.90.
                if (gameObject.transform.position.x > 0.1f)
                {
                    if (gameObject.transform.position.y > -2.94)
                    {
                        if (gameObject.transform.position.x < 2.2f)
                        {
                            if (gameObject.transform.position.y < -0.90f)
                            {
                                Destroy(gameObject.GetComponent<s3_drag>());
                                Destroy(gameObject.GetComponent<BoxCollider>());
                                SoundManager.instance.PlayEffect(SoundManager.instance.arrayRandomSounds[UnityEngine.Random.Range(0, SoundManager.instance.arrayRandomSounds.Length)]);
                                DOTween.Kill(gameObject.transform);
                                gameObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
                                gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 25;
                                gameObject.transform.localPosition = new Vector3(0.58f, -2.55f);
                                gameObject.transform.localRotation = Quaternion.Euler(0, 0, -77);
                                GameObject.Find("screen").transform.parent = gameObject.transform;
                                GameObject.Find("arrw1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                                GameObject.Find("s3_Screen").GetComponent<s3_Screen>().plier(gameObject);
                            }
                        }
                    }
                }
            }
        }
        if (gameObject.transform.tag == "wires")
        {
            // Wires lock when x is between -1.49 and 0.69 and y is between -2.22 and -0.34.
            if (gameObject.transform.position.x > -1.49f)
            {
                if (gameObject.transform.position.y > -2.22)
                {
                    if (gameObject.transform.position.x < 0.69f)
                    {
                        if (gameObject.transform.position.y < -0.34f)
                        {
                            Destroy(gameObject.GetComponent<s3_drag>());
                            Destroy(gameObject.GetComponent<BoxCollider>());
                            // The child at 57 draws just under the wire at 58.
                            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 58;
                            gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 57;
                            DOTween.Kill(gameObject.transform);
                            gameObject.transform.localScale = new Vector3(1, 1, 1);
                            GameObject.Find("task").GetComponent<ParticleSystem>().Play();
                            // Two clips start together: a random cheer and otherSound.
                            SoundManager.instance.PlayEffect(SoundManager.instance.arrayOfCheerUps[UnityEngine.Random.Range(0, SoundManager.instance.arrayOfCheerUps.Length)]);
                            SoundManager.instance.PlayEffect(SoundManager.instance.otherSound);
                            GameObject.Find("arrw2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

                            GameObject.Find("s3_Screen").GetComponent<s3_Screen>().fixWires(gameObject);
                        }
                    }
                }
            }
        }
        // Raised every drag frame, including the one on which the piece locks.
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
            // A piece that was not dropped restarts its tweens, gets its saved order back and
            // returns home.
            gameObject.transform.DORestart();
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = sort_ord;
            gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 22;
            gameObject.transform.position = pos;
  
                GameObject.Find("arrw1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            
        }
        if (gameObject.transform.name == "item2")
        {
            gameObject.transform.DORestart();
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = sort_ord;
            gameObject.transform.position = pos;
            // The hint hidden here is picked from selectionCheck and toolCount at release, so they
            // must match their press values for the same sprite to be hidden.
            if (GameManager.Instance.selectionCheck == 1)
            {
                print("d");
                GameObject.Find("arrw_"+ GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            }
            else
            {
                print("e");
                GameObject.Find("pointer_" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

            }
            // Makes col solid again after the trigger state set at press.
            GameObject.Find("col").GetComponent<BoxCollider>().isTrigger = false;
        }
        if (gameObject.transform.tag == "wires")
        {
            // A wire that was not dropped returns home and hides arrw2.
            gameObject.transform.DORestart();
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = sort_ord;
            gameObject.transform.position = pos;
            GameObject.Find("arrw2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
    }
}
