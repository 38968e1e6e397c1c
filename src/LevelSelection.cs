/*
 * Runs a level picker: it loads an interstitial ad in Awake and shows it in Start, then unlocks
 * the first openLevels buttons. Clicking any collider other than the back button loads the scene
 * with that collider's name. The back button loads the previous build index.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {
	public GameObject backButton;
	public Camera cam;
	public GameObject loading;
	public GameObject[] levels;
	public GameObject allLevels;
	private int openLevels;
	RaycastHit hit;
	Ray ray;
	// Use this for initialization
	void Awake ()
	{
		MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
	}

	void Start () 
	{
		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
		loading.SetActive(false);
		// A missing key reads as 0, so at least one level is always open.
		if(PlayerPrefs.GetInt("OpenLevels")==0)
		{
			openLevels = 1;
		}
		else
		{
			openLevels = PlayerPrefs.GetInt("OpenLevels");
		}
		OpenLev();
	
	}
	
	// Update is called once per frame
	void Update () {
		ray = cam.ScreenPointToRay(Input.mousePosition);

		if(Input.GetMouseButtonDown(0))
		{
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider != null && hit.collider.gameObject != backButton)
				{
					loading.SetActive(true);
					Application.LoadLevel(hit.collider.name);
				}
				else
				{
				
				Application.LoadLevel(Application.loadedLevel-1);
				}
			}
		}

	}

	void OpenLev()
	{
		// With openLevels 3, buttons 0 to 2 turn white and get a live collider; the rest keep
		// whatever the scene gave them.
		for(int i=0;i<levels.Length;i++)
		{
			if(i<openLevels)
			{
				levels[i].GetComponent<UISprite>().color = Color.white;
				if(levels[i].transform.childCount > 0)
				{
					levels[i].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
				}
				levels[i].GetComponent<BoxCollider>().enabled = true;
			}

		}
	}

}
