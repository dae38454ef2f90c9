/*
 * Handles mouse dragging of several objects, choosing the behaviour by name (item1, item2, item3)
 * or by the "screws" tag. OnMouseDown stores the grab offset, pauses idle tweens and shows hint
 * sprites. OnMouseDrag moves the object and checks its goal on every frame. OnMouseUp returns any
 * object that was not placed to its Start position and saved sorting order, and gives item3 zero
 * rotation. Hint names depend on GameManager.Instance.selectionCheck and are numbered by toolCount
 * or s5_Broken.screwCount. A successful placement hands off to s5_Broken through plier or
 * screwDriver.
 */
using System;
using UnityEngine;
using DG.Tweening;
/// <summary>
/// OnMouseDown, OnMouseDrag and OnMouseUp fire only on objects with a collider, which this
/// attribute guarantees.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class s5_drag : MonoBehaviour
{
    /// <summary>
    /// Each event is raised after its handler's name and tag work, so subscribers see positions,
    /// sorting orders and hints already updated.
    /// </summary>
    public event System.Action ActionDownEvent, ActionMoveEvent, ActionUpEvent;

    Vector3 screenPoint;
    Vector3 offset;

    /// <summary>
    /// Saved in Start and put back by OnMouseUp for objects released before reaching their goal.
    /// </summary>
    public Vector3 pos;
    public int sort_ord;
    int movedFlag;
    Vector3 objPos;

    void Start()
    {
        pos = this.gameObject.transform.position;
        // Throws if the object has no SpriteRenderer, leaving sort_ord at 0.
        sort_ord = this.gameObject.GetComponent<SpriteRenderer>().sortingOrder;

    }

    /// <summary>
    /// A screw counts as placed only when it lies strictly within 0.5 units of its goal on both
    /// axes. With the goal at (1, -1), a screw at (1.4, -0.7) passes, while one at (1.5, -1) fails
    /// because 1.5 is not below 1.5.
    /// </summary>
    void place_sprites(String first_object, String second_object)
    {
        if (GameObject.Find(first_object).transform.position.x > (GameObject.Find(second_object).transform.position.x - 0.5f))
        {
            if (GameObject.Find(first_object).transform.position.y > (GameObject.Find(second_object).transform.position.y - 0.5f))
            {
                if (GameObject.Find(first_object).transform.position.x < (GameObject.Find(second_object).transform.position.x + 0.5f))
                {
                    if (GameObject.Find(first_object).transform.position.y < (GameObject.Find(second_object).transform.position.y + 0.5f))
                    {
                        // Only the drag script is removed here, which is enough to stop OnMouseUp
                        // from sending the screw back; its collider stays on the object.
                        Destroy(GameObject.Find(first_object).GetComponent<s5_drag>());
                        GameObject.Find(first_object).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                        GameObject.Find(second_object).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                        GameObject.Find(second_object).transform.DOScale(new Vector3(1f, 1f, 1f), .4f).SetEase(Ease.OutBack);
                        // Both pointer hints for the current screwCount are hidden whatever
                        // selectionCheck is. This happens before screwDriver() is called, so it
                        // uses the count as it stands at that moment.
                        GameObject.Find("pointer_" + s5_Broken.screwCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                        GameObject.Find("pointer" + s5_Broken.screwCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                        SoundManager.instance.PlayEffect(SoundManager.instance.arrayRandomSounds[UnityEngine.Random.Range(0, SoundManager.instance.arrayRandomSounds.Length)]);
                        GameObject.Find("s5_Broken").GetComponent<s5_Broken>().screwDriver();
                    }
                }
            }
        }
    }
    void OnMouseDown()
    {
        // Offset between the object and the cursor's world point, so a drag keeps the grab point
        // under the cursor rather than snapping the object's center to it.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        SoundManager.instance.PlayEffect(SoundManager.instance.arrayRandomSounds[UnityEngine.Random.Range(0, SoundManager.instance.arrayRandomSounds.Length)]);
        // The name and tag checks are separate ifs, so an object that matches several of them runs
        // each block in order.
        if (this.gameObject.transform.name == "item1")
        {
            this.gameObject.transform.DOPause();
            GameObject.Find("arrw1").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);

            // While held, item1 draws at 20 with its child at 9; OnMouseUp sets the child back to
            // 9 and the item to its saved order.
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 20;
            this.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 9;

        }
        if (this.gameObject.transform.name == "item2")
        {
            this.gameObject.transform.DOPause();
            if (GameManager.Instance.selectionCheck == 1)
            {
                // With selectionCheck 1 the hint is "arrw_" plus toolCount; otherwise it is
                // "pointer" plus toolCount. OnMouseUp hides the same one.
                GameObject.Find("arrw_" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                GameObject.Find("pointer" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }

            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 60;
            // The collider named "col" plus toolCount becomes a trigger while item2 is held and
            // goes back to solid in OnMouseUp.
            GameObject.Find("col" + GameManager.Instance.toolCount).GetComponent<BoxCollider>().isTrigger = true;
        }
        if (this.gameObject.transform.tag == "screws")
        {
            this.gameObject.transform.DOPause();
            // Shows the screw's goal, its name plus "a", at half opacity as a hint.
            GameObject.Find(this.gameObject.transform.name + "a").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, .5f);
            if (GameManager.Instance.selectionCheck == 1)
            {
                GameObject.Find("pointer_" + s5_Broken.screwCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                GameObject.Find("pointer" + s5_Broken.screwCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 60;
        }
        if (this.gameObject.transform.name == "item3")
        {
            this.gameObject.transform.DOPause();
            if (GameManager.Instance.selectionCheck == 1)
            {
                GameObject.Find("pointer_" + s5_Broken.screwCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                // When selectionCheck is not 1, item3 is turned -90 degrees for screwCount 1 and
                // +90 for 2; any other count leaves its rotation as it is. OnMouseUp resets it to
                // 0.
                if (s5_Broken.screwCount == 1)
                {
                    this.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, -90);
                }
                if (s5_Broken.screwCount == 2)
                {
                    this.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 90);
                }
                GameObject.Find("pointer" + s5_Broken.screwCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }

            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 60;
        }
        // Invoking event
        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
    }
    void OnMouseDrag()
    {
        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
        // z is forced to 0 so the object stays on the sprite plane.
        gameObject.transform.position = new Vector3(cursorPosition.x, cursorPosition.y, 0);
        if (this.movedFlag == 0)
        {
            this.objPos = this.transform.position;
            this.movedFlag = 1;
        }
        if (this.objPos != this.transform.position)
        {
            this.movedFlag = 0;
        }

        if (this.gameObject.transform.name == "item1")
        {
            // item1 is placed inside the open rectangle -0.25 < x < 3.34, -2.86 < y < 2.02; at (1,
            // 0) it qualifies, while at (-0.25, 0) it does not.
            if (this.gameObject.transform.position.x > (-0.25f))
            {
                if (this.gameObject.transform.position.y > (-2.86f))
                {
                    if (this.gameObject.transform.position.x < (3.34f))
                    {
                        if (this.gameObject.transform.position.y < (2.02f))
                        {
                            // Removing the script and collider stops OnMouseUp from restoring
                            // item1. Destroy is deferred to the end of the frame, so the rest of
                            // this block and the move event still run.
                            Destroy(this.gameObject.GetComponent<s5_drag>());
                            Destroy(this.gameObject.GetComponent<BoxCollider>());

                            SoundManager.instance.PlayEffect(SoundManager.instance.arrayOfCheerUps[UnityEngine.Random.Range(0, SoundManager.instance.arrayOfCheerUps.Length)]);
                            GameObject.Find("task").GetComponent<ParticleSystem>().Play();
                            GameObject.Find("task").GetComponent<AudioSource>().Play();
                            // Killing the tweens without completing them leaves item1 where the
                            // drag put it instead of jumping to a tween end state.
                            this.gameObject.transform.DOKill(false);
                            // Sorting becomes item 6, its child 25 and "screen" 5, so the child
                            // draws above both and the screen sits just behind the item.
                            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 6;
                            this.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 25;
                            GameObject.Find("screen").GetComponent<SpriteRenderer>().sortingOrder = 5;

                            // The screen is reparented under "laptop" at local (0, 0.78, 0) when
                            // selectionCheck is 1, and otherwise under "tablet" at its origin. Its
                            // local scale is then set to 1 relative to the new parent.
                            if (GameManager.Instance.selectionCheck == 1)
                            {
                                GameObject.Find("screen").transform.parent = GameObject.Find("laptop").transform;
                                GameObject.Find("screen").transform.localPosition = new Vector3(0f, .78f, 0);
                            }
                            else
                            {
                                GameObject.Find("screen").transform.parent = GameObject.Find("tablet").transform;
                                GameObject.Find("screen").transform.localPosition = new Vector3(0f, 0, 0);
                            }
                            GameObject.Find("screen").transform.localScale = new Vector3(1f, 1f, 1f);
                            GameObject.Find("arrw1").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                            // plier receives the placed item only after all the visual changes
                            // above are done.
                            GameObject.Find("s5_Broken").GetComponent<s5_Broken>().plier(this.gameObject);
                        }
                    }
                }
            }
        }
        if (this.gameObject.transform.tag == "screws")
        {
            if (GameManager.Instance.selectionCheck == 1)
            {
                // Screws aim for their "a" goal through place_sprites with the same call in either
                // selection mode, on every drag frame.
                this.place_sprites(this.gameObject.transform.name, this.gameObject.transform.name + "a");
            }
            else
            {
                this.place_sprites(this.gameObject.transform.name, this.gameObject.transform.name + "a");
            }
        }
        // Invoking event.
        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }
    }

    void OnMouseUp()
    {
        Cursor.visible = true;
        if (this.gameObject.transform.name == "item1")
        {

            // DORestart(true) replays the idle tween paused in OnMouseDown, including any delay.
            this.gameObject.transform.DORestart(true);
            GameObject.Find("arrw1").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = this.sort_ord;
            this.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 9;
            this.gameObject.transform.position = this.pos;
        }
        if (this.gameObject.transform.name == "item2")
        {
            this.gameObject.transform.DORestart(true);
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = this.sort_ord;
            this.gameObject.transform.position = this.pos;
            if (GameManager.Instance.selectionCheck == 1)
            {
                GameObject.Find("arrw_" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            }
            else
            {
                GameObject.Find("pointer" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            }
            GameObject.Find("col" + GameManager.Instance.toolCount).GetComponent<BoxCollider>().isTrigger = false;
        }
        // A released screw goes back home, its goal hint is hidden again, and the pointer for the
        // current screwCount in the active mode is cleared.
        if (this.gameObject.transform.tag == "screws")
        {
            this.gameObject.transform.DORestart(true);
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = this.sort_ord;
            this.gameObject.transform.position = this.pos;
            GameObject.Find(this.gameObject.transform.name + "a").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            if (GameManager.Instance.selectionCheck == 1)
            {
                GameObject.Find("pointer_" + s5_Broken.screwCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            }
            else
            {
                GameObject.Find("pointer" + s5_Broken.screwCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            }
        }
        if (this.gameObject.transform.name == "item3")
        {
            this.gameObject.transform.DORestart(true);
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = this.sort_ord;
            this.gameObject.transform.position = this.pos;
            // Undoes the -90 or +90 degree turn that OnMouseDown may have applied to item3.
            this.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0);
            if (GameManager.Instance.selectionCheck == 1)
            {
                GameObject.Find("pointer_" + s5_Broken.screwCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            }
            else
            {
                GameObject.Find("pointer" + s5_Broken.screwCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            }
        }
        // Invoking event
        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
    }

}
