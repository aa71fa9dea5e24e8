/*
 * Shows the options menu and keeps the Sound, Music and Controls preferences in step with its
 * three flags. Each toggle flips a flag and writes 1 or 0 to PlayerPrefs, and Back or Credits
 * switch scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuOptions : MonoBehaviour {

	public bool isSound = true;
	public bool isMusic = true;
	public bool isNewAoeOnCapture;
	public AudioClip clickClip;
	public AudioSource audioSource;

	// Use this for initialization
	void Awake() {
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

	// Unlike Music and Sound, a missing Controls key is not written, so isNewAoeOnCapture stays
	// false until it is toggled.
	if (PlayerPrefs.HasKey ("Controls"))
		if (PlayerPrefs.GetInt ("Controls") == 0)
			isNewAoeOnCapture = false;
		else
			isNewAoeOnCapture = true;
}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonBack(){
		if (isSound)
			audioSource.PlayOneShot (clickClip);
		Application.LoadLevel("menuMain");
	}

	public void ButtonCredits(){
		if (isSound)
			audioSource.PlayOneShot (clickClip);
		Application.LoadLevel("credits");
	}

	public void ButtonSoundToggle(){
		// The click only plays when turning sound off, because isSound is still true at that point
		// and is already false when turning it back on.
		if (isSound) {
			if (isSound)
				audioSource.PlayOneShot (clickClip);
			isSound = false;
			PlayerPrefs.SetInt ("Sound", 0);
		} else {
			if (isSound)
				audioSource.PlayOneShot (clickClip);
			isSound = true;
			PlayerPrefs.SetInt ("Sound", 1);
		}
	}

	public void ButtonMusicToggle(){
		// musicScript reads the Music key every frame, so a changed value is applied to its volume
		// on the next frame.
		if (isMusic) {
			if (isSound)
				audioSource.PlayOneShot (clickClip);
			isMusic = false;
			PlayerPrefs.SetInt ("Music", 0);
		} else {
			if (isSound)
				audioSource.PlayOneShot (clickClip);
			isMusic = true;
			PlayerPrefs.SetInt ("Music", 1);
		}
	}

	public void ButtonControlsToggle(){
		if (isNewAoeOnCapture) {
			if (isSound)
				audioSource.PlayOneShot (clickClip);
			isNewAoeOnCapture = false;
			PlayerPrefs.SetInt ("Controls", 0);
		} else {
			if (isSound)
				audioSource.PlayOneShot (clickClip);
			isNewAoeOnCapture = true;
			PlayerPrefs.SetInt ("Controls", 1);
		}
	}
}
