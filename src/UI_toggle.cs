using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//Class to for on or off toggles that chagne images, used in options
[System.Serializable]
public class UI_toggle : MonoBehaviour {

	/// <summary>
	/// mutedIcon shows when the prefName pref is 0 or unset, unmutedIcon otherwise. It is checked
	/// every frame to follow option changes.
	/// </summary>
	public Sprite mutedIcon;
	public Sprite unmutedIcon;
	public string prefName;
	public Image image;
	
	
	public virtual void Awake(){
		
		image = (Image)GetComponent(typeof(Image));
		if(PlayerPrefs.GetInt(prefName)==0) image.sprite = mutedIcon;
		else image.sprite = unmutedIcon;
	}
	
	// Update is called once per frame
	public virtual void Update () {

		//change image
		if(PlayerPrefs.GetInt(prefName)==0) image.sprite = mutedIcon;
		else image.sprite = unmutedIcon;
	}
	
}
