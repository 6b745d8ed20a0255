// Stand-in for the Unity engine's services (not Unity), only what the scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// key=value lines in PlayerPrefs.txt, written on each set, read by Load at start.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static void Load()
		{
			values.Clear();
			if (File.Exists("PlayerPrefs.txt"))
				foreach (string line in File.ReadAllLines("PlayerPrefs.txt"))
					if (line.Contains('='))
						values[line.Remove(line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		static void Set(string key, IConvertible value)
		{
			values[key] = value.ToString(CultureInfo.InvariantCulture);
			File.WriteAllLines("PlayerPrefs.txt", values.Select(v => v.Key + "=" + v.Value));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { return HasKey(key) ? values[key] : ""; }
		public static int GetInt(string key) { return int.TryParse(GetString(key), out int value) ? value : 0; }
		public static float GetFloat(string key) { return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
	}

	public static class Application
	{
		// The host stops on it.
		public static bool quit;
		public static int loadedLevel { get { return SceneManager.loaded; } }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		/// <summary>
		/// Unity's Quit shuts the player down; here it only sets the flag that the host's loop
		/// checks.
		/// </summary>
		public static void Quit() { quit = true; }

		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
		public static AsyncOperation LoadLevelAsync(int index) { return SceneManager.LoadSceneAsync(index); }
	}

	public class AsyncOperation
	{
		public float progress;
		internal int level;
		public bool isDone { get { return progress >= 1; } }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Fixed at 0.125 here, whereas Unity measures each real frame's duration.
		/// </summary>
		public static float unscaledDeltaTime = 0.125f;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static KeyCode released;
		public static bool GetKeyUp(KeyCode key) { return key == released; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class WaitForEndOfFrame { }
	public class Texture : Object { }

	// Downloads http:// and file:// for real; texture is null when the download failed.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> download;

		public WWW(string url)
		{
			download = Task.Run(async () => url.StartsWith("file:") ? File.ReadAllBytes(new Uri(url).LocalPath) : await client.GetByteArrayAsync(url));
		}

		public bool isDone { get { return download.IsCompleted; } }
		public Texture texture { get { return download.IsCompletedSuccessfully ? new Texture() : null; } }
	}

	// The panels' controller: states Open and Closed follow the bool Open after a frame of transition.
	public class Animator : MonoBehaviour
	{
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		public string state = "Closed";
		public int transition;
		/// <summary>
		/// Uses string.GetHashCode, which .NET can vary between runs, unlike Unity's stable hash.
		/// </summary>
		public static int StringToHash(string name) { return name.GetHashCode(); }

		public void SetBool(int id, bool value)
		{
			if (GetBool(id) != value)
				transition = 2;
			bools[id] = value;
		}

		public bool GetBool(int id) { return bools.ContainsKey(id) && bools[id]; }
		/// <summary>
		/// The layer argument is ignored, and a transition lasts exactly two frames after any
		/// change to a bool.
		/// </summary>
		public bool IsInTransition(int layer) { return transition > 0; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }

		void Update()
		{
			if (transition > 0 && --transition == 0)
				state = GetBool(StringToHash("Open")) ? "Open" : "Closed";
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return name == state; }
	}
}
