/*
 * After Return is first pressed, each frame slides exc2 toward target1 at 3 units a second and
 * exc1 toward target2 at 4; MoveTowards stops each one exactly on its target.
 */
using UnityEngine;

public class ExcavatorSelection : MonoBehaviour {
	public GameObject exc1;
	public GameObject exc2;
	public GameObject target1;
	public GameObject target2;
	bool isMoved =false;
	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		if(isMoved == true)
		{

			exc2.transform.position = Vector3.MoveTowards(exc2.transform.position, target1.transform.position, 3f * Time.deltaTime);
			exc1.transform.position = Vector3.MoveTowards(exc1.transform.position, target2.transform.position, 4f * Time.deltaTime);
		
		}

		if(Input.GetKeyDown("return"))
		{
			isMoved = true;
		}
	}
}
