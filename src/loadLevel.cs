/*
 * Drives the level select screen. On start it reads the highest unlocked level from PlayerPrefs
 * and flips the sprites of any level above it. A click raycasts at the pointer and loads the hit
 * level only if it is unlocked. Escape returns to the start scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadLevel : MonoBehaviour {
	private static Dictionary<string, int> mydict;
	// Use this for initialization
	void Start () {
		// GetInt gives 0 for a missing key, so a fresh save is raised to 1 and stored.
		int levelAvailable=PlayerPrefs.GetInt("levelAvailable");
		if (levelAvailable<1)
		{
			PlayerPrefs.SetInt("levelAvailable",1);
			levelAvailable=1;
		}
		Debug.Log(levelAvailable);
		GameObject[] levels=GameObject.FindGameObjectsWithTag("level");
		foreach (GameObject lvl in levels)
		{
			// The level number is the last character of the object's name, e.g. "level3" gives 3.
			int levelMin=int.Parse(lvl.name.ToCharArray()[lvl.name.Length-1].ToString());
			if(levelAvailable<levelMin)
			{
				// Each line inverts one of the first two SpriteRenderers found on the object or
				// its children, switching which one shows.
				lvl.GetComponentsInChildren<SpriteRenderer>()[0].enabled=!lvl.GetComponentsInChildren<SpriteRenderer>()[0].enabled;
				lvl.GetComponentsInChildren<SpriteRenderer>()[1].enabled=!lvl.GetComponentsInChildren<SpriteRenderer>()[1].enabled;
			}
		}
	}
		
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Debug.Log("Clicked");
			var pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			// A ray with zero direction only hits a collider lying under the clicked world point.
			RaycastHit2D hit=Physics2D.Raycast (Camera.main.ScreenToWorldPoint(pos), Vector2.zero);
			if (hit)
			{
				int levelAvailable=PlayerPrefs.GetInt("levelAvailable");
				Debug.Log(hit.transform.gameObject.name);
				switch(hit.transform.gameObject.name){
				case "level1":
					SceneManager.LoadScene("level1", LoadSceneMode.Single);
					break;
				case "level2":
					if(levelAvailable>=2)
					{
						SceneManager.LoadScene("level2", LoadSceneMode.Single);
					}
					break;
				case "level3":
					if(levelAvailable>=3)
					{
						SceneManager.LoadScene("level3", LoadSceneMode.Single);
					}
					break;
				case "level4":
					if(levelAvailable>=4)
					{
						SceneManager.LoadScene("level4", LoadSceneMode.Single);
					}

					break;	
				}
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene("start", LoadSceneMode.Single);
		}
	}
}
