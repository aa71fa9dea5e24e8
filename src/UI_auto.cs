/*
 * Shows a banner with a Neu total, five amounts, a title and an optional energy value. It drops in
 * from the top of the primary canvas, stays five seconds, then speeds back up and destroys itself.
 * Callers fill it through SetText, SetTitle and SetEnergy. The energy panel stays hidden unless
 * SetEnergy is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class UI_auto : MonoBehaviour {
	
	public Text[] amounts;
	public Text neu;
	public Text title;
	public Text energy;
	
	public RectTransform rect;
	
	//canvas and parent
	public GameObject theCanvas;
	
	//control variables
	public float timer;
	public float duration;
	
	//move out control
	public bool moveOut;
	public float moveSpeed;
	
	public virtual void Awake(){
		
		theCanvas = GameObject.FindWithTag("Primary Canvas");
		if(theCanvas) this.transform.SetParent(theCanvas.transform, false);

		
		rect.localScale = new Vector3(1,1,1);
		rect.anchoredPosition = new Vector2(0,100);
		
		timer = 0;
		duration = 5.0f;
		moveOut = false;
		moveSpeed=100;
		
		// The parent panel is hidden, not just the text, so the whole energy row stays out of view
		// until SetEnergy shows it again.
		energy.transform.parent.gameObject.SetActive(false);
		
	}
	
	// Use this for initialization
	public virtual void Start () {
		TweenIn();
	}
	
	public virtual void Update () {
	
		if(timer<duration){
			timer+= Time.deltaTime;
		}
		else{
			moveOut=true;
		}
		
		//moving out to top screen
		if(moveOut){
			if(rect.anchoredPosition.y<100){
				rect.anchoredPosition = rect.anchoredPosition + (new Vector2(0,moveSpeed)*Time.deltaTime);
				moveSpeed+=25;
			}
			else{
				Destroy(this.gameObject);
			}
		}

	}
	
	public virtual void SetText(string theNeu, 	string[] theAmounts){
		neu.text = theNeu + " Neu";
		// Exactly five entries are written. Both amounts and theAmounts need at least five
		// elements, or this throws an index error.
		for(var i=0; i<5; ++i) amounts[i].text = theAmounts[i];
	}
	public virtual void SetTitle(string theTitle){
		title.text = theTitle;
	}
	public virtual void SetEnergy(string e){
		energy.transform.parent.gameObject.SetActive(true);
		energy.text = e;
	}
	
	public virtual void TweenIn(){
		
		// The banner moves from y 100 to -100 in 3 seconds. That is done before the 5-second timer
		// starts the exit in Update.
		LeanTween.value(this.gameObject,Callback , 100, -100, 3).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		
	}
	public virtual void Callback(float val){
		rect.anchoredPosition = new Vector2( rect.anchoredPosition.x , val);
	}
	
}
