/*
 * Handles the mode-selection screen. Choosing time or score stores 1 or 2 under "Mode", shows
 * loading, and after 1.5 seconds hides msp and mss and shows lspt and lsst for time, or lsps and
 * lsss for score. Back shows vsp and vss instead. While check is set, Update raises the loader
 * slider by one per frame, and each coroutine clears check and zeroes the slider when it finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class ModeSelection : MonoBehaviour
{

    public GameObject vsp, vss, lspt, lsst, lsps, lsss, msp, mss, loading;
    public Slider loader;
    public bool check;

    public AudioClip click;


    void Update()
    {
        if (check)
        {
            loader.value = loader.value + 1;
        }
    }

    void playClickSound()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
    }

    public void modetime()
    {
        playClickSound();
        PlayerPrefs.SetInt("Mode", 1);
        loading.SetActive(true);
        // Set together with loading, so the slider only climbs while the overlay is visible.
        check = true;
        StartCoroutine(waitfortime());
    }
    IEnumerator waitfortime()
    {
        yield return new WaitForSeconds(1.5f);
        msp.SetActive(false);
        mss.SetActive(false);
        lspt.SetActive(true);
        lsst.SetActive(true);
        loading.SetActive(false);
        check = false;
        loader.value = 0;
    }

    public void modeScore()
    {
        playClickSound();

        // Score mode writes 2 where time mode writes 1; the "Mode" key is the only thing that
        // tells the two paths apart after the panels change.
        PlayerPrefs.SetInt("Mode", 2);
        loading.SetActive(true);
        check = true;
        StartCoroutine(waitforScore());
    }
    IEnumerator waitforScore()
    {
        yield return new WaitForSeconds(1.5f);
        msp.SetActive(false);
        mss.SetActive(false);
        lsps.SetActive(true);
        lsss.SetActive(true);
        loading.SetActive(false);
        check = false;
        loader.value = 0;
    }

    public void Back()
    {
        playClickSound();
        loading.SetActive(true);
        check = true;
        StartCoroutine(waitforBack());
    }

    IEnumerator waitforBack()
    {
        yield return new WaitForSeconds(1.5f);
        msp.SetActive(false);
        mss.SetActive(false);
        vsp.SetActive(true);
        vss.SetActive(true);

        // waitforBack leaves "Mode" unchanged, so whichever mode was chosen last stays stored.
        loading.SetActive(false);
        check = false;

        loader.value = 0;




    }
}
