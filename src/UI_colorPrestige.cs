/*
 * Shows the prestige count for one color from the active save slot. The text stays hidden until
 * that count is above zero. Awake sets the first visibility, and Update keeps the number current.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class UI_colorPrestige : MonoBehaviour {
	
	public int color;
	//save variables for load files
	public Text txt;
	
	public saveScript sScript;
	public GameObject saveObject;
	public int activeIndex;
	
	public bool isPrestige;

	public bool countdown;
	
	// Use this for initialization
	public UI_colorPrestige () {
		countdown = true;
	}
	
	public virtual void Awake () {
		saveObject = GameObject.Find("Save");
		if(saveObject!=null){
			
			sScript = (saveScript)saveObject.transform.GetComponent(typeof(saveScript));
			activeIndex = PlayerPrefs.GetInt("ActiveIndex");
		}
		
		// isPrestige is only ever set to true here and in Update, never back to false. Once shown,
		// the text stays visible.
		if(sScript!=null && sScript.saveTable[activeIndex].prestige[color]>0) isPrestige = true;
		
		// With no Save object, isPrestige stays false and Update does nothing, so the text stays
		// hidden.
		txt.enabled = isPrestige;
		
		
	}
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
			
		if(sScript!=null){
			//set if prestige
			if(sScript.saveTable[activeIndex].prestige[color]>0) isPrestige = true;
			
			txt.enabled = isPrestige;
			if(isPrestige) txt.text = sScript.saveTable[activeIndex].prestige[color].ToString();
			

			
			
		}
		
		

		

		
	}
}
