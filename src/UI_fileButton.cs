/*
 * Labels a save-slot button with the name of save file fileNum. It shows "New Game" when the save
 * table has no entry at that index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class UI_fileButton : MonoBehaviour {
	
	public Text text;
	
	public saveScript sScript;
	public GameObject saveObject;
	public int activeIndex;
	public int fileNum;
	
	// Use this for initialization
	public virtual void Awake () {
		text = (Text)GetComponent(typeof(Text));
		
		saveObject = GameObject.Find("Save");
		if(saveObject!=null){
			
			sScript = (saveScript)saveObject.transform.GetComponent(typeof(saveScript));
			activeIndex = PlayerPrefs.GetInt("ActiveIndex");
		}
	}
	
	public virtual void Update () {
	
		if(sScript!=null){
			
			// For example, with three saves fileNum 0 to 2 show names and fileNum 3 shows "New
			// Game".
			if(sScript.saveTable.Count>fileNum){
				text.text = sScript.saveTable[fileNum].name;
			}
			else{
				text.text = "New Game";
			}
			

		}
		
	}
}
