/*
 * Shows a minutes and seconds timer each frame. It reads the running session timer when isGame is
 * set. Otherwise it reads the active save slot's cdTimer. The text turns red at twenty seconds or
 * less.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class UI_timer : MonoBehaviour {
	
	public Text text;
	
	public bool isGame;
	//save variables for load files
	public saveScript sScript;
	public GameObject saveObject;
	public int activeIndex;
	
	// Use this for initialization
	public virtual void Awake () {
		text = (Text)GetComponent(typeof(Text));
		
		saveObject = GameObject.Find("Save");
		if(saveObject!=null){
			sScript = (saveScript)saveObject.transform.GetComponent(typeof(saveScript));
			activeIndex = PlayerPrefs.GetInt("ActiveIndex");
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		// theTime stays 0 in the error branch, so the red check at the end fires there as well.
		float theTime = 0;
		if(isGame){
			theTime = playerScript.sessTimer;
			string minutes = Mathf.Floor(theTime / 60).ToString ("0");
			string seconds = Mathf.Floor(theTime % 60).ToString ("00");
			// Example: 95.7 seconds shows "1:35".
			text.text = string.Format("{0:00}:{1:00}", minutes, seconds);
		}
		else if(sScript!=null){
			theTime = sScript.saveTable[activeIndex].cdTimer;
			string minutes = Mathf.Floor(theTime / 60).ToString ("0");
			string seconds = Mathf.Floor(theTime % 60).ToString ("00");
			text.text = string.Format("{0:00}:{1:00}", minutes, seconds);
		}
		else{
			text.text = "error";
		}
		
		// The color is never set back, so once the time reaches 20 or below the text stays red.
		if(theTime<=20) text.color = Color.red;
		
		

	}
}
