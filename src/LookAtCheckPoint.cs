/*
 * Watches trigger contacts for a level's end zone and fail zone. Reaching an "EndPoint" with a
 * GetPoints score at least FreeModeGameManager's target hides the controls, swaps the loader's
 * first child for its second and calls LevelComplete two seconds later. A lower score, or touching
 * "GameOver", writes crash results to PlayerPrefs and loads the "Game Over" scene. isGameCompleted
 * blocks both paths once completion has begun.
 */
using UnityEngine;
using System.Collections;

public class LookAtCheckPoint : MonoBehaviour 
{
	public static LookAtCheckPoint instance;
	public float lerpSpeed = 100f;
	int levelPrefs;

	private Transform activeCheckPoint;
	private int count;

	public bool check;
	bool isGameCompleted;
	// Use this for initialization
	void Start () 
	{
		levelPrefs = PlayerPrefs.GetInt ("Level");
	}
		
	
	// Update is called once per frame
	void Update () {

	}


	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "EndPoint" && !isGameCompleted) 
		{
			if (GetPoints.instance.score >= FreeModeGameManager.instance.scoress) {
				// Set before the two-second wait, so further trigger contacts during the delay
				// cannot start a second completion or a game over.
				isGameCompleted = true;
				FreeModeGameManager.instance.controls.SetActive (false);
				FreeModeGameManager.instance.Loader.transform.GetChild (0).gameObject.SetActive (false);
				FreeModeGameManager.instance.Loader.transform.GetChild (1).gameObject.SetActive (true);

				StartCoroutine (waitforlevelComplete ());
			} else {
				Debug.Log ("nai score hoi");
				// These are the same three PlayerPrefs writes that the "GameOver" tag branch below
				// makes before loading the same scene.
				PlayerPrefs.SetInt ("Earning", 0);
				PlayerPrefs.SetInt ("Time", 0);
				PlayerPrefs.SetString ("GameOver", "Crash");


				Application.LoadLevel	 ("Game Over");






			}
		}
		if (other.gameObject.tag == "GameOver" && !isGameCompleted) {
			Debug.Log ("okie");
			PlayerPrefs.SetInt ("Earning", 0);
			PlayerPrefs.SetInt ("Time", 0);
			PlayerPrefs.SetString ("GameOver", "Crash");


			Application.LoadLevel ("Game Over");
		}

	}
	IEnumerator waitforlevelComplete()
	{
		// The delay gives the loader swap two seconds on screen before LevelComplete runs.
		yield return new WaitForSeconds (2f);
		FreeModeGameManager.instance.LevelComplete ();
	}

	IEnumerator rigidbodycycle () 
	{	
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (waitforlevelComplete ());
	}

}
