/*
 * Runs a level-selection panel. On enable it reads the highest unlocked level from PlayerPrefs,
 * seeding it to 1 on first run, and hides the first child of each unlocked level button. Choosing
 * a level stores it under "Level", then either shows lockDialog or starts an async load of the
 * scene named "Level" plus that number, with the load progress shown on loadingbar. The back path
 * instead fills the slider one step per frame while a one-second coroutine swaps this panel and
 * script for MSPanel and MSScript.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelselectionScore : MonoBehaviour {

	public AudioClip click;
	public Button[] levelButton;
	public GameObject backButton;
	public GameObject loading;
	public int levelNum = 1;
	public int pageNo;
	RaycastHit hit;
	Ray myRay;
	int unlockLevelNum;
	public GameObject lockDialog;
	public GameObject lockDialogOkButton; 
	public GameObject levelSelectionPanel;
	public GameObject MSScript;
	public GameObject MSPanel;
	public GameObject levelSelectionScript;
	public Slider loadingbar;
	public bool check;



	void Awake () {
	}

	void OnEnable()
	{
		// GetInt returns 0 when the key is absent, so the 0 case is the first launch: it unlocks
		// level 1 and writes the initial string under key "1".
		switch (PlayerPrefs.GetInt("UnlockedLevel")) 
		{
		case 0:
			unlockLevelNum = 1;
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
			PlayerPrefs.SetString ("1", "1 0");

			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");

			break;

		default:
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
			break;
		}
		pageNo = 1;
		levelNum = 1;
		
		unlockLevels (unlockLevelNum);
	}


	// Update is called once per frame
	void Update () {

		if (check) {
			loadingbar.value = loadingbar.value + 1;

		}


	}

	void playClickSound()
	{
		GetComponent<AudioSource> ().PlayOneShot (click);
	}

	void unlockLevels(int num)
	{
		// Bounded by both num and the button count, so an unlocked count larger than the button
		// array stops at the last button; e.g. num 3 clears the overlays on buttons 0 to 2, which
		// are levels 1 to 3.
		for (int i = 0; i < num && i < levelButton.Length; i++) {
			levelButton [i].transform.GetChild (0).gameObject.SetActive (false);

		}

	}


	public void selectlevel ()  // is button ko click kardo level load ho jaeyga
	{
		PlayerPrefs.SetInt ("Level", levelNum); 
		if (unlockLevelNum >= levelNum) {
			lockDialog.SetActive (false);

		} else {
			Debug.Log (levelNum);
			lockDialog.SetActive (true);

		}
		// nextButtonFunction repeats the unlock check, so a locked level only ends with the dialog
		// shown, while an unlocked one starts loading.
		nextButtonFunction ();

	}
	public void LoadLevel(string levelName)
	{
		playClickSound ();
		// levelName must be a plain integer string such as "4"; int.Parse throws on anything else,
		// before "Level" is written.
		levelNum = int.Parse (levelName);
		Debug.Log (levelNum);
		PlayerPrefs.SetInt ("Level", levelNum); 
		if (unlockLevelNum >= levelNum) {
			lockDialog.SetActive (false);
		} else {
			lockDialog.SetActive (true);
		}
		nextButtonFunction ();
	
	
	}


	public void unlocklevelbutton()
	{
		playClickSound ();
		// Raises the stored unlock count by one and reapplies the overlays at once, so the next
		// button becomes playable without re-enabling the panel.
		PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
		PlayerPrefs.SetInt ("unlockleveladd", 1);
		unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		unlockLevels (unlockLevelNum);

	}


	public void nextButtonFunction ()
	{
		playClickSound ();
		if (unlockLevelNum >= levelNum) {
			
		

			loading.SetActive (true);
			StartCoroutine (Wait ());
			

		} else {

			lockDialog.SetActive (true);
		}

	}


	IEnumerator Wait () {
	

		AsyncOperation async = SceneManager.LoadSceneAsync ("Level"+levelNum);
		async.allowSceneActivation = true;
		
		while (!async.isDone) {
			
			// AsyncOperation.progress runs from 0 to 1, so multiplying by 100 maps it onto a
			// slider whose range is 0 to 100.
			loadingbar.value = async.progress *100f;
			yield return null;
		}
	}




	public void OkButtonClick()
	{
		playClickSound ();
		lockDialog.SetActive (false);
     
	}

	public void BackButton ()
	{
		playClickSound ();
		// While check is true, Update adds 1 to the slider every frame until WaitforBack clears
		// it, so how far the bar fills depends on the frame rate.
		check = true;
		loading.SetActive (true);
		StartCoroutine ("WaitforBack");
	}



	//and dis is code fr back buton.
	IEnumerator WaitforBack () {
	
		yield return new WaitForSeconds (1);
		levelSelectionScript.SetActive (false);
		levelSelectionPanel.SetActive (false);

		MSPanel.SetActive (true);
		MSScript.SetActive (true);
		// The slider and check are reset before the loading overlay hides, so the next loading
		// display starts from an empty bar.
		loadingbar.value = 0;
		loading.SetActive (false);
		check = false;

		StopCoroutine (WaitforBack ());
		


	}
}
