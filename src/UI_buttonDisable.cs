using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Checked every frame so the button unlocks as soon as UI_PopUpBox.isPopUpActive turns false.
/// </summary>
[System.Serializable]
public class UI_buttonDisable : MonoBehaviour {
	
	public Button btn;
	
	// Use this for initialization
	public virtual void Start () {
	
		//set button reference
		btn = (Button)GetComponent(typeof(Button));
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		//turn off button if a popup box is active
		if(UI_PopUpBox.isPopUpActive) btn.interactable = false;
		else btn.interactable = true;

	}
	
}
