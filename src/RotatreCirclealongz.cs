using UnityEngine;

/// <summary>
/// Spins its object 2 degrees about local z per frame, so the speed follows frame rate.
/// </summary>
public class RotatreCirclealongz : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		transform.Rotate (0.0f, 0.0f, 2.0f);

		
	}
}
