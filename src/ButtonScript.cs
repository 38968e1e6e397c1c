using UnityEngine;

/// <summary>
/// The level's HUD: plays its sounds by index, opens the success and failure dialogs, saves the
/// progress of a won level and answers the pause, resume, main menu, restart and next buttons.
/// </summary>
public class ButtonScript : MonoBehaviour {
	public Camera cam;
	public AudioClip[] sounds;
	public GameObject successDialog;
	public GameObject failedDialog;
	public GameObject pauseMenu;
	public int reward = 500;
	private CarController car;
	private RaycastHit hit;

	// Use this for initialization
	void Start () {
		car = GameObject.Find("Excavator/"+PlayerPrefs.GetString("SelectedTractor")).GetComponent<CarController>();
	}

	// Update is called once per frame
	void Update () {
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		// Buttons are told apart by name, so each dialog can carry its own restart and main menu.
		if(Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit))
		{
			switch(hit.collider.name)
			{
			case "Pause": PauseGame(true); break;
			case "Resume": PauseGame(false); break;
			case "Restart": LoadLevel(Application.loadedLevel); break;
			case "MainMenu": LoadLevel(0); break;
			case "Next": LoadLevel(Application.loadedLevel+1); break;
			}
		}
	}

	public void SoundPlay(int i)
	{
		audio.PlayOneShot(sounds[i]);
	}

	public void Dia_Success()
	{
		successDialog.SetActive(true);
		// Levels are scenes 3 on, so winning scene n opens the first n - 1 levels.
		if(PlayerPrefs.GetInt("OpenLevels") < Application.loadedLevel-1)
		{
			PlayerPrefs.SetInt("OpenLevels",Application.loadedLevel-1);
		}
		PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+reward);
	}

	public void Dia_Failed()
	{
		failedDialog.SetActive(true);
	}

	void PauseGame(bool val)
	{
		Time.timeScale = val ? 0f : 1f;
		ParkScript.isGamePaused = val;
		car.Pause(val);
		pauseMenu.SetActive(val);
	}

	void LoadLevel(int level)
	{
		Time.timeScale = 1f;
		Application.LoadLevel(level);
	}
}
