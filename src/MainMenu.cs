/*
 * Runs the main menu. It shows a banner on wake, keeps the screen awake and handles the rate,
 * store, social, exit and play buttons. Each enable bumps a saved counter and offers the rate
 * dialog on every third visit until the player has rated. Play hides the banner, requests an
 * interstitial and then shows a four-second loading screen, whose slider Update fills by one per
 * frame, before swapping the menu panel for vehicle selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {


	Camera maincamera;
	public GameObject maincam;
	public GameObject vehiclecam;
	public GameObject Loading;

	public GameObject VehicleSelction;
	public GameObject MainMenupanel;
	public GameObject vehicleselectionscript;
	public GameObject mainmenuscript;

	public AudioClip click;
	public Slider loadingbar;
	public bool check;

	public GameObject RateUsDialog, exitdialoge;

    void Awake(){
       AdsController.instance.ShowBannerTR();
        maincamera = Camera.main;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
    }

    void OnEnable()
    {
        // The default of 1 makes the first visit count 1, so with rated 0 the dialog appears when
        // the counter reaches 3, 6, 9 and so on; the counter is incremented and saved after the
        // check on every enable.
        int rate = PlayerPrefs.GetInt("ShowRateDialog", 1);
        int rated = PlayerPrefs.GetInt("AlreadyRated");
        if (rated == 1)
        {
            RateUsDialog.SetActive(false);
        }
        if (rated == 0)
        {
            if (rate %3 == 0)
            {
                ShowRateDialog();
            }
        }
        rate++;
        PlayerPrefs.SetInt("ShowRateDialog",rate);
    }

    public void ShowRateDialog(){
        RateUsDialog.SetActive(true);

    }


   

	
	void Update(){


        // GetKey is true on every frame the key is held, so this keeps reactivating the dialog for
        // as long as Escape is down.
        if (Input.GetKey(KeyCode.Escape))
        {
            exitdialoge.SetActive(true);
        }
		if (check) {
			loadingbar.value = loadingbar.value + 1;
		}
	}

	void playClickSound()
	{
		GetComponent<AudioSource> ().PlayOneShot (click);
	}

    public void RateUsButton()
    {
        // Saving the flag makes later OnEnable calls skip the rate dialog, because rated is then
        // 1.
        PlayerPrefs.SetInt("AlreadyRated", 1);
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        RateUsDialog.SetActive(false);
    }

    public void RateUs()
    {
        PlayerPrefs.SetInt("AlreadyRated", 1);
        playClickSound();
      Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }

    public void MoreAppsButton(){
        
		playClickSound ();
		


		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

	public void facebook(){
		Application.OpenURL ("https://www.facebook.com/example.page/");
	}


	public void Exit ()
	{


		exitdialoge.SetActive (true);
	}

	public void ExitDialogYesButton ()
	{
		playClickSound ();
		Application.Quit ();
	}
	public void ExitDialogNoButton ()
	{
		playClickSound ();
		exitdialoge.SetActive (false);
	}


	void Start () 
	{
	}    
	

	public void Play () {
		

		AdmobScript.instance.HideBannerView ();

        AdsController.instance.ShowIntertestial();
        playClickSound();
		// check drives Update's per-frame fill of loadingbar until Wait clears it four seconds
		// later.
		check = true;
		Loading.SetActive (true);
		StartCoroutine (Wait ());
	}
	
	IEnumerator Wait () {
		yield return new WaitForSeconds (4);
		VehicleSelction.SetActive (true);
		vehicleselectionscript.SetActive (true);
		mainmenuscript.SetActive (false);
		MainMenupanel.SetActive (false);
		Loading.SetActive (false);
		// The slider and check are reset so a later Play starts the bar from zero.
		loadingbar.value = 0;
		check = false;

		StopCoroutine ("wait");
	}
}
