using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class achieveGrid : MonoBehaviour {
    
	public Transform cellPrefab;
	
	public RectTransform rect;
	
	// Use this for initialization
	public virtual void Awake () {
    
		rect = (RectTransform)GetComponent(typeof(RectTransform));
    
	}

	// Use this for initialization
	public virtual void Start () {
		BuildCells();
	}
	
	//make achieve grid list
    public virtual void BuildCells(){
        
		//use total achievement number from constants
		for(var i=0; i<cons.totalAchieve; ++i ){
			
			//create an achievement cell obj
			Transform cell = (Transform)GameObject.Instantiate(cellPrefab, cellPrefab.position, cellPrefab.rotation); 
			
			//set which grid it's in
			cell.SetParent (this.gameObject.transform);
			
			//connect to cell script for sending the achievement id
            achieveCell acs = (achieveCell)cell.GetComponent(typeof(achieveCell));
			//get id from the loop
			acs.SetID(i);
			
			//set scale to 1
			((RectTransform)cell.GetComponent(typeof(RectTransform))).localScale = new Vector3(1,1,1);
			
			//increase grid size and center...
			var newHeight = rect.sizeDelta.y + 130;
			// Each cell adds 130 px of height to the grid.
			rect.sizeDelta = new Vector2( rect.sizeDelta.x , newHeight ) ;
        }
		
		//center grid base on total
		var newPos = cons.totalAchieve*130/-2;
		// Example: 20 achievements add 2600 px of height and put the grid at y=-1300, half the
		// added height.
		rect.anchoredPosition = new Vector2( rect.anchoredPosition.x , newPos ) ;
    }

	public virtual void ButtonBack(){
		Application.LoadLevel("menuMain");
	}

}
