/*
 * Lets the player step through vehicles with left and right, showing one at a time, and buy or
 * pick the shown one. Owning index i means PlayerPrefs key "Gun"+i holds 1. Every frame, Update
 * checks that key for lockIndex to show or hide the lock and buy button. Select loads scene 2 only
 * for an owned vehicle. Cash is read once, in Start.
 */
using UnityEngine;

public class GunSelection : MonoBehaviour {
	public UILabel txTotalSocre;
	public Camera cam;
	public GameObject Locked;
	public GameObject[] Guns;
	private int Currentindex;
	private bool IscurrentGunLocked = false;
	private int Totalscore;
	/// <summary>
	/// Price per vehicle index; index 0 costs nothing and is owned from Start.
	/// </summary>
	private int[] gunPoints = new int[] {0,750};
	private int lockIndex;


	public GameObject right,left;

	private RaycastHit hit;
	public GameObject Select;
	public GameObject buyButton;
	public GameObject backButton;
	public AudioClip buttonClick;
	public GameObject loading;
	public GameObject gunObj;
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetString("SelectedTractor",Guns[0].name);
		Time.timeScale = 1f;
		txTotalSocre.text = "Cash = "+PlayerPrefs.GetInt("cash").ToString()+"$";
		Totalscore = PlayerPrefs.GetInt("cash");

		for(int i=1;i<Guns.Length;i++)
		{
			Guns[i].SetActive(false);
		}
		IscurrentGunLocked = false;
		Currentindex = 0;
		// lockIndex is still 0 here, so this always marks Gun0 as owned.
		PlayerPrefs.SetInt("Gun"+lockIndex,1);
	
	}
	
	// Update is called once per frame
	void Update () {
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		
		
		if(Input.GetMouseButtonDown(0))
		{
			if(Physics.Raycast(ray, out hit))
			{
				audio.PlayOneShot(buttonClick);
				if(hit.collider.gameObject == left)
				{
					if(Currentindex > 0)
					{
						PlayerPrefs.SetString("SelectedTractor",Guns[0].name);
						Guns[Currentindex].SetActive(false);
						Currentindex--;
						Guns[Currentindex].SetActive(true);
						lockIndex = Currentindex;
					}
				}
				else if(hit.collider.gameObject == right)
				{
					if(Currentindex < Guns.Length-1)
					{
						PlayerPrefs.SetString("SelectedTractor",Guns[1].name);
						Guns[Currentindex].SetActive(false);
						Currentindex++;
						Guns[Currentindex].SetActive(true);
						if(Currentindex > 0)
						{
							// lockIndex follows the shown vehicle and picks both the lock check below
							// and the purchase.
							lockIndex = Currentindex;
						}
						
					}
				}
				else if(hit.collider.gameObject == Select)
				{
					if(IscurrentGunLocked == false)
					{
						txTotalSocre.gameObject.SetActive(false);
						gunObj.SetActive(false);
						loading.SetActive(true);
						Application.LoadLevel(2);
					}
				}
				else if(hit.collider.gameObject == buyButton)
				{
					CheckLocked(lockIndex);
					Debug.Log(lockIndex);
				}
				else if(hit.collider.gameObject == backButton)
				{
					Application.LoadLevel(0);
				}
			}
			
		}

		// Because this runs every frame, a purchase saved by CheckLocked unlocks the view on the
		// same click's frame.
		if(PlayerPrefs.GetInt("Gun"+lockIndex) == 1)
		{
			Locked.SetActive(false);
			buyButton.SetActive(false);
			IscurrentGunLocked = false;
		}
		else
		{
			IscurrentGunLocked = true;
			buyButton.SetActive(true);
			Locked.SetActive(true);
		
		}
	}

	private void CheckLocked(int current)
	{
		// A purchase needs cash strictly above the price and an index above 0. With 800 cash,
		// index 1 (price 750) unlocks; with exactly 750, it stays locked.
		if(Totalscore > gunPoints[current] && current >0)
		{
			Debug.Log("here");
			IscurrentGunLocked = false;
			PlayerPrefs.SetInt("Gun"+lockIndex,1);
		}
		else
		{
			IscurrentGunLocked = true;
		}
	}
}
