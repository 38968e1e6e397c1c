using UnityEngine;

/// <summary>
/// The HUD's steering wheel: dragged round its centre it turns about its z axis and steers the
/// selected machine, clockwise to the right. Let go, it springs back to the middle.
/// </summary>
public class Rotation : MonoBehaviour {
	public static bool stopsteer;
	public Camera cam;
	private CarController car;
	private RaycastHit hit;
	private bool isHeld;
	private float wheelAngle;
	private float lastAngle;

	// Use this for initialization
	void Start () {
		stopsteer = true;
		car = GameObject.Find("Excavator/"+PlayerPrefs.GetString("SelectedTractor")).GetComponent<CarController>();
	}

	// Update is called once per frame
	void Update () {
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		if(Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit) && hit.collider.gameObject == gameObject)
		{
			isHeld = true;
			lastAngle = MouseAngle();
		}
		// Adds up the change of angle each frame, so turning on past a full turn counts.
		if(isHeld && Input.GetMouseButton(0) && stopsteer)
		{
			float angle = MouseAngle();
			wheelAngle += Mathf.DeltaAngle(lastAngle, angle);
			lastAngle = angle;
		}
		else
		{
			isHeld = false;
			wheelAngle = 0f;
		}
		transform.localRotation = Quaternion.Euler(0f,0f,wheelAngle);
		car.steer = Mathf.Clamp(-wheelAngle/car.divider, -car.maxSteer, car.maxSteer);
	}

	float MouseAngle()
	{
		Vector3 centre = cam.WorldToScreenPoint(transform.position);
		return Mathf.Atan2(Input.mousePosition.y - centre.y, Input.mousePosition.x - centre.x) * Mathf.Rad2Deg;
	}
}
