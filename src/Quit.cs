/*
 * Exits the running application; Application.Quit does nothing inside the editor.
 */
using UnityEngine;

public class Quit : MonoBehaviour 
{
	public void QuitGame()
	{
		Application.Quit();
	}
}
