/*
 * Fades between two baby sounds by distance to target: moving away raises the cry toward its
 * starting volume and lowers the talk, and pressing Drop stops both and freezes the fade.
 */
using UnityEngine;

public class BabySound : MonoBehaviour
{
	public Transform target;
	public AudioSource babyCry;
	public AudioSource babyTalk;

	float volume;

	float originalBabyCryVolume;
	float originalBabyTalkVolume;

	bool changeVolume = true;

	public void Start()
	{
		originalBabyCryVolume = babyCry.volume;
		originalBabyTalkVolume = babyTalk.volume;
	}

    void Update()
	{
		if (changeVolume)
		{
			// Distance 3 gives 3/3-0.5 = 0.5, and a distance of 4.5 or more is capped at 1.
			volume = Mathf.Min (Vector2.Distance (target.position, transform.position)/3f-0.5f, 1);
			babyCry.volume = volume * originalBabyCryVolume;
			babyTalk.volume = 1f-volume;
		}

		if (Input.GetButton ("Drop"))
		{
			babyCry.Stop();
			babyCry.volume = 1f;

			babyTalk.Stop();
			babyTalk.volume = 1f;

			changeVolume = false;
		}
    }
}
