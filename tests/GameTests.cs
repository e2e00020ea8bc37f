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
}
