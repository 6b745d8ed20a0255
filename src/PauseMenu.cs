/*
 * Serves the pause, failed and completed menus. It restores and toggles sound, resumes or restarts
 * play, and returns to scene 1. After StartAdTimer is called on a failed or completed menu, it
 * shows one ad addelay seconds later.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public TouchController ctrl;

	public UnityEngine.UI.Image soundon;
	public UnityEngine.UI.Image soundoff;

	GameUI ui;

	float delay;

	public float addelay = 2f;

	// Use this for initialization
	void Start () {

		ui = (GameUI)GameObject.FindObjectOfType(typeof(GameUI));
		AudioListener.pause = PlayerPrefs.GetInt("sound") == 1 ? false : true;
		SetSound();
	}

	public void StartAdTimer()
	{
		// Only objects named FailedMenu or CompletedMenu arm the timer, and others ignore the
		// call.
		if(name == "FailedMenu" || name == "CompletedMenu")
			delay = addelay;
	}

	void Update()
	{
		if(delay > 0)
		{
			// Unscaled time lets the countdown run even when Time.timeScale is 0.
			delay-=Time.unscaledDeltaTime;
			if(delay <= 0)
			{
				Debug.Log("Show me the ad");
				SimpleAPI.ShowAd();
			}
		}
	}
	
	public void OnResume()
	{
		Time.timeScale = 1;

		if(ctrl)
		{
			ctrl.ShowController(1);
			ctrl.EnableController();
		}
			
		// Setting Mode to 0 on the GameUI found in Start hands control back to the game screen.
		ui.Mode = 0;
	}
	
	public void OnRestart()
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void SetSound()
	{
		soundon.gameObject.SetActive (!AudioListener.pause);
		soundoff.gameObject.SetActive (AudioListener.pause);
		
	}
	
	public void SwitchSound()
	{
		AudioListener.pause = !AudioListener.pause;
		PlayerPrefs.SetInt("sound", AudioListener.pause ? 0 : 1);
		SetSound();
	}

	public void OnMenu()
	{
		Application.LoadLevel(1);
	}
}
