/*
 * Shows one color's total each frame. It reads from the live game totals when isGame is set.
 * Otherwise it reads from the save slot picked by the ActiveIndex preference. It shows "error"
 * when no object named Save exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class UI_color : MonoBehaviour {
	
	public int color;
	public bool isGame;
	//save variables for load files
	public Text text;
	
	public saveScript sScript;
	public GameObject saveObject;
	public int activeIndex;
	
	// Use this for initialization
	public virtual void Awake () {
		text = (Text)GetComponent(typeof(Text));
		
		saveObject = GameObject.Find("Save");
		if(saveObject!=null){
			sScript = (saveScript)saveObject.transform.GetComponent(typeof(saveScript));
			
			// The index is read only when Save is found. Without it, sScript stays null and Update
			// takes the error branch.
			activeIndex = PlayerPrefs.GetInt("ActiveIndex");
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		if(isGame){
			text.text = cons.IntFormat(playerScript.colorTotals[color]);
		}
		else if(sScript!=null){
			text.text = cons.IntFormat(sScript.saveTable[activeIndex].alienTotal[color]);
		}
		else{
			text.text = "error";
		}


	}
}
