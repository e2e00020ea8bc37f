/*
 * Drives the scenes that Scenes builds through engine frames and checks what the scripts change:
 * the active scene name, canvas, renderer and animator flags, positions and the saved
 * levelAvailable value. Each test opens its scene with Scenes.Open, whose load clears every
 * object, then advances time with Frames, HoldEscape, Tap or Press in frames of Step. PlayerPrefs
 * is not reset by a load, so the tests that read levelAvailable set it first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests {
	static string Active => SceneManager.GetActiveScene ().name;

	[Fact]
	public void StartScreenOpensLevelSelectionOnlyFromItsSpriteAndQuitsOnEscape () {
		Scenes.Open ("start");
		// The start sprite's collider is 4 wide at the origin, so x 3 misses it and x 0 hits it.
		Scenes.Tap (3, 0);
		Assert.Equal ("start", Active);
		Scenes.Tap (0, 0);
		Assert.Equal ("selection-level", Active);
		Scenes.Open ("start");
		Scenes.Press (KeyCode.Escape);
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void WorldMenuOpensLevelSelectionFromWorld1AndGoesBackOnEscape () {
		Scenes.Open ("selection-world");
		Scenes.Tap (5, 5);
		Assert.Equal ("selection-world", Active);
		Scenes.Tap (0, 0);
		Assert.Equal ("selection-level", Active);
		Scenes.Open ("selection-world");
		Scenes.Press (KeyCode.Escape);
		Assert.Equal ("start", Active);
	}

	/// <summary>
	/// Both renderers sit on the level object in the order Fill added them; true means the first is
	/// off and the second on, which the tests take as locked.
	/// </summary>
	static bool[] Locks () => Enumerable.Range (1, 4).Select (n => GameObject.Find ("level" + n).GetComponentsInChildren<SpriteRenderer> ())
		.Select (r => !r[0].enabled && r[1].enabled).ToArray ();

	[Fact]
	public void FreshSaveIsRaisedToOneAndOpensOnlyLevel1 () {
		PlayerPrefs.DeleteAll ();
		Scenes.Open ("selection-level");
		// x -1.5 is level2, locked on a fresh save, so the scene must stay.
		Scenes.Tap (-1.5f, 0);
		Assert.Equal (1, PlayerPrefs.GetInt ("levelAvailable"));
		Assert.Equal (new[] { false, true, true, true }, Locks ());
		Assert.Equal ("selection-level", Active);
		Scenes.Tap (-4.5f, 0);
		Assert.Equal ("level1", Active);
		Scenes.Open ("selection-level");
		Application.quitRequested = false;
		HoldEscape ();
		Assert.Equal ("start", Active);
		Assert.False (Application.quitRequested);
	}

	[Fact]
	public void SavedProgressUnlocksLevelsUpToItsValue () {
		PlayerPrefs.SetInt ("levelAvailable", 3);
		Scenes.Open ("selection-level");
		Scenes.Tap (4.5f, 0);
		Assert.Equal (new[] { false, false, false, true }, Locks ());
		Assert.Equal ("selection-level", Active);
		Scenes.Tap (1.5f, 0);
		Assert.Equal ("level3", Active);
	}

	static player Level () {
		Scenes.Open ("level1");
		return GameObject.FindGameObjectWithTag ("Player").GetComponent<player> ();
	}

	static Transform Find (string tag) => GameObject.FindGameObjectWithTag (tag).transform;

	static void Frames (int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame (Scenes.Step);
		}
	}

	/// <summary>
	/// Escape stays held for three frames; GetKeyDown is true only in the first of them.
	/// </summary>
	static void HoldEscape () {
		Input.Press (KeyCode.Escape);
		Frames (3);
		Input.Release (KeyCode.Escape);
	}

	[Fact]
	public void TapOrSpaceJumpsAgainstGravityWhileMovingForwardAndEscapeLeaves () {
		Transform flyer = Level ().transform;
		Frames (1);
		Vector3 before = flyer.position;
		Assert.True (before.y < 2 && before.x > 0);
		Scenes.Tap (0, 0);
		Assert.True (flyer.position.y > before.y);
		Frames (10);
		float falling = flyer.position.y;
		Scenes.Press (KeyCode.Space);
		Assert.True (flyer.position.y > falling);
		HoldEscape ();
		Assert.Equal ("selection-level", Active);
	}

	[Fact]
	public void SpeedIsClampedAJumpWaitsAboveLimitTopAndBelowMinus3ThePlayerStops () {
		player script = Level ();
		Transform flyer = script.transform;
		script.gravity = new Vector3 (0, -120, 0);
		Frames (1);
		// Gravity alone would add 6 units per second to the fall in this one frame, yet the
		// expected rates 0.82 and -4.93 make a speed of about 5.
		Assert.Equal (0.82, flyer.position.x / Scenes.Step, 2);
		Assert.Equal (-4.93, (flyer.position.y - 2) / Scenes.Step, 2);
		script.gravity = new Vector3 (0, -10, 0);
		flyer.position = new Vector3 (0, 8, 0);
		Scenes.Press (KeyCode.Space);
		Animator animator = flyer.GetComponentInChildren<Animator> ();
		// A jump is asked at y 8, yet the flyer ends the press below limitTop while the Jump
		// trigger is set.
		Assert.True (flyer.position.y < script.limitTop && animator.set["Jump"]);
		Frames (1);
		Assert.False (animator.set["Jump"]);
		// At y -3.5, below -3, the flyer stops in both axes.
		flyer.position = new Vector3 (0, -3.5f, 0);
		Frames (1);
		Assert.Equal (new Vector3 (0, -3.5f, 0), flyer.position);
	}

	[Fact]
	public void TouchingTheHandKillsAndOnlyALateTapShowsTheAdAndRestarts () {
		player script = Level ();
		Frames (1);
		GoogleMobileAdsDemoScript ad = script.adMob;
		Canvas death = GameObject.Find ("death-canvas").GetComponent<Canvas> ();
		script.transform.position = Find ("ennemy").position;
		Frames (1);
		Assert.True (script.transform.GetComponentInChildren<Animator> ().set["Death"] && death.enabled);
		Assert.False (script.GetComponents<Collider2D> ()[0].enabled);
		// A tap ten frames after death keeps the death canvas and leaves an interstitial loaded; a
		// second tap ten frames later spends it and reloads level1 with a new player.
		Frames (10);
		Scenes.Tap (0, 0);
		Assert.True (death.enabled && ad.loaded);
		Frames (10);
		Scenes.Tap (0, 0);
		Assert.False (death.enabled || ad.loaded);
		Assert.Equal ("level1", Active);
		Assert.NotSame (script.transform, Find ("Player"));
	}

	[Fact]
	public void GodModeIgnoresTheHand () {
		player script = Level ();
		script.godMode = true;
		script.transform.position = Find ("ennemy").position;
		Frames (2);
		Assert.False (script.death || GameObject.Find ("death-canvas").GetComponent<Canvas> ().enabled);
	}

	[Theory]
	[InlineData (1, 2)]
	[InlineData (4, 4)]
	public void FlyingIntoTheStoppedCameraWinsAndATapUnlocksWithoutLowering (int saved, int expected) {
		PlayerPrefs.SetInt ("levelAvailable", saved);
		player script = Level ();
		Frames (1);
		script.gravity = new Vector3 ();
		script.transform.position = new Vector3 (6, 5, 0);
		Frames (40);
		Assert.True (GameObject.Find ("win-canvas").GetComponent<Canvas> ().enabled);
		Scenes.Tap (0, 0);
		Assert.Equal (expected, PlayerPrefs.GetInt ("levelAvailable"));
		Assert.Equal ("level2", Active);
	}

	[Fact]
	public void CameraFollowsThePlayersXUntilItReachesTheEnd () {
		Transform flyer = Level ().transform, camera = Find ("MainCamera");
		Frames (20);
		Assert.Equal (2, camera.position.x - flyer.position.x, 0.1);
		Assert.Equal (5, camera.position.y);
		// Kept 2 ahead of the flyer, the camera reaches the end object at x 8 and then holds
		// still.
		flyer.position = new Vector3 (6, 2, 0);
		Frames (2);
		float stop = camera.position.x;
		Frames (5);
		Assert.Equal (stop, camera.position.x);
	}

	[Fact]
	public void HandMovesLeftAndTurnsAtAnyContactButGround () {
		Level ();
		Transform hand = Find ("ennemy");
		Frames (2);
		Assert.Equal (4 - Scenes.Step, hand.position.x, 0.001);
		// The obstacle at x 1 overlaps the hand only once their gap drops below 1, so one step
		// left from 2 touches it, and after turning the hand is back at 2.
		hand.position = new Vector3 (2, -2.1f, 0);
		Frames (2);
		Assert.Equal (2, hand.position.x, 0.001);
	}

	[Fact]
	public void ObjectFallenBelowMinus3ReappearsAheadOfThePlayer () {
		Transform flyer = Level ().transform, falling = GameObject.Find ("falling").transform;
		flyer.position = new Vector3 (10, 2, 0);
		falling.position = new Vector3 (0, -2.9f, 3);
		// At -2.9, above -3, the object neither falls nor moves.
		Frames (1);
		Assert.Equal (new Vector3 (0, -2.9f, 3), falling.position);
		falling.position = new Vector3 (0, -3.1f, 3);
		float x = flyer.position.x;
		Frames (1);
		Assert.InRange (falling.position.x - x, 8, 15);
		Assert.InRange (falling.position.y, 1.5f, 10);
		Assert.Equal (3, falling.position.z);
	}
}
