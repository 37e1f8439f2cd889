/*
 * When clicked, parents the basket to the UFO, turns off the basket's cursor control, stops the
 * crying, shows the UFO and ends the game four seconds later.
 */
using UnityEngine;
using System.Collections;

public class Moon : MonoBehaviour 
{
	public GameObject ufo;
	public AudioSource babyCry;
	public GameObject basket;
	public GameController gameController;

	public void Clicked()
	{
		basket.transform.parent = ufo.transform;
		basket.GetComponent<MouseController>().enabled = false;
		babyCry.Stop();
		ufo.SetActive(true);
		StartCoroutine(InitiateGameOver());
	}

	public IEnumerator InitiateGameOver()
	{
		yield return new WaitForSeconds(4f);
		gameController.GameOver();
	}
}
