/*
 * Loads the saved sensitivity, swap and tilt settings into the slider and toggles on start,
 * seeding defaults if none exist. SetValues writes the controls back to PlayerPrefs and then
 * reopens the back panel of ScreenManager. Start must run first, because it finds the
 * ScreenManager that SetValues uses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Options : MonoBehaviour {

	public Slider sensitivity;
	public Toggle toggle;
	public Toggle tiltToggle;

	private ScreenManager sm;

	// Use this for initialization
	void Start () {

		if(!PlayerPrefs.HasKey("sensitivity"))
		{
			PlayerPrefs.SetFloat("sensitivity", 0.5f);
			PlayerPrefs.SetInt("swap", 1);
			PlayerPrefs.SetInt("tilt", 1);
		}

		float sense = PlayerPrefs.GetFloat("sensitivity");
		int swap = PlayerPrefs.GetInt("swap");

		bool tilt = PlayerPrefs.GetInt("tilt") == 1 ? true : false;

		sensitivity.value = sense;

		// Stored ints map to toggles as 1 for on and anything else for off.
		toggle.isOn = swap == 1? true : false;
		tiltToggle.isOn = tilt;
	
		sm = GameObject.Find("ScreenManager").GetComponent<ScreenManager>();

	}

	
	public void SetValues()
	{
		float sense = sensitivity.value;
		bool swap = toggle.isOn;

		bool tilt = tiltToggle.isOn;

		PlayerPrefs.SetFloat("sensitivity", sense);
		PlayerPrefs.SetInt("swap", swap ? 1 : 0);
		
		PlayerPrefs.SetInt("tilt", tilt ? 1 : 0);

		Debug.Log("updating values sensitivity " + sense + " swap " + swap);

		// Nothing is reopened when no back panel has been set through SetBackPanel.
		if(sm.backPanel)
			sm.OpenPanel(sm.backPanel);
	}

}
