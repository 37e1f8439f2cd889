/*
 * Runs the digging step. Each Drop press made while the walk animation is not playing swaps the
 * shovel sprite, pushes the two ground halves apart by openSpeed and adds it to groundDelta. Once
 * groundDelta reaches four times openSpeed, GrowTree stops the Timer and slides the halves back to
 * their starting positions. It then plays the trees animation and loads the next level five
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class GroundTouch : MonoBehaviour
{
	public Transform groundRightTransform;
	public Transform groundLeftTransform;
    public float closeSpeed = 1f;
    public float openSpeed = 1f;
    public GameObject trees;

	public GameController gameController;

	public AudioSource digAudio;
	public AudioSource growAudio;

	public Timer timer;
	public Animation manWalking;
	public GameObject shovelUp;
	public GameObject shovelDown;

	/// <summary>
	/// Total opening so far; with openSpeed 1, the fourth press brings it to 4 and starts growth.
	/// </summary>
	float groundDelta;

	Vector3 originalPositionLeft;
	Vector3 originalPositionRight;

	/// <summary>
	/// Set once and never cleared, so growth starts only once and all later Drop input is ignored.
	/// </summary>
	bool inCoroutine = false;

    public void Start()
    {
       // These are the closed positions that GrowTree slides back to, so they must be read before
       // any digging.
       originalPositionRight = groundRightTransform.position;
       originalPositionLeft = groundLeftTransform.position;
    }

    void Update()
    {
		// This is checked before the Drop branches, so once the threshold is reached growth starts
		// on the next frame.
		if (groundDelta >= openSpeed*4f && !inCoroutine)
		{
			inCoroutine = true;
			growAudio.Play();
			StartCoroutine(GrowTree());
		}
		else if(Input.GetButtonDown("Drop") && !inCoroutine && !manWalking.isPlaying)
		{
			shovelDown.SetActive(true);
			shovelUp.SetActive(false);
			groundLeftTransform.position -= new Vector3(openSpeed,0,0);
			groundRightTransform.position += new Vector3(openSpeed,0,0);
			groundDelta += openSpeed;
			digAudio.Play();
		}
		else if(!manWalking.isPlaying && Input.GetButtonUp("Drop"))
		{
			shovelDown.SetActive(false);
			shovelUp.SetActive(true);
		}

    }
    
    public IEnumerator GrowTree()
    {
        var keepAnimatingGround = true;
		timer.timerRunning = false;

        while (keepAnimatingGround)
        {
            groundLeftTransform.position += new Vector3(closeSpeed*Time.deltaTime, 0, 0);
            groundRightTransform.position -= new Vector3(closeSpeed*Time.deltaTime, 0, 0);

            // The loop ends only when both halves are at or past their start x; each half moves
            // closeSpeed units per second.
            if (groundLeftTransform.position.x >= originalPositionLeft.x )
            {
                if (groundRightTransform.position.x <= originalPositionRight.x)
                {
                    keepAnimatingGround = false;
                }
            }
            yield return new WaitForEndOfFrame();
        }
		trees.animation.Play();
		yield return new WaitForSeconds(5f);

		gameController.LoadNextLevel();
	}
}
