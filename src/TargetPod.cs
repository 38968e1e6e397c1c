/*
 * Turns this object every frame to face the object tagged Parking, found once in Start.
 */
using UnityEngine;

public class TargetPod : MonoBehaviour {
    public GameObject arrowTarget;

    void Start()
    {
        arrowTarget = GameObject.FindWithTag("Parking");
    }

    void Update()
    {
            transform.LookAt(arrowTarget.transform);
    }
}
