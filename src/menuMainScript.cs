/*
 * Runs the main colony menu for the active save. It picks which rescue button to show and switches
 * every frame between the play controls and the refuel-timer controls. It also runs first-visit
 * tutorial popups and handles ads that reset the timer. Awake must run before Start, because Start
 * reads saveTable[activeIndex] through the sScript that Awake finds. The audio flags come from the
 * Music and Sound preferences, and each button plays a click only when isSound is true.
 */
using UnityEngine;
using System.Collections;

public class menuMainScript : MonoBehaviour{

	public saveScript sScript;
	public GameObject saveObject;
	public int activeIndex;
	public Transform UI_popup;

	public GameObject UI_play;			//what to show when not timed-out
	public GameObject UI_timer;			//what to show when timed-out (mutually exclusive)
	public float bounceH = 0.933f;
	public bool countdown = true;
	public bool isSound = true;
	public bool isMusic = true;
	public bool isAutoUnlocked;
	public AudioSource audioSource;
	public GameObject loadingScreen;
	public GameObject[] UI_rescue;		//0=rescue mission, 1=auto rescue
	public GameObject UI_btnAd;
	public GameObject UI_btnNoCon;
	public AudioClip clickClip;
	public InternetChecker checker = new InternetChecker();

	//---------------
	void Awake(){
		saveObject = GameObject.Find("Save");
		if(saveObject){
			sScript = (saveScript)saveObject.transform.GetComponent(typeof(saveScript));
			sScript.SetGainNeu(true);
			sScript.StoreSaves();					//overwrite whole save table (NOT just key sheet)
			// PlayerPrefs.GetInt returns 0 when the key is missing, so without a stored
			// ActiveIndex the first save in the table is used.
			activeIndex = PlayerPrefs.GetInt ("ActiveIndex");
		}

		// A missing preference is written as 1, so music and sound start enabled on first run.
		if (PlayerPrefs.HasKey ("Music"))
			if (PlayerPrefs.GetInt("Music") == 0)
				isMusic = false;
			else isMusic = true;
		else
		{
			PlayerPrefs.SetInt ("Music", 1);
			isMusic = true;
			AudioListener.volume = 1;
		}


		if (PlayerPrefs.HasKey ("Sound"))
			if (PlayerPrefs.GetInt("Sound") == 0)
				isSound = false;
			else
				isSound = true;
		else
		{
			PlayerPrefs.SetInt ("Sound", 1);
			isSound = true;
			AudioListener.volume = 1;
		}
	}

	void Start (){
		// Research entry 9 above level 0 unlocks auto rescue, which makes the auto button the
		// default play button.
		if (sScript.saveTable[activeIndex].research [9].lvl > 0) {
			UI_play = UI_rescue [1];
			isAutoUnlocked = true;
		}			//default play button is rescue mission UNLESS unlocked auto
		else {
			UI_play = UI_rescue [0];
			isAutoUnlocked = false;
		}
		StartCoroutine (ShowTutorial (0));
		// The second tutorial only starts while the refuel timer is running.
		if (sScript.saveTable [activeIndex].cdTimer > 0)
			StartCoroutine (ShowTutorial (2));
		checker.Check ();
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			PlayerPrefs.Save ();
			Application.LoadLevel ("menuLoad");
		}

		if (sScript.saveTable [activeIndex].cdTimer > 0) {
			UI_play.gameObject.SetActive (false);
			UI_timer.gameObject.SetActive (true);
			// The static InternetChecker.isInternet chooses between the ad button and the
			// no-connection button; checker.Check is called in Start and whenever the app resumes.
			UI_btnAd.SetActive (InternetChecker.isInternet);
			UI_btnNoCon.SetActive (!InternetChecker.isInternet);
		} else {
			if (isAutoUnlocked) {
				// The current button is hidden before it is swapped, so only one of the two rescue
				// buttons stays visible: the mission button while auto rescue runs, and the auto
				// button otherwise.
				UI_play.gameObject.SetActive (false);
				if (sScript.isAutoRunning)
					UI_play = UI_rescue [0];
				else
					UI_play = UI_rescue [1];
			}
			UI_play.gameObject.SetActive (true);
			UI_timer.gameObject.SetActive (false);
		}
	}

	void OnApplicationPause(bool paused){
		if (!paused) {
			checker.Check ();
		}
	}

	public IEnumerator ShowTutorial(int index)
	{
		if (sScript) {
			if (sScript.saveTable [activeIndex].tutorial [index] == 0) {		//not seen, so show
				if (index == 0) {
					UI_popup.GetComponent<UI_PopUpBox> ().ShowPopUp (Vector3.zero, new Vector3 (-310, 104, 0), 0, "Welcome to Cosmos Colonists!\n\nStart a rescue mission to save colonists and collect neutrinos!");
					// The loop only yields while Time.timeScale is below 1, so each next popup
					// appears once it is back at 1 or more; if it already is, the popups follow
					// one another in the same frame.
					while (Time.timeScale < 1)
						yield return null;
					UI_popup.GetComponent<UI_PopUpBox> ().ShowPopUp (Vector3.zero, new Vector3 (-52, 175, 0), 60, "Your total neu is shown at the top.\nThis is your main currency.\n\nBelow you can see your population totals for each citizen type.");
					while (Time.timeScale < 1)
						yield return null;
					UI_popup.GetComponent<UI_PopUpBox> ().ShowPopUp (new Vector3 (135, 0, 0), new Vector3 (-437, 0, 0), 0, "Press here to start your first rescue mission.");
				}
				else if (index == 2) {
					UI_popup.GetComponent<UI_PopUpBox> ().ShowPopUp (new Vector3 (135, 0, 0), new Vector3 (-437, -73, 0), 0, "The rescue vessel takes a few minutes to refuel, but you can spend some energy cells to have it instantly prepared.");
					while (Time.timeScale < 1)
						yield return null;
					UI_popup.GetComponent<UI_PopUpBox> ().ShowPopUp (new Vector3 (-135, 0, 0), new Vector3 (250, -35, 0), 45, "Now that we have some neu and some aliens, it's time to start colonizing!");
				}
			}
			// The entry is marked as seen whether or not it was shown, right after the last popup
			// call, so this tutorial is not shown again for this save.
			sScript.saveTable [activeIndex].tutorial [index] = 1;
		}
	}

	public void ButtonLogOut(){
		if (isSound)
			audioSource.PlayOneShot (clickClip);
		Application.LoadLevel ("menuLoad");
	}

	public void ButtonOptions(){
		if (isSound)
			audioSource.PlayOneShot (clickClip);
		Application.LoadLevel ("menuOptions");
	}

	public void ButtonAchieve(){
		if (isSound)
			audioSource.PlayOneShot (clickClip);
		Application.LoadLevel ("menuAchievements");
	}

	public void ButtonColonize(){
		if (isSound)
			audioSource.PlayOneShot (clickClip);
		Application.LoadLevel ("menuAliens");
	}

	public void ButtonRescue(){
		if (isSound)
			audioSource.PlayOneShot (clickClip);
		sScript.saveTable [activeIndex].StartTimer ();
		Application.LoadLevel ("mission");
	}

	public void ButtonUnlockAll(){
		if (sScript) {
			for (int i = 0; i < cons.totalTopics; i++)
				sScript.saveTable [activeIndex].research [i].isLocked = false;
		}
	}
	
	public void ButtonAutoRescue(){
		if (sScript) {
			if (isSound)
				audioSource.PlayOneShot (clickClip);
			if (!sScript.isAutoRunning) {
				sScript.saveTable [activeIndex].StartTimer ();
				sScript.saveTable [activeIndex].StartAuto ();
			}
		}
	}

	public void ShowAchievement(int id){
		StartCoroutine (sScript.ShowAchievement (id));
	}

	public void ButtonResetTimer(){
		if (isSound)
			audioSource.PlayOneShot (clickClip);
		// A refill costs 2 energy cells: with 5 energy it leaves 3 and clears cdTimer, and with 1
		// it does nothing.
		if (sScript.saveTable[activeIndex].energy >= 2) {
			sScript.saveTable [activeIndex].energy -= 2;
			sScript.saveTable [activeIndex].cdTimer = 0;
		}
	}

	public void ButtonWatchAd(){
		StartCoroutine (WaitForAd());
	}

	public IEnumerator WaitForAd(){
		// Polls once per frame, adding Time.deltaTime. After 8 seconds without a ready,
		// initialized ad, it sets myResult to 1, still passes "reset" to AdResults, then saves and
		// ends.
		float timer = 0;	//ad fail check if ad doesn't load in 8 secs

		if (!UnityAdsHelper.isReady() || !UnityAdsHelper.isInitialized()) {
			loadingScreen.SetActive (true);
			while (!UnityAdsHelper.isReady() || !UnityAdsHelper.isInitialized()) {
				timer += Time.deltaTime;
				if (timer >= 8) {
					UnityAdsHelper.myResult = 1;
					sScript.saveTable [activeIndex].AdResults ("reset");
					loadingScreen.SetActive (false);
					sScript.StoreSaves ();
					yield break;
				}
				yield return null;
			}
		}
		UnityAdsHelper.ShowAd ();
		// myResult stays -1 while the ad runs, and any other value ends the wait; the result is
		// then applied and the whole save table is stored.
		while (UnityAdsHelper.myResult == -1) 
			yield return null;
		sScript.saveTable [activeIndex].AdResults ("reset");
		loadingScreen.SetActive (false);
		sScript.StoreSaves ();
	}
}
