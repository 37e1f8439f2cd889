/*
 * Starts the shared Timer counting down every time this object is enabled.
 */
using UnityEngine;

public class DigStartTimer : MonoBehaviour
{
	public Timer timer;

	public void OnEnable()
	{
		timer.timerRunning = true;
	}
}
