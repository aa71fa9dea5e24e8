using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class achieveCell : MonoBehaviour {
	
	public int id;
	public Text tName;
	public Text desc;
	public GameObject lockedImage;
	public GameObject trophyImage;
	
	//save variables for load files
	public saveScript sScript;
	public GameObject saveObject;
	public int activeIndex;
	
	public virtual void Awake(){
		
		saveObject = GameObject.Find("Save");
		if(saveObject!=null){
			sScript = (saveScript)saveObject.transform.GetComponent(typeof(saveScript));
			activeIndex = PlayerPrefs.GetInt("ActiveIndex");
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		// Refreshed every frame so an unlock shows without rebuilding the grid.
		UpdateGui();

	}
	
	/// <summary>
	/// Needs the save object, since sScript and the slot's achieve list are used without checks. id
	/// must be below the list's count.
	/// </summary>
	public virtual void UpdateGui(){
		
		//use the save state to get file name 
		List<Achievement> achieve = sScript.saveTable[activeIndex].achieve;
		
		//lookup this id number and set the name and description
		//need a reference to save table then set their name by id
		SetName(achieve[id].name);
		SetDesc(achieve[id].description);
		
		if(achieve[id].isLocked){
			lockedImage.SetActive(true);
			trophyImage.SetActive(false);
			}
		else{
			lockedImage.SetActive(false);
			trophyImage.SetActive(true);
						}
	}
	
	//connection from the achievements grid
	public virtual void SetID(int theID){
		// Called by achieveGrid right after Instantiate. Awake runs during Instantiate for an
		// active prefab, so sScript is already set.
		id = theID;
		UpdateGui();
	}
	
	public virtual void SetName(string txt){
		tName.text = txt; 
	}
	
	public virtual void SetDesc(string txt){
		desc.text = txt;
	}
	
	
}
