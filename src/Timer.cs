/*
 * While running, counts timer down by frame time, shows the whole seconds left, and calls GameOver
 * once when the count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	public float timer;
	public Text timerText;
	public GameController gameController;
	public bool timerRunning = true;
	void Update ()
	{
		if (timerRunning)
		{	
			if (timer > 0)
			{
				timer -= Time.deltaTime;
			}
			
			// Rounds down, so 2.7 shows as 2, and any overshoot below zero shows as 0.
			timerText.text = "Time Left: " + Mathf.Max(Mathf.FloorToInt(timer),0);

			if (timer <= 0)
			{
				// Stops the countdown, so the game is over once.
				timerRunning = false;
				gameController.GameOver();
			}
		}
	}
}
