/*
 * Moves a side-scrolling character forward at a fixed horizontal speed under gravity, and lets a
 * tap or Space trigger a jump. Update records input as flags, and FixedUpdate applies a queued
 * jump on the next physics step. Collisions set the win or death state, and Update reads these
 * flags to choose what a tap does: advance to the next level, jump, or restart the level once the
 * death delay has passed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class player : MonoBehaviour {

	private Vector3 velocity = Vector2.zero;
	public Vector3 gravity;
	public Vector3 jumpVelocity;
	public float maxSpeed = 5;
	public float forwardSpeed = 1;
	public float limitTop = 6.9f;

	public int nextLevelAvailable = 2;
	public string nextLevel = "level";

	private bool didJump = false;
	private bool win = false;
	private bool reboot;
	public float waitSecondsOfDeath = 1;
	private Animator animator;
	public bool death = false;
	public bool godMode;
	public GoogleMobileAdsDemoScript adMob;

	void Awake () {
		Application.targetFrameRate = 100;
	}
	// Use this for initialization
	void Start () {
		animator = transform.GetComponentInChildren<Animator> ();
		if (animator == null) {
			Debug.LogError ("Didn't find animator!");
		}
		adMob = new GoogleMobileAdsDemoScript ();
		adMob.RequestInterstitial (); 
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Space) || Input.GetMouseButtonDown(0) ) {
			if (win) {
				GameObject.Find("win-canvas").GetComponent<Canvas>().enabled=false;
				// The stored level is only ever raised, never lowered; GetInt returns 0 when the
				// key has never been set.
				if (PlayerPrefs.GetInt ("levelAvailable")<nextLevelAvailable ){
					PlayerPrefs.SetInt ("levelAvailable", nextLevelAvailable);
				}
				SceneManager.LoadScene (nextLevel);
			} else if (!death) {
				didJump = true;
				animator.SetBool ("Jump", true);
			} else if (reboot) {
				GameObject.Find ("death-canvas").GetComponent<Canvas> ().enabled = false;
				adMob.ShowInterstitial ();
				SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape)) {
			SceneManager.LoadScene ("selection-level");
		}
	}

	// Called at the fixed physics timestep, to sync with rigidbody colliders
	void FixedUpdate () {

		// Below y = -3 no movement is applied, so the player stops falling and stays frozen there.
		if (transform.position.y > -3) {
		
			velocity.x = forwardSpeed;
			// Horizontal speed is reset every step, while vertical speed keeps building up from
			// gravity.
			velocity += gravity * Time.deltaTime;

			// Above limitTop the position is pinned to limitTop, and a queued jump stays pending
			// until the player is back under it.
			if (transform.position.y <= limitTop) {
				if (didJump) {
					didJump = false;
					animator.SetBool ("Jump", false);
					velocity += jumpVelocity;
				}
			} else {
				transform.position = new Vector3(transform.position.x, limitTop, transform.position.z);
			}
			// The clamp limits the whole vector, so with maxSpeed 5 and forwardSpeed 1 the
			// vertical speed can reach at most about 4.9.
			velocity = Vector3.ClampMagnitude (velocity, maxSpeed);
			transform.position += velocity * Time.deltaTime;
		}
	}

	void OnCollisionEnter2D(Collision2D collision) {
		if (godMode ) {
			return;
		}
		Debug.Log ("collision:"+collision.collider.tag);
		if (collision.collider.tag == "ennemy" && ! win) {
			Debug.Log ("Death");
			animator.SetTrigger ("Death");
			death = true;
			Debug.Log (GameObject.Find ("death-canvas"));
			GameObject.Find ("death-canvas").GetComponent<Canvas>().enabled=true;
			GetComponents<Collider2D> () [0].enabled = false;
			// reboot is set only after the delay, so a tap just after death does not restart
			// the level at once.
			StartCoroutine (WaitStart ());
		}
		// Touching the collider tagged MainCamera counts as winning the level.
		if (collision.collider.tag == "MainCamera") {
			Debug.Log ("----------win-------------------");
			GameObject.Find ("win-canvas").GetComponent<Canvas>().enabled=true;
			win = true;
		}
	}

	IEnumerator WaitStart () {
		yield return new WaitForSeconds (waitSecondsOfDeath);
		reboot = true;
	}
}
