using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//Class to for on or off toggles that chagne text, used in options
[System.Serializable]
public class UI_textToggle : MonoBehaviour {

	/// <summary>
	/// text0 shows when the prefName pref is 0 or unset, text1 for any other value. It is re-read
	/// every frame to follow option changes.
	/// </summary>
	public string text0;
	public string text1;
	public string prefName;
	public Text theText;

	public virtual void Awake(){
		
		theText = (Text)GetComponent(typeof(Text));
		if(PlayerPrefs.GetInt(prefName)==0) theText.text = text0;
		else theText.text = text1;
	}
	
	public virtual void Update () {

		//change text
		if(PlayerPrefs.GetInt(prefName)==0) theText.text = text0;
		else theText.text = text1;
	}
	
}
