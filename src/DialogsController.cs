using UnityEngine;

/// <summary>
/// Only holds a dialog background sprite for the inspector.
/// </summary>
public class DialogsController : MonoBehaviour {
	public Sprite diaLog_Bg;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
