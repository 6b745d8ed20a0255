/*
 * Runs the main menu. On start it seeds default settings on the first run, restores the sound
 * state and the selected level label, then downloads three ad images one after another and reveals
 * their controls. Ad click and image addresses come from PlayerPrefs when a stored set exists, and
 * otherwise from the field defaults. The public handlers open ad links, load the Classic scene,
 * toggle and save sound, and store the chosen level. Escape quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainMenu : MonoBehaviour
{
	public Text loadText;
	public Image soundon;
	public Image soundoff;
	public RawImage Ad1, Ad2, Ad3;
	public Button AdButton1, AdButton2, AdButton3;
	public Text LevelText;

	public string url1 = "http://www.games.example/screens/policecityracing.png";
	public string url2 = "http://www.games.example/screens/dino.png";
	public string url3 = "http://www.games.example/screens/busbattle.png";

	public string clickurl1 = "market://details?id=com.example.policecityracing&referrer=cp.flight";
	public string clickurl2 = "market://details?id=com.example.dinoescape&referrer=cp.flight";
	public string clickurl3 = "market://details?id=com.example.busbattle&referrer=cp.flight";
	
	public bool ShowAds = true;	// tells us to show the ads provided by the simple ad sdk

	public void OpenAd(int adnumber)
	{
		// Any number other than 1, 2 or 3 opens nothing.
		if(adnumber == 1)
		{
			Application.OpenURL(clickurl1);
		}

		if(adnumber==2)
		{
			Application.OpenURL(clickurl2);
		}

		if(adnumber==3)
		{
			Application.OpenURL(clickurl3);
		}
	}

	private void setAdValues()
	{
		// use the stored click and image urls when available
		// instead of the defaults set above.

		if(PlayerPrefs.HasKey("app.clickurl1"))
		{
			// All six keys are read together once the first click key exists.
			clickurl1 = PlayerPrefs.GetString("app.clickurl1");
			clickurl2 = PlayerPrefs.GetString("app.clickurl2");
			clickurl3 = PlayerPrefs.GetString("app.clickurl3");

			url1 = PlayerPrefs.GetString("app.imageurl1");
			url2 = PlayerPrefs.GetString("app.imageurl2");
			url3 = PlayerPrefs.GetString("app.imageurl3");
		}
	}

	// Use this for initialization
	IEnumerator Start ()
	{
		// A missing sound key marks a first run, so sound, progress and control defaults are
		// seeded together.
		if(!PlayerPrefs.HasKey("sound"))
		{
			PlayerPrefs.SetInt("sound",1);
			PlayerPrefs.SetInt("openlevel", 1);
			PlayerPrefs.SetInt("currentlevel", 1);
			PlayerPrefs.SetFloat("sensitivity", 0.5f);
			PlayerPrefs.SetInt("swap", 0);
			PlayerPrefs.SetInt("tilt", 1);
		}

		// Runs before the downloads below so they use any stored image addresses.
		setAdValues();

		int level = PlayerPrefs.GetInt("currentlevel");

		if(LevelText)
		{
			LevelText.text = "" + level;
		}
			
		
	    // A stored sound of 1 means audio plays, and any other value pauses the listener globally.
	    AudioListener.pause = PlayerPrefs.GetInt("sound") == 1 ? false : true;
		
	
		
		SetSound();
		
		if(ShowAds)
			SimpleAPI.ShowAd();
		
		// Each download is awaited in turn, and the texture is replaced only when one came back.
		// The button or panel is shown either way.
		WWW www1 = new WWW(url1);
		yield return www1;
		if(www1.texture)
			Ad1.texture = www1.texture;
		
		// The first ad activates its button, while the other two activate the parent object of the
		// image.
		AdButton1.gameObject.SetActive(true);
		
		WWW www2 = new WWW(url2);
		yield return www2;
		if(www2.texture)
		Ad2.texture = www2.texture;
		Ad2.gameObject.transform.parent.gameObject.SetActive(true);
		
		WWW www3 = new WWW(url3);
		yield return www3;
		if(www3.texture)
		Ad3.texture = www3.texture;
		Ad3.gameObject.transform.parent.gameObject.SetActive(true);
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}


	
	}

	public void OnPlay()
	{
		loadText.gameObject.SetActive(true);

		Application.LoadLevel("Classic");
	}


	public void SetSound()
	{
		// Exactly one of the two icons is active, matching the current pause state.
		soundon.gameObject.SetActive (!AudioListener.pause);
		soundoff.gameObject.SetActive (AudioListener.pause);

	}

	public void SwitchSound()
	{
		// Toggles global audio and saves it as sound 1 (on) or 0 (off), the value Start reads
		// back.
		AudioListener.pause = !AudioListener.pause;
		PlayerPrefs.SetInt("sound", AudioListener.pause ? 0 : 1);
		SetSound();
	}
	
	public void SelectCurrentLevel(int level)
	{
		// Writes currentlevel directly, and ScreenManager.LevelCompleted later advances it by one.
		PlayerPrefs.SetInt("currentlevel", level);

		if(LevelText)
		{
			LevelText.text = "" + level;
		}

	}

	public void OnMoreGames()
	{
		SimpleAPI.ShowGetMoreGames();
	}
}
