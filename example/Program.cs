// Plays the host's part that Unity's scenes, player and physics would: builds the start scene and a
// level, taps the apple, drops it on Newton, and prints the result.
using UnityEngine;
using UnityEngine.UI;

public class Program
{
	public static void Main()
	{
		// The music source starts playing before any frame, so AudioSource.time counts from the
		// first frame on.
		var music = new GameObject("Music");
		music.AddComponent<AudioSource>().Play();
		music.AddComponent<Music>().levelToLoad = "Level1";
		// This frame lets Music load Level1. LoadLevel drops every object not passed to
		// DontDestroyOnLoad, so the level's objects are built only after it, and the loop at the
		// end relies on the name being Level1.
		Application.RunFrame(0.1f);

		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		var controller = new GameObject("GameController").AddComponent<GameController>();
		controller.nextLevelName = "Level2";
		controller.waitTimeOnComplete = 1f;
		controller.gameOverCameraObject = new GameObject("Game Over Camera");
		controller.gameOverCameraObject.AddComponent<Camera>();
		controller.gameOverCameraObject.SetActive(false);
		var timer = new GameObject("Timer").AddComponent<Timer>();
		timer.timer = 30f;
		timer.timerText = timer.gameObject.AddComponent<Text>();
		timer.gameController = controller;
		var cursor = new GameObject("Cursor");
		// A kinematic trigger, so the cursor is moved by script and only reports overlaps.
		cursor.AddComponent<Rigidbody2D>().isKinematic = true;
		cursor.AddComponent<Collider2D>().isTrigger = true;
		cursor.AddComponent<AudioSource>();
		var mouse = cursor.AddComponent<MouseController>();
		mouse.timer = timer;
		mouse.gameController = controller;
		var apple = new GameObject("Apple");
		apple.AddComponent<AudioSource>();
		var falling = apple.AddComponent<Rigidbody2D>();
		falling.isKinematic = true;
		var appleCollider = apple.AddComponent<Collider2D>();
		apple.AddComponent<Apple>().hoverAnimationObject = new GameObject("Apple Hover");
		// Find succeeds because the hover object is new and active.
		GameObject.Find("Apple Hover").AddComponent<Animation>();
		var newton = new GameObject("Newton").AddComponent<NewtonTrigger>();
		newton.newtonSleeping = new GameObject("Newton Sleeping");
		newton.newtonAwake = new GameObject("Newton Awake");
		// Newton starts asleep; only the hit at the end should show him awake.
		newton.newtonAwake.SetActive(false);
		newton.music = music.audio;
		newton.gameController = controller;

		Input.touches = new[] { new Touch { position = new Vector2(2, 3), phase = TouchPhase.Moved } };
		Application.RunFrame(0.1f);
		// The stub has no physics, so both sides of the cursor's overlap with the apple are told
		// by hand.
		cursor.SendMessage("OnTriggerEnter2D", appleCollider);
		apple.SendMessage("OnTriggerEnter2D", cursor.GetComponent<Collider2D>());
		// Touch is a struct, but indexing the array changes the element in place, so the next
		// frame sees the tap end.
		Input.touches[0].phase = TouchPhase.Ended;
		Application.RunFrame(0.1f);
		Input.touches = new Touch[0];
		apple.SendMessage("OnCollisionEnter2D", new Collision2D());
		newton.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
		// Runs 0.1 s frames until some script loads another level; the loop never ends if none
		// does.
		while (Application.loadedLevelName == "Level1")
		{
			Application.RunFrame(0.1f);
		}
		System.Console.WriteLine(timer.timerText.text);
		// The apple started kinematic, so true here means the tap dropped it.
		System.Console.WriteLine("Apple falls: " + !falling.isKinematic);
		System.Console.WriteLine("Newton awake: " + newton.newtonAwake.activeSelf);
		System.Console.WriteLine("Loaded level: " + Application.loadedLevelName);
	}
}
