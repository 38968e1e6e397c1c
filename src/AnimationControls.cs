/*
 * Turns clicks on a joystick sprite into pulls that play the "Take 001" animation and are counted
 * in Counter. Update raycasts from cam at the mouse position. While isJoyStickPressed is set,
 * further clicks are ignored, so only one pull runs at a time. SwitchVehicle waits out the clip,
 * then resets the sprite and compares Counter with howManyTimesPick.
 */
using UnityEngine;
using System.Collections;

public class AnimationControls : MonoBehaviour
{
	public Camera cam;

	public int howManyTimesPick;

	public GameObject fillAgainTextMesh;

	public GameObject iceOnSide;
	public GameObject joyStick;
	public Sprite joyForward,joyReverse;

    private RaycastHit hit;
    private Ray ray;
	private bool isJoyStickPressed,dumped;
	private int Counter;
	// Use this for initialization.
	private void Start ()
	{
				// If no camera is assigned, the one tagged "controlCamera" is used.
				if (!cam) {
						cam = GameObject.FindWithTag ("controlCamera").camera;
				}
		dumped = false;
		isJoyStickPressed = false;
		Counter = 0;

	}
	
	// Update is called once per frame
	private void Update ()
	{
        ray = cam.ScreenPointToRay(Input.mousePosition);
		if(Input.GetMouseButtonDown(0))
		{
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider.gameObject == joyStick && isJoyStickPressed == false)
				{
					joyStick.GetComponent<SpriteRenderer>().sprite = joyReverse;
					animation.Play("Take 001");
					isJoyStickPressed = true;
					Counter ++;
					// The coroutine's delay is the clip length, so the joystick unlocks only when
					// the animation ends.
					StartCoroutine("SwitchVehicle",animation["Take 001"].length);
				
				}
				
			}
		}
	}
	IEnumerator SwitchVehicle(float t)
	{
		yield return new WaitForSeconds(t);
		isJoyStickPressed = false;
		joyStick.GetComponent<SpriteRenderer>().sprite = joyForward;
		if(Counter >= howManyTimesPick)
		{
			Debug.Log("Car Change");
			fillAgainTextMesh.SetActive(false);
			dumped = true;
		
		}
		else
		{
			fillAgainTextMesh.SetActive(true);
			dumped = false;
		}
		// With howManyTimesPick 3: pull 1 shows the text and does not grow the pile; pull 2 shows
		// the text and adds 0.5 to iceOnSide's y scale; pull 3 hides the text, sets dumped and
		// skips the growth.
		if(Counter>1 && dumped == false)
		{
			iceOnSide.transform.localScale = new Vector3(iceOnSide.transform.localScale.x,iceOnSide.transform.localScale.y+0.5f,iceOnSide.transform.localScale.z);
			dumped = true;
		}
	}
	
}
