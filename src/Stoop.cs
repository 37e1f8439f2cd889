/*
 * When clicked, plays its sound, starts level completion and turns off cursor control.
 */
using UnityEngine;

public class Stoop : MonoBehaviour
{
	public GameController gameController;

	public void Clicked()
	{
		audio.Play();
		StartCoroutine(gameController.LevelCompleted());
		FindObjectOfType<MouseController>().enabled = false;
	}
}
