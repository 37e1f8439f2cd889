/*
 * Each click shows the next sprite in order with a sound. After the last sprite is shown, a click
 * plays the object's animation, and once that animation stops, Update loads the next level.
 */
using UnityEngine;

public class TriggerPaperAnimation : MonoBehaviour
{
	public GameController gameController;

	public GameObject[] sprites;

	public int spriteIndex = 0;

	bool isAnimating = false;

	public void Clicked()
	{
		if (spriteIndex < sprites.Length-1)
		{
			IncrementSprite();
			audio.Play();
	    }
		else if (!isAnimating)
		{
			animation.Play ();
			isAnimating = true;
		}
	}

	public void Update()
	{
		if(isAnimating && !animation.isPlaying)
		{
			Debug.Log ("done animating");
			gameController.LoadNextLevel();
		}
	}
	public void IncrementSprite()
	{
		if(spriteIndex+1 < sprites.Length)
		{
			sprites[spriteIndex].SetActive(false);
			sprites[++spriteIndex].SetActive(true);
		}
	}
}
