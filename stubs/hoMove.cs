// Stand-in for the hoMove waypoint mover (outside code that no registry serves): walks its
// waypoints round and round in a coroutine, which StopAllCoroutines halts.
using UnityEngine;
using System.Collections;

public class hoMove : MonoBehaviour
{
	public Transform[] waypoints = new Transform[0];
	public float speed = 1f;

	void Start()
	{
		StartCoroutine(Walk());
	}

	IEnumerator Walk()
	{
		for (int i = 0; waypoints.Length > 0; i = (i + 1) % waypoints.Length)
		{
			while ((waypoints[i].position - transform.position).magnitude > 0.01f)
			{
				transform.position = Vector3.MoveTowards(transform.position, waypoints[i].position, speed * Time.deltaTime);
				yield return null;
			}
		}
	}
}
