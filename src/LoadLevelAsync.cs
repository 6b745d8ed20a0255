/*
 * Starts an asynchronous scene load by build index and mirrors its progress on a slider until
 * loading finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadLevelAsync : MonoBehaviour
{
	public Slider loadingBar;
	AsyncOperation async; 

	public void ClickAsync(int level)
	{
		loadingBar.gameObject.SetActive(true);
		StartCoroutine(LoadLevelWithBar(level));
	}

	IEnumerator LoadLevelWithBar(int level)
	{
		async = Application.LoadLevelAsync(level);

		while(!async.isDone)
		{
			loadingBar.value = async.progress;
			// Waits one frame between progress updates.
			yield return null;
		}
	}
}
