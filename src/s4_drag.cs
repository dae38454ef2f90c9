/*
 * Lets the player drag a sprite with the mouse, then either drops it into a goal spot or snaps it
 * back to where it started. OnMouseDown records the grab offset and shows hint sprites chosen by
 * the object's tag or name. OnMouseDrag moves the object and tests for a goal on every frame, and
 * OnMouseUp restores the start position, sorting order and idle tween. Start must run first,
 * because pos and sort_ord are the values OnMouseUp restores.
 */
using System;
using UnityEngine;
using DG.Tweening;
/// <summary>
/// OnMouseDown, OnMouseDrag and OnMouseUp are only raised for objects with a collider, which this
/// attribute guarantees.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class s4_drag : MonoBehaviour
{
    /// <summary>
    /// Each event is raised at the end of its mouse handler, after the tag-specific work, so
    /// subscribers see the changes already made.
    /// </summary>
    public event System.Action ActionDownEvent, ActionMoveEvent, ActionUpEvent;

    Vector3 screenPoint;
    Vector3 offset;

    /// <summary>
    /// Home position and sorting order captured in Start; OnMouseUp puts both back when a drag ends
    /// without success.
    /// </summary>
    public Vector3 pos;
    public int sort_ord;
    int movedFlag;
    Vector3 objPos;

    void Start()
    {
        pos = this.gameObject.transform.position;
        // Needs a SpriteRenderer on the same object; without one this line throws and sort_ord
        // stays 0.
        sort_ord = this.gameObject.GetComponent<SpriteRenderer>().sortingOrder;

    }

    /// <summary>
    /// Treats the second object as the goal: the first counts as placed only when it lies strictly
    /// within 0.5 units of the goal on both x and y. With the goal at (2, 1), a piece at (2.3, 0.6)
    /// passes, while one at (2.5, 1) fails because 2.5 is not below 2.5.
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
                        // With the drag script and collider gone, OnMouseUp is not run for this
                        // piece, so it is not sent back. Destroy takes effect at the end of the
                        // frame, so the rest of the current OnMouseDrag still runs.
                        Destroy(GameObject.Find(first_object).GetComponent<s4_drag>());
                        Destroy(GameObject.Find(first_object).GetComponent<BoxCollider>());
                        GameObject.Find(first_object).transform.parent = GameObject.Find("chips").transform;
                        GameObject.Find(second_object).transform.DOScale(new Vector3(1f, 1f, 1f), .7f).SetEase(Ease.OutBack);
                        // The dragged piece turns invisible while the goal sprite becomes fully
                        // opaque, so the goal appears to take its place.
                        GameObject.Find(first_object).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                        GameObject.Find(second_object).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                        GameObject.Find("task").GetComponent<ParticleSystem>().Play();
                        SoundManager.instance.PlayEffect(SoundManager.instance.arrayOfCheerUps[UnityEngine.Random.Range(0, SoundManager.instance.arrayOfCheerUps.Length)]);
                    }
                }
            }
        }
    }
    void OnMouseDown()
    {
        // Offset between the object and the cursor's world point, so the object keeps the spot
        // where it was grabbed instead of jumping its center to the cursor.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        SoundManager.instance.PlayEffect(SoundManager.instance.arrayRandomSounds[UnityEngine.Random.Range(0, SoundManager.instance.arrayRandomSounds.Length)]);
        if (this.gameObject.transform.tag == "parts")
        {
            this.gameObject.transform.DOPause();
            // Shows the goal sprite at half opacity as a hint; OnMouseUp hides it again.
            GameObject.Find(this.gameObject.transform.name + "a").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, .5f);
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 60;
            GameObject.Find("col").GetComponent<BoxCollider>().enabled = true;
        }
        if (this.gameObject.transform.name == "gun")
        {
            this.gameObject.transform.DOPause();
            // A selectionCheck of 1 picks the "arrw" hint and any other value the "pointer" hint,
            // both numbered by toolCount.
            if (GameManager.Instance.selectionCheck == 1)
            {
                GameObject.Find("arrw" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                GameObject.Find("pointer" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 60;
            GameObject.Find("col").GetComponent<BoxCollider>().isTrigger = true;
            GameManager.Instance.smokeCheck = true;
        }
        if (this.gameObject.transform.tag == "wires")
        {
            this.gameObject.transform.DOPause();
            GameObject.Find("arrw6").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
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
        // z is forced to 0 so the object stays on the sprite plane whatever depth
        // ScreenToWorldPoint returns.
        gameObject.transform.position = new Vector3(cursorPosition.x, cursorPosition.y, 0);

        if (this.gameObject.transform.tag == "parts")
        {
            // Checked on every drag frame, so the piece is placed the moment it enters the goal
            // area, without waiting for release.
            this.place_sprites(this.gameObject.transform.name, this.gameObject.transform.name + "a");
        }
        if (this.gameObject.transform.tag == "wires")
        {
            // Wires count as placed inside the open rectangle -1.49 < x < 0.69, -2.22 < y < -0.34;
            // a wire at (0, -1) qualifies.
            if (this.gameObject.transform.position.x > (-1.49f))
            {
                if (this.gameObject.transform.position.y > (-2.22f))
                {
                    if (this.gameObject.transform.position.x < (0.69f))
                    {
                        if (this.gameObject.transform.position.y < (-0.34f))
                        {
                            Destroy(this.gameObject.GetComponent<s4_drag>());
                            Destroy(this.gameObject.GetComponent<BoxCollider>());
                            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 58;
                            this.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 57;
                            // Tweens are killed without completing them, and scale is then reset
                            // to 1 because a stopped tween can leave it part way.
                            this.gameObject.transform.DOKill(false);
                            this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                            GameObject.Find("arrw6").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                            GameObject.Find("s4_Chips").GetComponent<s4_Chips>().fixWires(this.gameObject);
                        }
                    }
                }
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
        if (this.gameObject.transform.tag == "parts")
        {
            // DORestart(true) replays the idle tweens paused in OnMouseDown, including their
            // delays.
            this.gameObject.transform.DORestart(true);
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = this.sort_ord;
            this.gameObject.transform.position = this.pos;
            GameObject.Find(this.gameObject.transform.name + "a").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            GameObject.Find("col").GetComponent<BoxCollider>().enabled = false;

        }
        if (this.gameObject.transform.name == "gun")
        {
            this.gameObject.transform.DORestart(true);
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = this.sort_ord;
            this.gameObject.transform.position = this.pos;
            if (GameManager.Instance.selectionCheck == 1)
            {
                GameObject.Find("arrw" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            }
            else
            {
                GameObject.Find("pointer" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            }
            GameObject.Find("col").GetComponent<BoxCollider>().isTrigger = false;
        }
        if (this.gameObject.transform.tag == "wires")
        {
            this.gameObject.transform.DORestart(true);
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = this.sort_ord;
            this.gameObject.transform.position = this.pos;
            GameObject.Find("arrw6").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        }
        // Invoking event
        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
    }

}
