/*
 * Keeps this object alive across scene loads, then loads levelToLoad right away.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
	public string levelToLoad;
	
	void Start()
	{
		DontDestroyOnLoad(transform.gameObject);
		Application.LoadLevel (levelToLoad);
	}
}
