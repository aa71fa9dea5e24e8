/*
 * Shows a notification banner that drops in from the top of the primary canvas, stays for a while,
 * then speeds back up and destroys itself. Awake parents it to the canvas and sets it at y 100.
 * Start tweens it down to y -100. Update counts the display time and then drives the exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class UI_ach : MonoBehaviour {
	
	public Text aName;
	public Text desc;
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
		// Passing false keeps the local values, so the scale and position set below are relative
		// to the canvas.
		if(theCanvas) this.transform.SetParent(theCanvas.transform, false);

		
		rect.localScale = new Vector3(1,1,1);
		rect.anchoredPosition = new Vector2(0,100);
		
		timer = 0;
		duration = 5.0f;
		moveOut = false;
		moveSpeed=100;
		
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
				// Speed grows by 25 every frame, so the exit speeds up faster at higher frame
				// rates. The object is destroyed once it passes y 100 again.
				rect.anchoredPosition = rect.anchoredPosition + (new Vector2(0,moveSpeed)*Time.deltaTime);
				moveSpeed+=25;
			}
			else{
				Destroy(this.gameObject);
			}
		}
      
		
	}
	
	public virtual void SetText(string theName, string theDesc){
		aName.text = theName;
		desc.text = theDesc;
	}
	
	public virtual void TweenIn(){
		
		// Eases y from 100 to -100 over 3 seconds. Estimated time makes it ignore Time.timeScale.
		LeanTween.value(this.gameObject,Callback , 100, -100, 3).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		
	}
	public virtual void Callback(float val){
		rect.anchoredPosition = new Vector2( rect.anchoredPosition.x , val);
	}
	
	
}
