// The example host in Unity's place: scene layouts, frames, and typed commands as a player's input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Launches the first scene, then runs one typed command per input line until Application.quit
	/// is set or standard input ends, when ReadLine returns null.
	/// </summary>
	public static void Main()
	{
		Launch();
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Launch()
	{
		// Stored values are read ahead of the first frame, which lays out the scene and starts its
		// scripts.
		PlayerPrefs.Load();
		// Index 0 is left unnamed so that "Menu" is scene 1 and "Classic" is scene 2, as
		// LoadScene(string) finds names by their array position.
		SceneManager.scenes = new[] { "", "Menu", "Classic" };
		// Scene 1 builds the menu, and every other index builds the game layout, including index
		// 3, which a level button can request.
		SceneManager.layout = level => { if (level == 1) Menu(); else Game(); };
		// LoadScene only records the index; this Frame performs the load, builds the layout and
		// runs Start on the new scripts.
		SceneManager.LoadScene(1);
		Engine.Frame();
	}

	/// <summary>
	/// Makes a named object, optionally under a parent and initially inactive, and returns a new T
	/// attached to it.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return new GameObject(name, parent, active).AddComponent<T>();
	}

	static void Menu()
	{
		ScreenManager screens = Add<ScreenManager>("ScreenManager");
		Add<EventSystem>("EventSystem");

		// The main panel's Animator is the screen manager's initially open panel; the menu script
		// and its children hang off that same object.
		screens.initiallyOpen = Add<Animator>("MainPanel");
		GameObject main = screens.initiallyOpen.gameObject;
		MainMenu menu = main.AddComponent<MainMenu>();
		menu.LevelText = Add<Text>("LevelText", main);
		menu.soundon = Add<Image>("SoundOn", main);
		menu.soundoff = Add<Image>("SoundOff", main);
		menu.loadText = Add<Text>("Loading", main, false);
		menu.loadText.text = "Loading...";
		menu.AdButton1 = Add<Button>("AdButton1", main, false);
		menu.Ad1 = Add<RawImage>("Ad1", menu.AdButton1.gameObject);
		menu.AdButton2 = Add<Button>("AdButton2", main, false);
		menu.Ad2 = Add<RawImage>("Ad2", menu.AdButton2.gameObject);
		menu.AdButton3 = Add<Button>("AdButton3", main, false);
		menu.Ad3 = Add<RawImage>("Ad3", menu.AdButton3.gameObject);

		GameObject levels = Add<Animator>("LevelPanel", null, false).gameObject;
		levels.AddComponent<LevelSelector>();
		// Builds buttons Level1 to Level10, each with a child image Lock1 to Lock10.
		for (int i = 1; i <= 10; i++)
			Add<Image>("Lock" + i, Add<Button>("Level" + i, levels).gameObject);
		levels.AddComponent<LoadLevelAsync>().loadingBar = Add<Slider>("LoadingBar", levels, false);

		GameObject options = Add<Animator>("OptionsPanel", null, false).gameObject;
		Options settings = options.AddComponent<Options>();
		settings.sensitivity = Add<Slider>("Sensitivity", options);
		settings.toggle = Add<Toggle>("Swap", options);
		settings.tiltToggle = Add<Toggle>("Tilt", options);
	}

	static void Game()
	{
		Add<ScreenManager>("ScreenManager");
		Add<EventSystem>("EventSystem");
		Add<GameUI>("GameUI");
		TouchController ctrl = Add<TouchController>("TouchController");
		// The three panels reuse the child names SoundOn and SoundOff, so a name lookup returns
		// the copy under PauseMenu, which comes first.
		foreach (string name in new[] { "PauseMenu", "FailedMenu", "CompletedMenu" })
		{
			GameObject panel = Add<Animator>(name).gameObject;
			PauseMenu screen = panel.AddComponent<PauseMenu>();
			screen.ctrl = ctrl;
			screen.soundon = Add<Image>("SoundOn", panel);
			screen.soundoff = Add<Image>("SoundOff", panel);
		}
	}

	// Any object of the scene by name, active or not.
	public static GameObject Find(string name)
	{
		// Searches depth-first from the roots in order and returns the first match, or null when
		// no object has that name.
		return Engine.All().FirstOrDefault(g => g.name == name);
	}

	public static void Run(string command)
	{
		// Splits into at most three words, with the third keeping its spaces, then pads with nulls
		// so missing words read as null; for example, "key Escape" gives ["key", "Escape", null,
		// …].
		string[] words = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries).Concat(new string[3]).ToArray();
		try
		{
			if (words[0] == "show")
			{
				Console.WriteLine("scene " + Application.loadedLevel);
				Engine.roots.ForEach(t => Show(t, ""));
			}
			else if (words[0] == "key")
				Input.released = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
			else if (words[0] == "wait")
				for (float t = Time.unscaledDeltaTime; t < float.Parse(words[1], CultureInfo.InvariantCulture); t += Time.unscaledDeltaTime)
				{
					Thread.Sleep((int)(Time.unscaledDeltaTime * 1000));
					Engine.Frame();
				}
			else if (words[0] != null)
				Act(words[0], words[1], words[2]);
			// Every command ends with one more frame, even an unknown target or an empty line.
			Engine.Frame();
		}
		catch (Exception e)
		{
			// Invoked methods wrap their exceptions, so the inner message is printed when there is
			// one.
			Console.WriteLine((e.InnerException ?? e).Message);
		}
	}

	// Calls the public method of a script on the object, or sets its public field.
	static void Act(string name, string member, string value)
	{
		// Takes the first component that has a public member with that name; when several
		// parameters exist, each one receives the same converted value.
		GameObject target = Find(name);
		Component c = target ? target.components.FirstOrDefault(k => k.GetType().GetMember(member).Length > 0) : null;
		if (!c)
			Console.WriteLine("no " + member + " on " + name);
		else if (c.GetType().GetMethod(member) is MethodInfo method)
			method.Invoke(c, method.GetParameters().Select(p => Value(p.ParameterType, value)).ToArray());
		else
			c.GetType().GetField(member).SetValue(c, Value(c.GetType().GetField(member).FieldType, value));
	}

	static object Value(Type type, string value)
	{
		// Component-typed parameters are found by object name; anything else is converted with the
		// invariant culture, so "0.8" becomes 0.8f.
		return typeof(Component).IsAssignableFrom(type) ? Find(value).GetComponent(type) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	// Each object under its parent, active or not, its components' plain public fields, selected or not.
	static void Show(Transform t, string indent)
	{
		// Prints primitive, string and Texture fields, with null shown as "none", and marks the
		// object the active EventSystem has selected.
		GameObject g = t.gameObject;
		Console.WriteLine(indent + g.name + (g.activeInHierarchy ? " active" : " inactive") + string.Concat(g.components.Select(c => ", " + c.GetType().Name
			+ string.Concat(c.GetType().GetFields().Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(Texture) || f.FieldType == typeof(string) && f.Name != "name")
			.Select(f => " " + f.Name + "=" + (f.GetValue(c) ?? "none"))))) + (EventSystem.current.currentSelectedGameObject == g ? ", selected" : ""));
		t.children.ForEach(child => Show(child, indent + "  "));
	}
}
