using UnityEngine;

// Does the rotation and position of the selected car
// The camera follows the target smoothly
public class SmoothFollow : MonoBehaviour
{

    public Transform target;

    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public GameObject[] VehParent;

    GameObject chartBoostPref;

    GameObject target1, target2;
    void Start()
    {
        // Both paths must exist in the scene; a missing one leaves null and Update throws.
        target1 = GameObject.Find("Excavator/Exca0/Chase");
        target2 = GameObject.Find("Excavator/Exca1/Chase");
        // A Chartboost object is created on every scene load that has this camera.
        chartBoostPref = Resources.Load("Chartboost") as GameObject;
        Instantiate(chartBoostPref);
        // Overrides the inspector distance.
        distance = 14.89F;
        VehicleController();
    }
    void Update()
    {
        // Any saved name other than VehParent[0]'s follows the second machine.
        if (PlayerPrefs.GetString("SelectedTractor") == VehParent[0].name)
        {
            target = target1.transform;
        }
        else
        {
            target = target2.transform;
        }
    }
    // Update is called once per frame
    [AddComponentMenu("Camera-Control/Smooth Follow")]
    void LateUpdate()
    {
        // Early out if we don't have a target
        if (!target)
            return;

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // Places the camera distance units behind the target's yaw; at yaw 0 that is 14.89 along
        // -z.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target);
    }

    public void VehicleController()
    {
        Debug.Log("<color=red>Selected Excavator Name = </color>" + PlayerPrefs.GetString("SelectedTractor"));
        Debug.Log(" Vehchange");
        // Hides every parent whose name differs from the saved selection; if no name matches, all
        // are hidden.
        for (int I = 0; I < VehParent.Length; I++)
        {
            if (PlayerPrefs.GetString("SelectedTractor") != VehParent[I].name)
            {

                VehParent[I].SetActive(false);
                Debug.Log(" Vehchange false");
            }
        }
    }
}
