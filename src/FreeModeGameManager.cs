using UnityEngine;

/// <summary>
/// Holds the level's target score and its HUD objects, and records the result when the level is
/// completed.
/// </summary>
public class FreeModeGameManager : MonoBehaviour {

	public static FreeModeGameManager instance;
	public int scoress;
	public GameObject controls, Loader;

	void Awake () {
		instance = this;
	}

	public void LevelComplete () {
		int level = PlayerPrefs.GetInt ("Level");
		PlayerPrefs.SetInt ("Earning", GetPoints.instance.score);
		PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") + GetPoints.instance.score);
		// Only winning the last unlocked level opens the next one.
		if (PlayerPrefs.GetInt ("UnlockedLevel") == level) {
			PlayerPrefs.SetInt ("UnlockedLevel", level + 1);
		}
		Application.LoadLevel ("Level Complete");
	}
}
