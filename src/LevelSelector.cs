/*
 * Shows which levels are playable from the saved openlevel, and seeds the progress keys on the
 * first run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelector : MonoBehaviour {
	public int NumberOfLevels = 10;
	// Use this for initialization
	void Start () {

		int open = 1;

		if(!PlayerPrefs.HasKey("currentlevel"))
		{
			PlayerPrefs.SetInt("currentlevel", 1);
			PlayerPrefs.SetInt("openlevel", 1);
		}

		open = PlayerPrefs.GetInt("openlevel");

		for(int i=1;i<=NumberOfLevels;i++)
		{
			// For example, with openlevel 3, Lock1 to Lock3 are hidden, and Level4 onward stay
			// locked and non-interactable.
			if(i<=open)
			{
				GameObject lo = GameObject.Find("Lock"+i);
				lo.SetActive(false);
			}
			else
			{
				GameObject lo = GameObject.Find("Level"+i);
				lo.GetComponent<Button>().interactable = false;
			}

		}
	}
	 


}
