/*
 * On any 2D collision, plays this object's sound and begins the delayed level completion.
 */
using UnityEngine;

public class TriggerEvent : MonoBehaviour
{
	public GameController gameController;

	public void OnCollisionEnter2D(Collision2D collision)
	{
		Debug.Log ("hit " +  gameObject.name);
		GetComponent<AudioSource>().Play();
		StartCoroutine(gameController.LevelCompleted());
	}
}
