/*
 * Handles the world menu. A click is turned into a world point and raycast with zero direction, so
 * it hits only a collider under the pointer. Hitting world1 loads the selection-level scene, and
 * Escape loads start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuSelectionScript : MonoBehaviour {
	private static Dictionary<string, int> mydict;
	// Use this for initialization
	void Start () {
	}
		
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Debug.Log("Clicked");
			var pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			RaycastHit2D hit=Physics2D.Raycast (Camera.main.ScreenToWorldPoint(pos), Vector2.zero);
			if (hit)
			{
				Debug.Log(hit.transform.gameObject.name);
				switch(hit.transform.gameObject.name){
				case "world1":
					SceneManager.LoadScene("selection-level", LoadSceneMode.Single);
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
