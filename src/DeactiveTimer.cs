using UnityEngine;

public class DeactiveTimer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Turns the text red and hides it 3 s after it first starts. Starting it again later does
		// not rerun Start.
		GetComponent<TextMesh>().color = Color.red;
		Invoke("DeactiveObject",3f);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void DeactiveObject()
	{
		gameObject.SetActive(false);
	}
}
