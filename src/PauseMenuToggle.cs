/*
 * Flips the five pause-menu buttons when Return is pressed. Each button toggles on its own, so
 * shown and hidden buttons swap places.
 */
using UnityEngine;

public class PauseMenuToggle : MonoBehaviour {

	public GameObject pause;
	public GameObject resume;
	public GameObject mainmenu;
	public GameObject restart;
	public GameObject nextbtn;
	public GameObject[] allButtons;

	
	// Use this for initialization
	void Start () {
	
		// Built in Start from the single fields, replacing any array set in the inspector.
		allButtons = new GameObject[] { pause, resume, mainmenu, restart, nextbtn};
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Return))
		{
			ActiveDeactiveAll(allButtons);
		}
	}

	public void ActiveDeactiveAll(GameObject[] gobjects)
	{
		for(int i = 0; i < gobjects.Length;i++)
		{
			if(gobjects[i].activeSelf)
			{
				gobjects[i].SetActive(false);
			}
			else
			{
				gobjects[i].SetActive(true);
			}
		}
		
	}
}
