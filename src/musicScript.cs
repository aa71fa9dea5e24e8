/*
 * Sets the attached AudioSource volume from the Music preference in Awake and again every frame: 0
 * when the preference is 0, and maxVolume (0.2 by default) when it is any other value or missing.
 */
using UnityEngine;

public class musicScript : MonoBehaviour {

	public AudioSource theMusic;
	public float maxVolume = 0.2f;

	// Use this for initialization
	void Awake () {
		theMusic = (AudioSource)GetComponent (typeof(AudioSource));
		if (PlayerPrefs.HasKey ("Music"))
			if (PlayerPrefs.GetInt ("Music") == 0)
				theMusic.volume = 0;
			else
				theMusic.volume = maxVolume;
		else
			theMusic.volume = maxVolume;
	}

	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.HasKey ("Music"))
			if (PlayerPrefs.GetInt ("Music") == 0)
				theMusic.volume = 0;
			else
				theMusic.volume = maxVolume;
		else
			theMusic.volume = maxVolume;
	}
}
