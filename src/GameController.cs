/*
 * Handles scene flow: it loads the next or restart scene by name, waits before loading after a
 * win, and swaps the main camera for the game-over camera with the cursor shown.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
	public float waitTimeOnComplete;

	public GameObject gameOverCameraObject;

	public string restartLevelIndex;
	public string nextLevelName;

	public void LoadNextLevel()
	{
		Screen.showCursor = true;
		Application.LoadLevel(nextLevelName);
	}

	public void RestartLevel()
	{
		Application.LoadLevel(restartLevelIndex);
	}

	public IEnumerator LevelCompleted()
	{
		yield return new WaitForSeconds(waitTimeOnComplete);
		// Sets the carried-over Music object back to full volume before the scene changes.
		GameObject.Find("Music").audio.volume = 1f;
		LoadNextLevel();
	}

	public void GameOver()
	{
		Camera.main.gameObject.SetActive(false);
		Screen.showCursor = true;
		gameOverCameraObject.SetActive(true);
	}
}
