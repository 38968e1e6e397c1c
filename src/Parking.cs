/*
 * Runs a single-pick sequence once a downward raycast finds the Park collider. The vehicle is
 * snapped onto parkingRef, the clip plays, and the mid body spins for a timed span. A sixth of the
 * way in, the first move and mouth objects are toggled; at half the clip, the mouth object is
 * unparented and given a rigidbody. status makes the parking sequence run once, while Return
 * restarts only the spin.
 */
using UnityEngine;
using System.Collections;

public class Parking : MonoBehaviour {
    public GameObject parkingRef;
    public GameObject exc;
    public GameObject excMidBody;

    public AnimationClip excAnimation;

    public GameObject[] excMoveObject;
    public GameObject[] excMouthObject;
    bool status;

    RaycastHit hit;

    bool isRotate;
    float yRot ;

    void Start () {
    }

    // Update is called once per frame
    void Update() {
        

        if (isRotate)
        {
            // yRot grows 0.005 each frame and feeds an incremental Rotate, so the spin speeds up:
            // after 10 frames the step is 0.05 degrees and the total turn 0.275 degrees.
            yRot += 0.005f;

            excMidBody.transform.Rotate(0,yRot,0);
        }

        Vector3 up = transform.TransformDirection(Vector3.up);
        if (Physics.Raycast(transform.position, -up, out hit, 20))
        {
                if (hit.collider.name == "Park" && !status)
                {
                    rigidbody.isKinematic = true;
                    transform.position = new Vector3(parkingRef.transform.position.x, transform.position.y, parkingRef.transform.position.z);
                    transform.rotation = parkingRef.transform.rotation;
                    ExcavatorMidRotate();
                    animation.Play(excAnimation.name);
                    StartCoroutine(ActivateThetreeInMouth());
                    StartCoroutine(AddRigidbody());
                    status = true;
                }
        }
        if(Input.GetKeyDown(KeyCode.Return))
        {
            ExcavatorMidRotate();
        }
    }

    /// <summary>
    /// Resetting yRot restarts the spin from rest; it stops after half the clip minus one second,
    /// e.g. 2 s for a 6 s clip.
    /// </summary>
    public void ExcavatorMidRotate()
    {
        isRotate = true;
        yRot = 0;
        StartCoroutine("FalseIsRotate", animation[excAnimation.name].length / 2 - 1);
    }

    IEnumerator FalseIsRotate(float t)
    {
        yield return new WaitForSeconds(t);
        isRotate = false;  
    }

    IEnumerator ActivateThetreeInMouth()
    {
        
        // A sixth of the clip, e.g. 1 s for a 6 s clip.
        yield return new WaitForSeconds(animation[excAnimation.name].length / 6);
        ActiveDeactive(excMoveObject[0]);
        ActiveDeactive(excMouthObject[0]);
    }
    IEnumerator AddRigidbody()
    {
        
        yield return new WaitForSeconds(animation[excAnimation.name].length - (animation[excAnimation.name].length / 2));
        excMouthObject[0].transform.parent = null;
        Rigidbody rr = excMouthObject[0].AddComponent<Rigidbody>();
        rr.mass = 30;
    }

    void ActiveDeactive(GameObject gobj)
    {
        if (gobj.activeSelf)
        {
            gobj.SetActive(false);
        }
        else
        {
            gobj.SetActive(true);
        }
    }

    void InCreaseDecreaseSize(GameObject gObject, float x)
    {
        gObject.transform.localScale = new Vector3(gObject.transform.localScale.x, gObject.transform.localScale.y + x, gObject.transform.localScale.z);
    }
}
