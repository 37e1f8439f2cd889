/*
 * Loads the scene named sceneName when LoadNextLevel is called.
 */
using UnityEngine;

public class Vignette : MonoBehaviour
{
	public string sceneName;

	public void LoadNextLevel()
	{
		Application.LoadLevel(sceneName);
	}
}
