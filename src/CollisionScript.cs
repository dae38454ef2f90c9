/*
 * Reacts to trigger contacts during three tool steps: fastening a screw with a tool, gluing along
 * a marked line, and unscrewing with a driver. The name of the entering collider picks the step,
 * and the step goes ahead only when this object's name matches the current slot, read from
 * GameManager.Instance.toolCount or from the static s5_Broken.screwCount. A matching step removes
 * drag and collider components so it cannot fire twice, and snaps the tool to a slot position
 * picked by GameManager.Instance.selectionCheck. It then hides that slot's guide sprites and
 * starts DOTween animations, whose completion callbacks hand control back to the s3_Screen or
 * s5_Broken object to set up the next slot.
 */
using UnityEngine;
using DG.Tweening;

public class CollisionScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The three name tests are separate ifs, but a collider has only one name, so at most one
    /// branch runs per contact. Every GameObject.Find here needs the named object to exist and be
    /// active, since Find returns null otherwise and the chained call would throw.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        Debug.Log("Trigger " + this.gameObject.name);

        if (other.transform.name == "col")
        {
            Debug.Log("crack1*******");
            // Only the screw for the current slot reacts, e.g. toolCount 2 accepts "screw2" and
            // ignores contact with "screw1".
            if (this.gameObject.transform.name == "screw" + GameManager.Instance.toolCount)
            {
               

                // Removing item2's drag script and box collider pins the tool in place for the
                // animation and stops it from raising more triggers.
                Destroy(GameObject.Find("item2").GetComponent<s3_drag>());
                Destroy(GameObject.Find("item2").GetComponent<BoxCollider>());

               
                // The screw loses this script, its Rigidbody and its collider, so it never
                // triggers again; Destroy takes effect at the end of the frame, so the rest of
                // this method still runs.
                Destroy(this.gameObject.GetComponent<CollisionScript>());
                Destroy(this.gameObject.GetComponent<Rigidbody>());
                Destroy(this.gameObject.GetComponent<BoxCollider>());

              
                // selectionCheck 1 uses one set of slot coordinates and any other value uses the
                // other; a toolCount outside 1 to 4 matches no case and item2 stays where it is.
                if (GameManager.Instance.selectionCheck == 1)
                {
                    if (GameManager.Instance.toolCount == 1)
                    {
                        GameObject.Find("item2").transform.localPosition = new Vector3(2.98f, -1.55f);
                    }
                    if (GameManager.Instance.toolCount == 2)
                    {
                        GameObject.Find("item2").transform.localPosition = new Vector3(-3.02f, -1.55f);
                    }
                    if (GameManager.Instance.toolCount == 3)
                    {
                        GameObject.Find("item2").transform.localPosition = new Vector3(3.62f, -2.38f);
                    }
                    if (GameManager.Instance.toolCount == 4)
                    {
                        GameObject.Find("item2").transform.localPosition = new Vector3(-3.65f, -2.38f);
                    }
                }
                else
                {
                    if (GameManager.Instance.toolCount == 1)
                    {
                        GameObject.Find("item2").transform.localPosition = new Vector3(2.29f, 0.42f);
                    }
                    if (GameManager.Instance.toolCount == 2)
                    {
                        GameObject.Find("item2").transform.localPosition = new Vector3(-2.16f, 0.42f);
                    }
                    if (GameManager.Instance.toolCount == 3)
                    {
                        GameObject.Find("item2").transform.localPosition = new Vector3(2.27f, -2.38f);
                    }
                    if (GameManager.Instance.toolCount == 4)
                    {
                        GameObject.Find("item2").transform.localPosition = new Vector3(-2.16f, -2.28f);
                    }

                }
                // Alpha 0 hides the finished slot's arrow and pointer while leaving their objects
                // in the scene.
                GameObject.Find("arrw_" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                GameObject.Find("pointer_" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                // LocalAxisAdd adds 1080 degrees to the current rotation, which is three full
                // turns in 0.7 s, for both the tool and the screw. Only the tool's tween has a
                // callback, so showNextScrew runs once per screw, after the spin.
                GameObject.Find("item2").transform.DOLocalRotate(new Vector3(0f, 1080f, 0f), 0.70f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).OnComplete(() =>
                {
                    showNextScrew();
                });
                GameObject.Find("screw" + GameManager.Instance.toolCount).transform.DOLocalRotate(new Vector3(0f, 0f, 1080f), 0.70f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
            }
        }

        // In the glue step the entering object is item2 itself, and this object must be "col" plus
        // the slot, e.g. "col3" when toolCount is 3.
        if (other.transform.name == "item2")
        {
            Debug.Log("crack1*******");
            if (this.gameObject.transform.name == "col" + GameManager.Instance.toolCount)
            {

              
                Destroy(other.GetComponent<s5_drag>());
                Destroy(other.GetComponent<BoxCollider>());

                // The glue effect plays for the whole move and is stopped in nextPoint.
                GameObject.Find("glue").GetComponent<ParticleSystem>().Play();

                // Each slot sets a fixed angle, snaps item2 to the start of a straight segment and
                // moves it linearly for 2 s. Slot 1 with selectionCheck 1 starts at (1.68, 1.99)
                // and ends at (-3.57, 1.99): y is kept, so the move is horizontal. Slot 3 is also
                // horizontal, while slots 2 and 4 keep x and move vertically.
                if (GameManager.Instance.toolCount == 1)
                {
                    other.transform.localRotation = Quaternion.Euler(0f, 0f, -100.15f);
                    if (GameManager.Instance.selectionCheck == 1)
                    {
                        other.transform.localPosition = new Vector3(1.68f, 1.99f);
                        GameObject.Find("item2").transform.DOLocalMove(new Vector3(-3.57f, 1.99f, 0f), 2.00f).SetEase(Ease.Linear)
                            .OnComplete(() =>
                        {
                            nextPoint();
                        });
                    }

                    else
                    {
                        other.transform.localPosition = new Vector3(0.63f, 1.89f);
                        GameObject.Find("item2").transform.DOLocalMove(new Vector3(-2.4f, 1.89f, 0f), 2.00f).SetEase(Ease.Linear)
                            .OnComplete(() =>
                            {
                                nextPoint();
                            });
                    }
                }
                if (GameManager.Instance.toolCount == 2)
                {
                    other.transform.localRotation = Quaternion.Euler(0f, 0f, -36.000f);
                    if(GameManager.Instance.selectionCheck == 1)
                    {
                        other.transform.localPosition = new Vector3(-3.3f, 1.05f);
                        GameObject.Find("item2").transform.DOLocalMove(new Vector3(-3.3f, -2.01f, 0f), 2.00f).SetEase(Ease.Linear)
                            .OnComplete(() =>
                            {
                                nextPoint();
                            });
                    }
                    else
                    {
                        other.transform.localPosition = new Vector3(-2.08f, 0.93f);
                        GameObject.Find("item2").transform.DOLocalMove(new Vector3(-2.08f, -3.26f, 0f), 2.00f).SetEase(Ease.Linear)
                            .OnComplete(() =>
                            {
                                nextPoint();
                            });
                    }
                   
                }

                if (GameManager.Instance.toolCount == 3)
                {
                    other.transform.localRotation = Quaternion.Euler(0f, 0f, 121.960f);
                    if(GameManager.Instance.selectionCheck == 1)
                    {
                        other.transform.localPosition = new Vector3(-2.05f, -0.82f);
                        GameObject.Find("item2").transform.DOLocalMove(new Vector3(3.47f, -0.82f, 0f), 2.00f).SetEase(Ease.Linear)
                           .OnComplete(() =>
                           {
                               nextPoint();
                           });
                    }
                  
                    
                    else
                    {
                        other.transform.localPosition = new Vector3(-0.76f, -2.15f);
                        GameObject.Find("item2").transform.DOLocalMove(new Vector3(2.28f, -2.15f, 0f), 2.00f).SetEase(Ease.Linear)
                           .OnComplete(() =>
                           {
                               nextPoint();
                           });

                    }
                }

                if (GameManager.Instance.toolCount == 4)
                {
                    other.transform.localRotation = Quaternion.Euler(0f, 0f, -127.460f);
                    if(GameManager.Instance.selectionCheck == 1)
                    {
                        other.transform.localPosition = new Vector3(2.08f, -0.79f);
                        GameObject.Find("item2").transform.DOLocalMove(new Vector3(2.08f, 2.21f, 0f), 2.00f).SetEase(Ease.Linear)
                           .OnComplete(() =>
                           {
                               nextPoint();
                           });
                    }
                    else
                    {
                        other.transform.localPosition = new Vector3(0.8f, -2.06f);
                        GameObject.Find("item2").transform.DOLocalMove(new Vector3(0.8f, 2.21f, 0f), 2.00f).SetEase(Ease.Linear)
                           .OnComplete(() =>
                           {
                               nextPoint();
                           });


                    }
                }
                // These guides are hidden at once, when the move starts, not when it ends.
                GameObject.Find("arrw_" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                GameObject.Find("pointer" + GameManager.Instance.toolCount).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            }
        }




        // In the driver step the slot comes from s5_Broken.screwCount, and the screw's name has an
        // "a" suffix, e.g. count 3 matches "screw3a".
        if (other.transform.name == "drivercol")
        {
            Debug.Log("crack1*******");
            if (this.gameObject.transform.name == "screw" + s5_Broken.screwCount+"a")
            {
               
           
                // item3 loses its drag script and collider, and the screw loses its script,
                // Rigidbody and collider, so neither can trigger this step again.
                Destroy(GameObject.Find("item3").GetComponent<s5_drag>());
                Destroy(GameObject.Find("item3").GetComponent<BoxCollider>());

                
                Destroy(this.gameObject.GetComponent<CollisionScript>());
                Destroy(this.gameObject.GetComponent<Rigidbody>());
                Destroy(this.gameObject.GetComponent<BoxCollider>());

               
                // With selectionCheck 1, item3 is only moved. Otherwise it is also tilted per
                // slot: -90 for slot 1, 90 for slot 2 and 0 for slots 3 and 4, which
                // reposScrewDriver later resets.
                if (s5_Broken.screwCount == 1)
                {
                    if (GameManager.Instance.selectionCheck == 1)
                    {
                        GameObject.Find("item3").transform.localPosition = new Vector3(2.95f, -1.47f);
                    }
                    else
                    {
                        GameObject.Find("item3").transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
                        GameObject.Find("item3").transform.localPosition = new Vector3(1.39f, 1.82f);
                    }
                    

                }
                if (s5_Broken.screwCount == 2)
                {
                    if(GameManager.Instance.selectionCheck == 1)
                    {
                        GameObject.Find("item3").transform.localPosition = new Vector3(-2.96f, -1.47f);
                    }
                    else
                    {
                        GameObject.Find("item3").transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
                        GameObject.Find("item3").transform.localPosition = new Vector3(-1.44f, 1.82f);
                    }
                   
                }
                if (s5_Broken.screwCount == 3)
                {
                    if(GameManager.Instance.selectionCheck == 1)
                    {
                        GameObject.Find("item3").transform.localPosition = new Vector3(-3.64f, -2.35f);
                    }
                    else
                    {
                        GameObject.Find("item3").transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                        GameObject.Find("item3").transform.localPosition = new Vector3(-1.38f, -2.6f);
                    }
                   
                }
                if (s5_Broken.screwCount == 4)
                {
                    if(GameManager.Instance.selectionCheck == 1)
                    {
                        GameObject.Find("item3").transform.localPosition = new Vector3(3.67f, -2.385f);
                    }
                    else
                    {
                        GameObject.Find("item3").transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                        GameObject.Find("item3").transform.localPosition = new Vector3(1.34f, -2.60f);
                    }
                   
                }
                GameObject.Find("pointer_" + s5_Broken.screwCount).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                GameObject.Find("pointer" + s5_Broken.screwCount).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                // This is the same three-turn spin as the fastening step; only the driver's tween
                // calls reposScrewDriver when it is done.
                GameObject.Find("item3").transform.DOLocalRotate(new Vector3(0f, 1080f, 0f), 0.7f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).OnComplete(() =>
                {
                    reposScrewDriver();
                });
                GameObject.Find("screw" + s5_Broken.screwCount + "a").transform.DOLocalRotate(new Vector3(0f, 0f, 1080f), 0.7f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
            }
        }

    }

    /// <summary>
    /// Called once the tool's spin finishes; the s3_Screen object then repositions the tool for the
    /// next screw.
    /// </summary>
    void showNextScrew()
    {
        GameObject.Find("s3_Screen").GetComponent<s3_Screen>().rePosTool();
    }


    /// <summary>
    /// Runs when item2 finishes its 2 s move. It reads toolCount at that moment, not at contact,
    /// and removes the components from "col" plus that slot, the point just glued, so that point
    /// cannot fire again.
    /// </summary>
    void nextPoint()
    {
        
            Destroy(GameObject.Find("col" + GameManager.Instance.toolCount).GetComponent<CollisionScript>());

            Destroy(GameObject.Find("col" + GameManager.Instance.toolCount).GetComponent<Rigidbody>());
            Destroy(GameObject.Find("col" + GameManager.Instance.toolCount).GetComponent<BoxCollider>());

        GameObject.Find("glue").GetComponent<ParticleSystem>().Stop();
        // After the glue stops, s5_Broken repositions the tool and a random cheer-up plays; the
        // int overload of Random.Range excludes the upper bound, so the index stays within the
        // array.
        GameObject.Find("s5_Broken").GetComponent<s5_Broken>().rePosTool();
        SoundManager.instance.PlayEffect(SoundManager.instance.arrayOfCheerUps[UnityEngine.Random.Range(0, SoundManager.instance.arrayOfCheerUps.Length)]);
        // The task object's particles and sound mark the point as done.
        GameObject.Find("task").GetComponent<ParticleSystem>().Play();
        GameObject.Find("task").GetComponent<AudioSource>().Play();

    }


    /// <summary>
    /// Sets item3's slot tilt back to zero before s5_Broken moves the driver on.
    /// </summary>
    void reposScrewDriver()
    {

        GameObject.Find("item3").transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        GameObject.Find("s5_Broken").GetComponent<s5_Broken>().rePosDriver();
    }



    // Update is called once per frame
    void Update()
    {

    }
}
