// Stand-in for the Unity engine (not Unity): objects, frame loop and scene loader, only what the
// scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// This checks only for null; Unity's conversion also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }

		public static Object FindObjectOfType(Type type)
		{
			return Engine.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf;

		// For the host's scene layouts.
		public GameObject(string name, GameObject parent = null, bool active = true)
		{
			this.name = name;
			activeSelf = active;
			transform = new Transform { gameObject = this, parent = parent ? parent.transform : null };
			(parent ? parent.transform.children : Engine.roots).Add(transform);
		}

		public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public static GameObject Find(string name) { return Engine.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Refresh();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this, name = name };
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Engine.Tree(transform).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponentInParent<T>() where T : Component
		{
			return gameObject.GetComponent<T>() ?? (transform.parent ? transform.parent.GetComponentInParent<T>() : null);
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public readonly List<Transform> children = new List<Transform>();

		public void SetAsLastSibling()
		{
			List<Transform> siblings = parent ? parent.children : Engine.roots;
			siblings.Remove(this);
			siblings.Add(this);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool live, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.routines.Add(routine);
			Engine.Resume(routine);
		}
	}

	// The frame loop: a pending load, Start, Update, then coroutines. Messages are found by name.
	public static class Engine
	{
		public static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<IEnumerator> routines = new List<IEnumerator>();
		public static IEnumerable<GameObject> Tree(Transform t) { return new[] { t.gameObject }.Concat(t.children.SelectMany(Tree)); }
		public static List<GameObject> All() { return roots.SelectMany(Tree).ToList(); }
		static IEnumerable<MonoBehaviour> Behaviours() { return All().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

		static object Send(MonoBehaviour b, string message)
		{
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(b, null);
		}

		internal static void Refresh()
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				bool wasLive = b.live;
				b.live = b.gameObject.activeInHierarchy;
				if (b.live && !wasLive)
					Send(b, "OnEnable");
			}
		}

		public static void Frame()
		{
			SceneManager.Step();
			foreach (MonoBehaviour b in Behaviours().Where(b => b.live && !b.started))
			{
				b.started = true;
				if (Send(b, "Start") is IEnumerator routine)
					b.StartCoroutine(routine);
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.live))
				Send(b, "Update");
			routines.ToList().ForEach(Resume);
			Input.released = KeyCode.None;
		}

		// A WWW or an AsyncOperation waits until done, anything else a frame.
		internal static void Resume(IEnumerator routine)
		{
			bool waiting = routine.Current is WWW www && !www.isDone || routine.Current is AsyncOperation op && !op.isDone;
			if (!waiting && !routine.MoveNext())
				routines.Remove(routine);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// The host names and lays out the scenes; a load replaces the scene between frames.
	public static class SceneManager
	{
		public static string[] scenes;
		public static Action<int> layout;
		public static int loaded;
		static int next = -1;
		static AsyncOperation loading;
		public static void LoadScene(string name) { LoadScene(Array.IndexOf(scenes, name)); }
		/// <summary>
		/// An unknown scene name gives index -1 here, so nothing loads and no error is logged,
		/// whereas Unity logs one.
		/// </summary>
		public static void LoadScene(int index) { next = index; }

		// Progress rises a quarter each frame; the scene loads when it is done.
		public static AsyncOperation LoadSceneAsync(int index) { return loading = new AsyncOperation { level = index }; }

		internal static void Step()
		{
			if (loading != null && (loading.progress += 0.25f) >= 1)
				next = loading.level;
			if (next < 0)
				return;
			loading = null;
			loaded = next;
			next = -1;
			// Objects are dropped without OnDisable or OnDestroy, which Unity calls when a scene
			// unloads.
			Engine.roots.Clear();
			Engine.routines.Clear();
			layout(loaded);
			Engine.Refresh();
		}
	}
}
