/*
 * On a click or tap, casts a ray at the world point under the pointer and opens level selection if
 * the object hit is named "SpriteRenderer"; Escape quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class startGameScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Debug.Log ("Clicked");
			Vector2 touchPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			// A zero direction only finds colliders that contain the point itself.
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (touchPos), Vector2.zero);
			if (hit) {
				Debug.Log (hit.transform.gameObject.name);
				switch (hit.transform.gameObject.name) {
				case "SpriteRenderer":
					SceneManager.LoadScene ("selection-level");
					break;
				}
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit ();
		}
	}
}
