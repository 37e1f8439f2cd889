/*
 * On any 2D collision, shows Newton awake, starts the music if it isn't already playing, and
 * begins the delayed level completion.
 */
using UnityEngine;

public class NewtonTrigger : MonoBehaviour
{
	public GameController gameController;
	public GameObject newtonSleeping;
	public GameObject newtonAwake;
	public AudioSource music;
	public void OnCollisionEnter2D(Collision2D collision)
	{
		newtonSleeping.SetActive(false);
		newtonAwake.SetActive(true);
		Debug.Log ("hit " +  gameObject.name);
		
		if (!music.isPlaying)
		{
		
			music.Play();
		}
		
		StartCoroutine(gameController.LevelCompleted());
	}
}
