// The start: does the engine's host part. Fills each scene that loads with the objects, names,
// tags and values that the scripts look up, and plays one short session.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes {
	/// <summary>
	/// Seconds per frame for Press and for the session loop in Main; the tests step time by it too.
	/// </summary>
	public const float Step = 0.05f;

	/// <summary>
	/// Subscribes Fill to every scene load, so each loaded scene is rebuilt from scratch; the
	/// static constructor runs before Open, Press or Tap is first used.
	/// </summary>
	static Scenes () {
		SceneManager.sceneLoaded += (scene, mode) => Fill (scene.name);
	}

	/// <summary>
	/// LoadScene only queues the name, and the engine loads it at the end of a frame, so Frame (0)
	/// carries out the load without letting time pass.
	/// </summary>
	public static void Open (string name) {
		SceneManager.LoadScene (name);
		Engine.Frame (0);
	}

	/// <summary>
	/// The key counts as pressed down during exactly one frame of Step and is released after it.
	/// </summary>
	public static void Press (KeyCode key) {
		Input.Press (key);
		Engine.Frame (Step);
		Input.Release (key);
	}

	public static void Tap (float x, float y) {
		Input.mousePosition = new Vector3 (x, y, 0);
		Press (KeyCode.Mouse0);
	}

	/// <summary>
	/// Only objects given a positive width get a collider, centred on the position, so the rest are
	/// not found by raycasts or contacts.
	/// </summary>
	static GameObject Add (string name, string tag, float x, float y, float width = 0, float height = 0) {
		GameObject obj = new GameObject (name, tag);
		obj.transform.position = new Vector3 (x, y, 0);
		if (width > 0) {
			obj.AddComponent<Collider2D> ().size = new Vector2 (width, height);
		}
		return obj;
	}

	static T AddChild<T> (GameObject parent) where T : Component, new () {
		GameObject child = new GameObject (parent.name + "-sprite");
		child.transform.SetParent (parent.transform);
		return child.AddComponent<T> ();
	}

	static void Fill (string scene) {
		GameObject camera = Add ("camera", "MainCamera", 0, 0);
		camera.AddComponent<Camera> ();
		if (scene == "start") {
			Add ("SpriteRenderer", "Untagged", 0, 0, 4, 2);
			camera.AddComponent<startGameScript> ();
		} else if (scene == "selection-world") {
			Add ("world1", "Untagged", 0, 0, 4, 2);
			camera.AddComponent<menuSelectionScript> ();
		} else if (scene == "selection-level") {
			for (int n = 1; n <= 4; n++) {
				// Level n sits at x = 3n - 7.5, that is -4.5, -1.5, 1.5 and 4.5, each 2 wide,
				// which is where the taps land; the second renderer starts off, and the tests read
				// first-off-second-on as locked.
				GameObject level = Add ("level" + n, "level", 3 * n - 7.5f, 0, 2, 2);
				level.AddComponent<SpriteRenderer> ();
				level.AddComponent<SpriteRenderer> ().enabled = false;
			}
			camera.AddComponent<loadLevel> ();
		} else {
			// The level number is the name's last character as a digit, so level3 gives 3; any
			// name not matched above also lands in this branch.
			int n = scene[^1] - '0';
			camera.transform.position = new Vector3 (2, 5, 0);
			camera.AddComponent<Collider2D> ().size = new Vector2 (1, 10);
			camera.AddComponent<cameraTracksPlayers> ();
			Add ("end", "end", 8, 5, 1, 10);
			GameObject flyer = Add ("player", "Player", 0, 2, 1, 1);
			AddChild<Animator> (flyer);
			player script = flyer.AddComponent<player> ();
			script.gravity = new Vector3 (0, -10, 0);
			script.jumpVelocity = new Vector3 (0, 4, 0);
			// From level4 the next scene is the level menu; level1 unlocks 2.
			script.nextLevel = n < 4 ? "level" + (n + 1) : "selection-level";
			script.nextLevelAvailable = n + 1;
			Add ("ground", "ground", 4, -3, 30, 1);
			Add ("obstacle", "Untagged", 1, -2, 1, 1);
			Add ("obstacle", "Untagged", 7, -2, 1, 1);
			GameObject hand = Add ("hand", "ennemy", 4, -2.1f, 1, 1);
			AddChild<Animator> (hand);
			hand.AddComponent<hand_movement> ();
			Add ("falling", "Untagged", 5, -4).AddComponent<objectLooper> ();
			Add ("win-canvas", "Untagged", 0, 0).AddComponent<Canvas> ().enabled = false;
			Add ("death-canvas", "Untagged", 0, 0).AddComponent<Canvas> ().enabled = false;
		}
	}

	static void ShowScene () => Console.WriteLine ("active scene: " + SceneManager.GetActiveScene ().name);

	public static void Main () {
		Open ("start");
		ShowScene ();
		Tap (0, 0);
		ShowScene ();
		Tap (-4.5f, 0);
		ShowScene ();
		Transform flyer = GameObject.FindGameObjectWithTag ("Player").transform;
		Canvas win = GameObject.Find ("win-canvas").GetComponent<Canvas> ();
		// Mouse0 is pressed each frame the flyer is below y 1 and is not released inside the loop,
		// which ends on a win or after 1000 frames.
		for (int frame = 0; frame < 1000 && !win.enabled; frame++) {
			if (flyer.position.y < 1) {
				Input.Press (KeyCode.Mouse0);
			}
			Engine.Frame (Step);
		}
		Console.WriteLine ("win-canvas shown: " + win.enabled);
		Tap (0, 0);
		ShowScene ();
		Console.WriteLine ("levelAvailable: " + PlayerPrefs.GetInt ("levelAvailable"));
	}
}
