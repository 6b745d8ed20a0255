// Stand-in for Unity's UI and event system (not Unity), only what the scripts call.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour { }

	public class RawImage : MonoBehaviour
	{
		public Texture texture;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		/// <summary>
		/// Unity's version also requires the component to be enabled; this one checks only the
		/// object's hierarchy.
		/// </summary>
		public bool IsActive() { return gameObject.activeInHierarchy; }
		public bool IsInteractable() { return interactable; }
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		public float value;
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public GameObject currentSelectedGameObject { get; private set; }

		public static EventSystem current { get { return (EventSystem)FindObjectOfType(typeof(EventSystem)); } }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}
}
