/*
 * Drops the object when Clicked is called: it frees the rigidbody, mutes the object named Music
 * and plays its own sound until a collision, while triggers play or stop the hover animation.
 */
using UnityEngine;

public class DroppingObject : MonoBehaviour {

	public AudioSource audioSource;
	public GameObject hoverAnimationObject;
	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource>();
	}

	public void Clicked(){
		rigidbody2D.isKinematic = false;
		GameObject.Find ("Music").audio.volume = 0.0f;
		audioSource.Play ();
	}

	public void OnCollisionEnter2D(Collision2D collider) {
		audioSource.Stop();
	}
	
	public void OnTriggerEnter2D(Collider2D colider){
		hoverAnimationObject.animation.Play();
	}
	
	public void OnTriggerExit2D(Collider2D collider){
		hoverAnimationObject.animation.Stop();
	}
}
