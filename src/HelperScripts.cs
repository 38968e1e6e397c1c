/*
 * Flips each object in the array, hiding active ones and showing inactive ones.
 */
using UnityEngine;

public class HelperScripts : MonoBehaviour {

	public void ActiveDeactiveAll(GameObject[] gobjects)
	{
		for(int n=0;n<gobjects.Length;n++)
		{
			if(gobjects[n].activeSelf)
			{
				gobjects[n].SetActive(false);
			}
			else
			{
				gobjects[n].SetActive(true);
		
			}
		}
	}
}
