using UnityEngine;

/// <summary>
/// Sits on the player and counts the points it runs into; each point collected is hidden.
/// </summary>
public class GetPoints : MonoBehaviour {

	public static GetPoints instance;
	public int score;

	void Awake () {
		instance = this;
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Point") {
			score++;
			other.gameObject.SetActive (false);
		}
	}
}
