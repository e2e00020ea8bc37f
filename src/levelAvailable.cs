using UnityEngine;

/// <summary>
/// Holds only a minimum-level setting; its Start and Update do nothing.
/// </summary>
public class levelAvailable : MonoBehaviour {

	public int requiredMinLevel;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
