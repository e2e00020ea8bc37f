/*
 * Keeps the camera at a fixed horizontal distance from the object tagged Player and freezes it
 * once the camera rests against an object tagged end; height and depth are never changed.
 */
using UnityEngine;

public class cameraTracksPlayers : MonoBehaviour
{
	Transform player;
	float offsetX;

	public bool isNotEnd = true;

	void Awake ()
	{
		Application.targetFrameRate = 100;
	}

	void Start () 
	{
		GameObject playerGameObj = GameObject.FindGameObjectWithTag ("Player");
		if (playerGameObj == null) 
		{
			Debug.LogError ("Couldn't find an object with tag 'Player'!");
			return;
		}

		player = playerGameObj.transform;

		// The offset is captured once, e.g. camera x 2 and player x -1 give 3, so the camera stays
		// 3 units to the right.
		offsetX = transform.position.x - player.position.x;
	}

	void Update () 
	{
		if (player != null && isNotEnd) 
		{
			Vector3 newPos = transform.position;
			newPos.x = (player.position.x + offsetX);
			transform.position = newPos;
		}
	}

	void OnCollisionStay2D(Collision2D collision ){
		if (collision.gameObject.tag == "end") {
			isNotEnd = false;
			Debug.Log("estado:end");
		}
	}
}
