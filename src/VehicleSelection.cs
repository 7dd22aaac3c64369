/*
 * Runs the vehicle showroom. The arrow buttons cycle activeObjectIdx through vehicleList, wrapping
 * at both ends, and keep the same index of vehicles shown. Each frame Update refreshes the cash
 * text, the arrow visibility and the lock state, and eases the main camera toward the selected
 * entry. Ownership is saved under PlayerPrefs keys "Vehicle1" to "Vehicle5" and cash under
 * "TotalEarning", and buying subtracts a price for indices 1 to 4. Next shows either a dialog for
 * a locked vehicle or saves the choice and hands over to level selection after one second; Back
 * returns to the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VehicleSelection : MonoBehaviour {

	public AudioClip click;
    public AudioClip SettingsClick;

	Camera mainCamera;
	bool isLocked;
	public Text totalEarningTxt;
	public Text vehiclepricetxt;
	public Vector3 cameraOffset;
	public GameObject lockedImage;
	public int activeObjectIdx;
    public GameObject rightButton;
    public GameObject leftButton;

    public GameObject[] vehicleList;
    public GameObject[] vehicles;
    public int[] vehicleprice;
	/// <summary>
	/// These four prices are the ones buying checks and subtracts for indices 1 to 4; vehicleprice
	/// only feeds the price label.
	/// </summary>
	public int Vehicle2Price, Vehicle3Price, Vehicle4Price, Vehicle5Price;

	public GameObject unlockDialog, insuficientCash;
    public GameObject vehcicleselectionPanel;
    public GameObject vehicleSelectionScript;
    public GameObject mainMenuPanel;
    public GameObject mainMenuScript ;
	public GameObject LevelSelectionScript;
	public GameObject LevelSelectionPanel ;
    public GameObject loading;
	public GameObject buyBtn;
	public GameObject backbutton;
	int i;
	public GameObject rewardedfailed;
	public GameObject rewardedsucceded;
	public static VehicleSelection instance = null; 
	public Slider loadingbar;
	public bool check;
	public GameObject unlockAll, purchaseComplete,purchasefail;
	public GameObject FreeCashAd;
	// Use this for initialization

	void Awake () {
		instance = this;
		AdsController.instance.ShowBannerTR ();
		mainCamera = Camera.main;


	}

	public void PurchasingDone()
	{
		purchaseComplete.SetActive (false);  
		unlockAll.SetActive (false);
	}
	public void purchasefailedfun ()
	{
		purchasefail.SetActive (true);
	}

	void playClickSound()
	{
		GetComponent<AudioSource> ().PlayOneShot (click);
	}

    void SettingsClickSound()
    {
        GetComponent<AudioSource>().PlayOneShot(SettingsClick);
    }

    void OnEnable()
    {
        // Only the vehicleList entry at the current index is reactivated here; the matching
        // vehicles entry keeps whatever state it was last given.
        vehicleList[activeObjectIdx].SetActive(true);
		// Update rewrites this text in its own format on the next frame, so this form only shows
		// for the first frame.
		totalEarningTxt.text = " $ " + PlayerPrefs.GetInt ("TotalEarning") + string.Empty;
		if (PlayerPrefs.GetInt ("Purchase") == 1) {
			unlockAll.SetActive (false);
		}
        isLocked = false;
		// Vehicle1 is written as owned on every enable, so setLocks never locks index 0 once this
		// has run.
		PlayerPrefs.SetInt("Vehicle1",1);
		PlayerPrefs.SetInt ("texture", activeObjectIdx);
    }



    void Update () {
		
		if (check) {
			loadingbar.value = loadingbar.value +1;
		}
		// Reading PlayerPrefs every frame keeps the label in step with rewards and purchases from
		// any handler.
		totalEarningTxt.text = PlayerPrefs.GetInt ("TotalEarning") + "$";

        // With a single vehicle, min equals max, so the last branch wins and only the left arrow
        // stays visible.
        setLeftRightButtons(activeObjectIdx, 0, (vehicleList.Length - 1));
        // isLocked is recomputed here every frame, so any value set elsewhere only lasts until the
        // next Update.
        setLocks();
        // The target point is the selected vehicle pulled back 0.4 along the camera's forward
        // axis, plus cameraOffset; a lerp factor of deltaTime times 5 closes about 8 percent of
        // the gap per frame at 60 fps.
        mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position,vehicleList[activeObjectIdx].transform.position + -mainCamera.transform.forward*0.4f + cameraOffset, Time.deltaTime*5);
		// Rotation snaps straight to the vehicle's rotation, unlike the eased position.
		mainCamera.transform.rotation = vehicleList[activeObjectIdx].transform.rotation;
	}


    public void LeftFun()
    {
        SettingsClickSound();
        activeObjectIdx--;
        if (activeObjectIdx < 0)
        {
            // Wraps to the last entry; e.g. with five vehicles, pressing left at index 0 selects
            // index 4.
            activeObjectIdx = vehicleList.Length - 1;
        }
        setAllGameObjectFalse(vehicleList);
        setGameObjectActive(vehicleList, activeObjectIdx);
        // vehicleprice needs an entry for every vehicleList index, because it is indexed with the
        // same value.
        vehiclepricetxt.text = string.Empty + vehicleprice[activeObjectIdx] + "$";
    }

    public void RightFun()
    {
		Debug.Log (activeObjectIdx);
        SettingsClickSound();
        activeObjectIdx++;
        
        if (activeObjectIdx >= vehicleList.Length)
        {
            activeObjectIdx = 0;
        }
        setAllGameObjectFalse(vehicleList);
        setGameObjectActive(vehicleList, activeObjectIdx);
        vehiclepricetxt.text = string.Empty + vehicleprice[activeObjectIdx] + "$";
    }

    void setLeftRightButtons(int number , int min , int max)
    {
        if (number != min && number != max)
        {
            rightButton.SetActive(true);
            leftButton.SetActive(true);
        }
        if (number == min)
        {
            leftButton.SetActive(false);
            rightButton.SetActive(true);
        }
        if (number == max)
        {
            rightButton.SetActive(false);
            leftButton.SetActive(true);
        }
    }

	public void showAd(){
		// The integer Random.Range excludes its upper bound, so i is 1 or 2 with equal odds.
		i = Random.Range (1, 3);
		playClickSound ();
		if (i == 1) {
			UnityAdsHelper.instance.ShowRewardedAd ();
			Debug.Log ("Unity rewaded chal para");
		}


		if (i == 2) {
			AdmobScript.instance.ShowVideo();

			Debug.Log ("Admob rewaded chal para");
		}
        FreeCashAd.SetActive(false);
        // givereward runs right after the show call in both branches, so 100 cash is added as soon
        // as the button is pressed.
        givereward ();
	}

	public void givereward()
	{
		PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")+100);
	}

	/// <summary>
	/// Each branch needs the selected index, enough cash and a vehicle not yet owned; anything
	/// else, index 0 included, shows insuficientCash. E.g. index 2 with 300 cash and Vehicle3Price
	/// 500 shows insuficientCash.
	/// </summary>
	void showDialogs ()
	{
		if (activeObjectIdx == 1 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle2Price && PlayerPrefs.GetInt("Vehicle2") == 0) {
			unlockDialog.SetActive (true);
		} else if (activeObjectIdx == 2 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle3Price && PlayerPrefs.GetInt("Vehicle3") == 0) {
			unlockDialog.SetActive (true);
		} else if (activeObjectIdx == 3 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle4Price && PlayerPrefs.GetInt("Vehicle4") == 0) {
			unlockDialog.SetActive (true);
		} else if (activeObjectIdx == 4 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle5Price && PlayerPrefs.GetInt("Vehicle5") == 0) {
			unlockDialog.SetActive (true);
		} else {
			insuficientCash.SetActive (true);
		}
	}

    /// <summary>
    /// activeObjectIdx matches at most one branch; e.g. index 1 with 800 cash and Vehicle2Price 500
    /// leaves 300 and saves Vehicle2 as 1. With too little cash, nothing changes.
    /// </summary>
    void unlockFunction()
    {
		if (activeObjectIdx == 1 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle2Price) {
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - Vehicle2Price);
			PlayerPrefs.SetInt ("Vehicle2", 1);
			buyBtn.SetActive (false);   
			isLocked = true;
        }
		if (activeObjectIdx == 2 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle3Price) {
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - Vehicle3Price);
			PlayerPrefs.SetInt ("Vehicle3", 1);
			buyBtn.SetActive (false);
			isLocked = true;
        }
		if (activeObjectIdx == 3 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle4Price) {
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - Vehicle4Price);
			PlayerPrefs.SetInt ("Vehicle4", 1);
			buyBtn.SetActive (false);
			isLocked = true;
        }
		if (activeObjectIdx == 4 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle5Price) {
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - Vehicle5Price);
			PlayerPrefs.SetInt ("Vehicle5", 1);
			isLocked = true;
        }

        
    }

    /// <summary>
    /// Each frame starts from unlocked with the buy button and lock image hidden, then relocks only
    /// if the flag for the current index is 0; any index above 4 is always treated as unlocked.
    /// </summary>
    void setLocks()
    {
		buyBtn.SetActive (false);
        lockedImage.SetActive(false);
        isLocked = false;


		if (activeObjectIdx == 0 && PlayerPrefs.GetInt("Vehicle1")== 0) {
			buyBtn.SetActive (true); 
			lockedImage.SetActive (true);
			isLocked = true;
		}
		if (activeObjectIdx == 1 && PlayerPrefs.GetInt("Vehicle2")== 0) {
			buyBtn.SetActive (true);
			lockedImage.SetActive (true);
			isLocked = true;
		}
		if (activeObjectIdx == 2 && PlayerPrefs.GetInt("Vehicle3") == 0) {
			buyBtn.SetActive (true);
			lockedImage.SetActive (true);
			isLocked = true;
		}
		if (activeObjectIdx == 3 && PlayerPrefs.GetInt("Vehicle4")== 0) {
			buyBtn.SetActive (true);
			lockedImage.SetActive (true);
			isLocked = true;
		}
		if (activeObjectIdx == 4 && PlayerPrefs.GetInt("Vehicle5")== 0) {
			buyBtn.SetActive (true);
			lockedImage.SetActive (true);
			isLocked = true;
		}
    }

    void setAllGameObjectFalse(GameObject[] mlist)
    {
        // vehicles must be at least as long as mlist, because the same index hides both arrays.
        for (var i = 0; i < mlist.Length; ++i)
        {
            mlist[i].gameObject.SetActive(false);
			vehicles [i].SetActive (false);
        }
    }

    void setGameObjectActive(GameObject[] mlist, int n)
    {
        mlist[n].gameObject.SetActive(true);
		vehicles [n].SetActive (true);
    }

	public void BackButtonFun()
	{
		playClickSound ();
        loading.SetActive(true);
		check = true;
        StartCoroutine(waitforback());
	}

	public void CashOKBtnFun()
	{
		playClickSound ();
		insuficientCash.SetActive (false);
	}
	public void UnlockYesFun()
	{
		playClickSound ();
		unlockFunction ();
        totalEarningTxt.text = " " + PlayerPrefs.GetInt("TotalEarning") +  " $" ;
		unlockDialog.SetActive (false);
	}

	public void UnlockNoBtn()
	{
		playClickSound ();
		unlockDialog.SetActive (false);
	}

    public void NextBtnFun()
    {
		AdmobScript.instance.HideBannerView ();
		playClickSound ();
        // isLocked reflects the setLocks result from the latest Update for the current index.
        if (isLocked)
        {
            showDialogs();
        }
        else
        {
            // The level-selection objects turn on at once, while waitforNext11 saves the choice
            // and hides this screen one second later.
            vehicleList[activeObjectIdx].SetActive(false);
                LevelSelectionScript.SetActive(true);
                LevelSelectionPanel.SetActive(true);
                loading.SetActive(true);
			check = true;
			StartCoroutine (waitforNext11 ());
			
        }
    }

	IEnumerator waitforback ()
	{
        yield return new WaitForSeconds(1);
        // The one-second wait keeps the loading overlay up while the slider fills; the panels then
        // swap, and the slider and check reset for the next use.
        vehcicleselectionPanel.SetActive(false);
        mainMenuScript.SetActive(true);
        vehicleSelectionScript.SetActive(false);
        mainMenuPanel.SetActive(true);
        loading.SetActive(false);
        loadingbar.value = 0;
        check = false;
        
      
        StopCoroutine(waitforback());
    }

	/// <summary>
	/// A four-second variant that saves the same two keys as waitforNext11 and hides both scripts,
	/// but leaves the panels, the slider and check as they are.
	/// </summary>
	IEnumerator waitforNext () 
	{

		yield return new WaitForSeconds (4);
		loading.SetActive (false);
		PlayerPrefs.SetInt("Vehicle",activeObjectIdx +1);
		PlayerPrefs.SetInt ("texture", activeObjectIdx);
         mainMenuScript.SetActive(false);
         vehicleSelectionScript.SetActive(false);

         
      
         StopCoroutine(waitforNext());

	

	}




	IEnumerator waitforNext11 () 
	{
			yield return new WaitForSeconds (1);
			// The saved vehicle number is 1-based while "texture" keeps the 0-based index; e.g.
			// index 2 saves Vehicle 3 and texture 2.
			PlayerPrefs.SetInt ("Vehicle", activeObjectIdx + 1);
			PlayerPrefs.SetInt ("texture", activeObjectIdx);
            vehicleSelectionScript.SetActive(false);
		    vehcicleselectionPanel.SetActive(false);
			loading.SetActive (false);
			check = false;
			loadingbar.value = 0;

		StopCoroutine(waitforNext11());
	
	}

	public void rewardedSuccessOkbtn()
	{
		playClickSound ();
		rewardedsucceded.SetActive (false);
	}
	public void rewardedFailedOkbtn()
	{
		playClickSound ();
		rewardedfailed.SetActive (false);
	}

	public void showRewardedDiag()
	{
		// Opens the free-cash prompt; showAd closes it again and grants the reward.
		FreeCashAd.SetActive (true);
	}
}
