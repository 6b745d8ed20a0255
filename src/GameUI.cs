using UnityEngine;

/// <summary>
/// The game screen's state; Mode 0 is play.
/// </summary>
public class GameUI : MonoBehaviour {

	public int Mode;
}
