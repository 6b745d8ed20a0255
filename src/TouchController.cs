using UnityEngine;

/// <summary>
/// The on-screen controls: shown or hidden, and taking input once enabled.
/// </summary>
public class TouchController : MonoBehaviour {

	public bool shown;
	public bool inputEnabled;

	// 1 shows the controls, 0 hides them.
	public void ShowController(int show)
	{
		shown = show == 1;
	}

	public void EnableController()
	{
		inputEnabled = true;
	}
}
