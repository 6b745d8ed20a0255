/*
 * Drives the example host much as a player would: each test writes PlayerPrefs.txt, sends console
 * output to its own log, calls Host.Launch and types commands through Host.Run. It then checks
 * object activity, component fields, stored settings and the printed lines. The engine, prefs,
 * time and Console are static and shared, so test parallelization is turned off.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the example host on the settings given and types commands into it.
public class Jobs
{
	/// <summary>
	/// Receives everything the host and the stubs print once Launch redirects Console, so the log
	/// assertions see only this test's output.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	void Launch(string prefs, params string[] commands)
	{
		// Written before Host.Launch, because PlayerPrefs.Load reads this file; the settings are
		// newline-separated key=value lines.
		File.WriteAllText("PlayerPrefs.txt", prefs);
		Console.SetOut(log);
		Host.Launch();
		Run(commands);
	}

	static void Run(params string[] commands) { Array.ForEach(commands, Host.Run); }
	/// <summary>
	/// Host.Find also matches inactive objects, so hidden panels can be inspected; an unknown name
	/// throws.
	/// </summary>
	static T Get<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }
	static bool Active(string name) { return Host.Find(name).activeInHierarchy; }
	/// <summary>
	/// EventSystem.current finds only an active EventSystem.
	/// </summary>
	static string Selected() { return EventSystem.current.currentSelectedGameObject.name; }

	[Fact]
	public void MenuStartShowsEveryBannerPanelAndOpensTheStoredAddresses()
	{
		// The WWW stub only reads the bytes, so a one-byte file counts as a successful download
		// and gives Ad1 a texture; no imageurl2 is stored, and Ad2 stays empty.
		File.WriteAllBytes("ad1.png", new byte[1]);
		// "wait 1" gives the download coroutine eight frames to finish before the ad commands run.
		Launch("app.clickurl1=1\napp.clickurl2=2\napp.imageurl1=" + new Uri(Path.GetFullPath("ad1.png")), "wait 1", "MainPanel OpenAd 2", "MainPanel OpenAd 4", "MainPanel OnMoreGames");
		Assert.True(Active("SoundOn") && !Active("SoundOff") && Get<Text>("LevelText").text == "1" && Active("AdButton2") && Active("AdButton3"));
		Assert.True(Get<RawImage>("Ad1").texture && !Get<RawImage>("Ad2").texture);
		// OpenAd 2 opens the stored clickurl2 value "2"; OpenAd 4 prints nothing.
		Assert.Equal("SimpleAPI.ShowAd\nOpenURL 2\nSimpleAPI.ShowGetMoreGames\n", log.ToString());
	}

	[Fact]
	public void FirstLaunchDefaultsAreWrittenOnceAndTheSoundSwitchIsStored()
	{
		Launch("", "MainPanel SwitchSound");
		Assert.True(PlayerPrefs.GetFloat("sensitivity") == 0.5f && AudioListener.pause && Active("SoundOff") && !Active("SoundOn"));
		// Relaunching rereads the file written by PlayerPrefs.Set, so the stored sound setting
		// survives.
		Host.Launch();
		Assert.True(PlayerPrefs.GetInt("sound") == 0 && Active("SoundOff"));
	}

	[Fact]
	public void SelectingALevelStoresItAndShowsIt()
	{
		Launch("", "MainPanel SelectCurrentLevel 3");
		Assert.True(PlayerPrefs.GetInt("currentlevel") == 3 && Get<Text>("LevelText").text == "3");
	}

	[Fact]
	public void PlayShowsTheLoadingTextAndLoadsClassic()
	{
		Launch("");
		// Called directly instead of through Run, so no frame follows; the loading text can be
		// seen before the next Frame performs the load of scene 2.
		Get<MainMenu>("MainPanel").OnPlay();
		Assert.True(Active("Loading"));
		Engine.Frame();
		Assert.True(Application.loadedLevel == 2 && GameObject.Find("PauseMenu"));
	}

	[Fact]
	public void EscapeQuits()
	{
		// The key name is parsed without regard to case into KeyCode.Escape and held for one
		// frame.
		Launch("", "key Escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void LevelsBeyondTheStoredProgressStayLocked()
	{
		// With openlevel=3, levels 1 to 3 are open and level 4 onward stay locked.
		Launch("sound=1\ncurrentlevel=1\nopenlevel=3", "ScreenManager OpenPanel LevelPanel");
		Assert.True(!Active("Lock3") && Active("Lock4") && Get<Button>("Level3").interactable && !Get<Button>("Level4").interactable);
	}

	[Fact]
	public void TheLoadingBarFollowsProgressUntilTheLevelLoads()
	{
		Launch("", "ScreenManager OpenPanel LevelPanel", "LevelPanel ClickAsync 3");
		// The frame after ClickAsync raised progress to 0.25; during "wait 1", progress reaches 1
		// on the fourth Step and scene 3 loads.
		Assert.True(Active("LoadingBar") && Get<Slider>("LoadingBar").value == 0.25f);
		Run("wait 1");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void OptionsShowTheStoredSettingsOrTheDefaultsAndSavingReturnsToTheBackPanel()
	{
		// The back panel is set first, because saving the options returns to it.
		Launch("sound=1\nsensitivity=0.3", "ScreenManager SetBackPanel MainPanel", "ScreenManager OpenPanel OptionsPanel");
		Assert.True(Get<Slider>("Sensitivity").value == 0.3f && !Get<Toggle>("Tilt").isOn);
		// Act sets the slider's public value field, SetValues stores it, and the wait lets the
		// two-frame panel transitions finish.
		Run("Sensitivity value 0.8", "OptionsPanel SetValues", "wait 1");
		Assert.True(PlayerPrefs.GetFloat("sensitivity") == 0.8f && Active("MainPanel") && !Active("OptionsPanel"));
		// The second Launch replaces the file; without a stored sensitivity, the default 0.5 shows
		// and both toggles are on.
		Launch("sound=1", "ScreenManager OpenPanel OptionsPanel");
		Assert.True(Get<Slider>("Sensitivity").value == 0.5f && Get<Toggle>("Swap").isOn && Get<Toggle>("Tilt").isOn);
	}

	[Fact]
	public void PanelsOpenOneAtATimeAndClosingRestoresTheSelection()
	{
		// Only the later panel stays active; the wait covers the stub Animator's transitions.
		Launch("", "ScreenManager OpenPanel OptionsPanel", "ScreenManager OpenPanel LevelPanel", "wait 1");
		Assert.True(Active("LevelPanel") && !Active("OptionsPanel") && Selected() == "Level1");
		Run("ScreenManager CloseCurrent");
		Assert.Equal("Sensitivity", Selected());
	}

	[Fact]
	public void APanelReopenedWhileItClosesStaysActive()
	{
		Launch("", "ScreenManager OpenPanel OptionsPanel", "ScreenManager OpenPanel MainPanel", "wait 1");
		Assert.True(Active("MainPanel") && !Active("OptionsPanel"));
	}

	[Fact]
	public void ResumeRestoresTimeTheControllerAndPlayMode()
	{
		// "GameUI Mode 2" sets the public int field through Act, and "PauseMenu" resolves to the
		// first panel of that name.
		Launch("", "MainPanel OnPlay", "ScreenManager GamePaused", "GameUI Mode 2", "PauseMenu SwitchSound");
		PauseMenu pause = Get<PauseMenu>("PauseMenu");
		Assert.True(Get<Animator>("PauseMenu").state == "Open" && pause.soundoff.gameObject.activeSelf);
		// Time is stopped directly, so the check sees OnResume restore a scale of 1.
		Time.timeScale = 0;
		Run("PauseMenu OnResume");
		Assert.True(Time.timeScale == 1 && pause.ctrl.shown && pause.ctrl.inputEnabled && Get<GameUI>("GameUI").Mode == 0);
	}

	[Fact]
	public void GameOverShowsOneAdAfterTheDelayEvenWithTimeStopped()
	{
		Launch("", "MainPanel OnPlay", "PauseMenu StartAdTimer", "wait 3", "ScreenManager GameOver");
		Time.timeScale = 0;
		Run("wait 1");
		// A split count of 2 means exactly one "ShowAd" line; the waits use unscaled frames, so a
		// timeScale of 0 does not stop them.
		Assert.True(Active("FailedMenu") && log.ToString().Split("ShowAd").Length == 2);
		Run("wait 2", "wait 2");
		Assert.Equal(3, log.ToString().Split("ShowAd").Length);
	}

	[Fact]
	public void CompletingALevelOpensTheNextAndTheMenuShowsIt()
	{
		// After completions from level 1 and then again from level 1, the menu shows level 2,
		// level 3 is unlocked and level 4 is still locked.
		Launch("", "MainPanel OnPlay", "ScreenManager LevelCompleted", "ScreenManager LevelCompleted", "PauseMenu OnMenu", "MainPanel SelectCurrentLevel 1", "MainPanel OnPlay", "ScreenManager LevelCompleted", "PauseMenu OnMenu", "ScreenManager OpenPanel LevelPanel");
		Assert.True(Get<Text>("LevelText").text == "2" && !Active("Lock3") && Active("Lock4"));
	}

	[Fact]
	public void RestartReloadsTheLevel()
	{
		Launch("", "MainPanel OnPlay");
		// The reference is kept because a reload clears every root and lays the scene out again,
		// so a new PauseMenu object must appear.
		GameObject pause = Host.Find("PauseMenu");
		Run("PauseMenu OnRestart");
		Assert.True(Application.loadedLevel == 2 && Host.Find("PauseMenu") != pause);
	}
}
