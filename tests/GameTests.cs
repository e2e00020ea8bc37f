using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests {
	static string Active => SceneManager.GetActiveScene ().name;

	[Fact]
	public void StartScreenOpensLevelSelectionOnlyFromItsSpriteAndQuitsOnEscape () {
		Scenes.Open ("start");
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

	static bool[] Locks () => Enumerable.Range (1, 4).Select (n => GameObject.Find ("level" + n).GetComponentsInChildren<SpriteRenderer> ())
		.Select (r => !r[0].enabled && r[1].enabled).ToArray ();

	[Fact]
	public void FreshSaveIsRaisedToOneAndOpensOnlyLevel1 () {
		PlayerPrefs.DeleteAll ();
		Scenes.Open ("selection-level");
		Scenes.Tap (-1.5f, 0);
		Assert.Equal (1, PlayerPrefs.GetInt ("levelAvailable"));
		Assert.Equal (new[] { false, true, true, true }, Locks ());
		Assert.Equal ("selection-level", Active);
		Scenes.Tap (-4.5f, 0);
		Assert.Equal ("level1", Active);
		Scenes.Open ("selection-level");
		Scenes.Press (KeyCode.Escape);
		Assert.Equal ("start", Active);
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
}
