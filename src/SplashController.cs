/*
 * Keeps the screen awake and, five seconds after start, loads the "Mianmenu" scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Invoke ("LoadSplash", 5f);
	}
	
		void LoadSplash ()
	{
		SceneManager.LoadSceneAsync ("Mianmenu");
	}
}
