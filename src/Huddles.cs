/*
 * Holds one Inspector reference to a tree object and has no behavior.
 */
using UnityEngine;

public class Huddles : MonoBehaviour {
	public GameObject treeInExcavatorMouth;
}
