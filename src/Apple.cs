/*
 * Drops the object when the device is shaken: Update sums acceleration above the threshold, and
 * after a second of such shaking Clicked frees the rigidbody and plays the sound, which a
 * collision stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class Apple : MonoBehaviour {

	public AudioSource audioSource;
	public GameObject hoverAnimationObject;
	private float shakeDelta = 0.0f;
	private float elapsedTime = 0.0f;
	private float sampleTime = 1.0f;
	private float threshold = 1.0f;

	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource>();
	}

	public void Update() {
		Debug.Log(Input.acceleration.magnitude);
		if (Input.acceleration.magnitude > threshold) {
			// Calm frames add nothing to either total, so holding magnitude 1.5 for a second gives
			// shakeDelta 1.5 over elapsedTime 1.0.
			this.shakeDelta += Input.acceleration.magnitude * Time.deltaTime;
			this.elapsedTime += Time.deltaTime;
		}
		if (elapsedTime >= sampleTime) {
			if(shakeDelta / sampleTime >= threshold){
				Clicked ();
			}
			// The next sample starts afresh, so a second of shaking calls Clicked once.
			shakeDelta = elapsedTime = 0.0f;
		}
	}

	public void Clicked(){
		rigidbody2D.isKinematic = false;
		audioSource.Play();
		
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
