/*
 * Parks the vehicle on the Park collider the same way Parking does, but tracks a Count of picks.
 * ExcavatorMidRotate starts a timer chain that sets isRotate, then isRotateBack, each for half the
 * clip minus one second. ActivateThetreeInMouth shortens the move object and toggles the mouth
 * object at index Count and then advances it. AddRigidbody always drops index 0.
 */
using UnityEngine;
using System.Collections;

public class Parking2 : MonoBehaviour {
    public GameObject parkingRef;
    public GameObject exc;
    public GameObject excMidBody;

    public AnimationClip excAnimation;

    public GameObject[] excMoveObject;
    public GameObject[] excMouthObject;
    bool status;

    RaycastHit hit;

    bool isRotate;
    float yRot;

    bool isRotateBack;

    int Count;
    void Start()
    {
        status = false;
        isRotate = false;
        isRotateBack = false;
        yRot = 0;
    }

    /// <summary>
    /// Clears the flags so Park can trigger again, but keeps Count so the next pick uses the next
    /// array entries.
    /// </summary>
    void ResetAll()
    {
        status = false;
        isRotate = false;
        isRotateBack = false;
        yRot = 0;
    }
    // Update is called once per frame
    void Update()
    {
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
    }

    public void ExcavatorMidRotate()
    {
        isRotate = true;
        StartCoroutine("FalseIsRotate", animation[excAnimation.name].length / 2 - 1);
    }

    IEnumerator FalseIsRotate(float t)
    {
        yield return new WaitForSeconds(t);
        isRotate = false;
        StartCoroutine("FalseIsRotateBack", animation[excAnimation.name].length / 2 - 1);
    }

    /// <summary>
    /// With a 6 s clip t is 2: isRotate holds from 0 to 2, isRotateBack turns on at 4 and off at 6.
    /// </summary>
    IEnumerator FalseIsRotateBack(float t)
    {
        yield return new WaitForSeconds(t);
        isRotateBack = true;
        yield return new WaitForSeconds(t);
        isRotateBack = false;
    }

    IEnumerator ActivateThetreeInMouth()
    {

        yield return new WaitForSeconds(animation[excAnimation.name].length / 6);
        // Lowers y scale by 0.8, e.g. 1.0 to 0.2; Count must stay below both array lengths.
        InCreaseDecreaseSize(excMoveObject[Count], -0.8f);
        ActiveDeactive(excMouthObject[Count]);
        Count++;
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
