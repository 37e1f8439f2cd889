/*
 * Moves this object to the first touch. When that touch is released, it stops the Timer and sends
 * Clicked up the hierarchy of any trigger it is over. If it is over nothing and killOnClick is
 * set, the object instead falls under physics, stops following touches and ends the game after its
 * sound.
 */
using UnityEngine;
using System.Collections;

public class MouseController : MonoBehaviour 
{
	public Timer timer;

	public bool killOnClick;
	public bool moveCursor = true;

	public GameController gameController;
	Transform cachedTransform;
	/// <summary>
	/// Set by entering or staying in a trigger; leaving any trigger clears it, even when another
	/// trigger still overlaps.
	/// </summary>
	Collider2D currentlyOver;

	void Start()
	{
		Screen.showCursor = false;
		cachedTransform = transform;
	}

	void Update()
	{

		if (moveCursor && Input.touchCount > 0)
		{
			// A z of 1 places the point one unit in front of the camera.
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y, 1));
		
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if(currentlyOver != null)
				{
					timer.timerRunning = false;
					currentlyOver.gameObject.SendMessageUpwards("Clicked", SendMessageOptions.DontRequireReceiver);
				} 
				else if (killOnClick)
				{
					rigidbody2D.isKinematic = false;
					collider2D.isTrigger = false;
					timer.timerRunning = false;
					moveCursor = false;
					StartCoroutine(InitiateGameOver());
				}
			}
		}


	}

	public IEnumerator InitiateGameOver()
	{
		audio.Play();
		yield return new WaitForSeconds(3f);
		gameController.GameOver();
	}

	public void OnTriggerEnter2D(Collider2D collider)
	{
		Debug.Log ("Trigger enter");
		currentlyOver = collider;
	}

	public void OnTriggerStay2D(Collider2D collider)
	{
		Debug.Log ("Trigger enter");
		currentlyOver = collider;
	}

	public void OnTriggerExit2D(Collider2D collider)
	{
		Debug.Log ("Trigger exit");
		currentlyOver = null;
	}

}
