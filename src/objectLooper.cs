/*
 * Once the object falls below y = -3, it is moved back up and ahead of the player.
 */
using UnityEngine;

public class objectLooper : MonoBehaviour {
	GameObject player;
 
	private float MinY = 1.5f; 
	private float MaxY = 10.0f; 
	float MinX= 8.0f; float MaxX = 15.0f;

	void Start () {
		this.player = GameObject.FindGameObjectWithTag ("Player");
		if (player == null) 
		{
			Debug.Log ("error no se encontro el jugador");
		}
	}
	
	// Update is called once per frame
	void Update () {
			
			if ((this.transform.position.y ) < -3) {

			// e.g. with the player at x 20, the object lands at an x from 28 to 35 and a height
			// from 1.5 to 10.
			float newY = Random.Range(MinY, MaxY); 
			float distanceAhead =Random.Range(MinX, MaxX);
			float newX = this.player.transform.position.x + distanceAhead ;
			this.transform.position = new Vector3(newX, newY, this.transform.position.z);
		}
	}
}
