/*
 * Runs the part-by-part cutting step while another collider stays in this trigger. Only the part
 * named after GameManager.Instance.toolCount reacts. Contact plays a spark loop and, on the object
 * named "col", starts the flare and fades in the part's first child sprite. Once that sprite is
 * opaque, the part is closed: its collider goes, its indicator hides, toolCount advances and the
 * next indicator shows. When toolCount exceeds 4, dragging and this trigger are torn down instead.
 * GameManager's toolCount, smokeCheck and selectionCheck carry the progress between calls and
 * other scripts.
 */
using UnityEngine;


public class gun_col : MonoBehaviour
{

    /// <summary>
    /// check2 lets the spark loop start once per contact. check gates the toolCount increment. Both
    /// return to true after each finished part.
    /// </summary>
    bool check, check2;
    // Use this for initialization
    void Start()
    {
        check = true;
        check2 = true;

    }

    void OnTriggerStay(Collider other)
    {

        Debug.Log("Trigger " + this.gameObject.name);
        // With toolCount 2, for example, only an object named "part2a" matches.
        if (other.transform.name == "part" + GameManager.Instance.toolCount + "a")
        {
            Debug.Log("crack1*******");
            // Without this guard the looping sound would restart on every physics step of the
            // stay.
            if (check2)
            {
                SoundManager.instance.PlayLoop(SoundManager.instance.sparkSound);
                check2 = false;
            }
                if (this.gameObject.transform.name == "col")
            {
                // smokeCheck lets the flare start once per part and is set true again when the
                // part is finished.
                if (GameManager.Instance.smokeCheck)
                {
                    if (!GameObject.Find("flare").GetComponent<ParticleSystem>().isPlaying)
                    {
                        GameObject.Find("flare").GetComponent<ParticleSystem>().Play();
                        GameObject.Find("flare").transform.GetChild(0).GetComponent<ParticleSystem>().Play();

                    }

                    GameManager.Instance.smokeCheck = false;
                }
                // Alpha grows by 0.009 per OnTriggerStay call, so a sprite starting at alpha 0
                // needs 112 calls to reach 1.
                if (GameObject.Find("part" + GameManager.Instance.toolCount+"a").transform.GetChild(0).GetComponent<SpriteRenderer>().color.a < 1)
                {
                    GameObject.Find("part" + GameManager.Instance.toolCount + "a").transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, GameObject.Find("part" + GameManager.Instance.toolCount + "a").transform.GetChild(0).GetComponent<SpriteRenderer>().color.a + 0.009f);
                }
                else
                {
                    // With its BoxCollider gone, the finished part can no longer keep this trigger
                    // firing.
                    Destroy(GameObject.Find("part" + GameManager.Instance.toolCount + "a").GetComponent<BoxCollider>());
                    // When selectionCheck is 1, "arrw" indicators are used; any other value uses
                    // "pointer" ones. The finished part's indicator is made transparent.
                    if (GameManager.Instance.selectionCheck == 1)
                    {
                        GameObject.Find("arrw" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color =
                    new Color(1, 1, 1, 0);
                    }
                    else
                    {
                        GameObject.Find("pointer" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color =
                        new Color(1, 1, 1, 0);
                    }
                    GameObject.Find("flare").GetComponent<ParticleSystem>().Stop();
                    GameObject.Find("flare").transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                    GameManager.Instance.smokeCheck = true;
                    SoundManager.instance.StopLoop();
                    if (check)
                    {
                        GameManager.Instance.toolCount++;
                        check = false;
                        print(GameManager.Instance.toolCount);
                        // Past 4, the gun's drag script and colliders and this trigger's
                        // components are removed, the flare stops and s4_Chips.gunOut takes over.
                        if (GameManager.Instance.toolCount > 4)
                        {
                            print("end");
                            Destroy(GameObject.Find("gun").GetComponent<s4_drag>());
                            Destroy(GameObject.Find("gun").GetComponent<BoxCollider>());
                            Destroy(this.gameObject.GetComponent<CollisionScript>());
                            Destroy(this.gameObject.GetComponent<BoxCollider>());
                            Destroy(this.gameObject.GetComponent<Rigidbody>());
                            GameObject.Find("flare").GetComponent<ParticleSystem>().Stop();
                            GameObject.Find("flare").transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                            check = false;
                            GameObject.Find("s4_Chips").GetComponent<s4_Chips>().gunOut();
                        }

                        else
                        {
                            // The indicator named with the already incremented toolCount, that is
                            // the next part's, becomes fully visible.
                            if (GameManager.Instance.selectionCheck == 1)
                            {
                                GameObject.Find("arrw" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color =
                            new Color(1, 1, 1, 1);
                            }
                            else
                            {
                                GameObject.Find("pointer" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color =
                            new Color(1, 1, 1, 1);
                            }
                        }
                    }
                    check = true;
                    check2 = true;
                    
                    // Each finished part plays the task particles and a cheer picked at random
                    // from arrayOfCheerUps.
                    GameObject.Find("task").GetComponent<ParticleSystem>().Play();
                    SoundManager.instance.PlayEffect(SoundManager.instance.arrayOfCheerUps[
                                UnityEngine.Random.Range(0, SoundManager.instance.arrayOfCheerUps.Length)]);
                }
            }
        }


    }
    private void OnTriggerExit(Collider other)
    {
        // Leaving the trigger stops the flare and the spark loop, and resetting check2 lets the
        // spark restart on the next contact.
        GameObject.Find("flare").GetComponent<ParticleSystem>().Stop();
        SoundManager.instance.StopLoop();
        check2 = true;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
