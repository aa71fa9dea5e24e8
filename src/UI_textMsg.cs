using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class UI_textMsg : MonoBehaviour {
	
	public Text theText;
	public RectTransform rect;
	
	//canvas and parent
	public GameObject theCanvas;
	
	//control variables
	public float timer;
	public float duration;
	
	//shared all messages
	public static int curMsgs;
	
	public virtual void Awake(){
		
		theCanvas = GameObject.FindWithTag("Primary Canvas");
		if(theCanvas) this.transform.SetParent(theCanvas.transform, false);

		
		rect.localScale = new Vector3(1,1,1);
		rect.anchoredPosition = new Vector2(0,100);
		
		timer = 0;
		
	}
	
	// Use this for initialization
	public virtual void Start () {
		TweenIn();
		// Counted after TweenIn, so this message's offset counts only the messages already on
		// screen.
		curMsgs++;
	}
	
	public virtual void Update () {
	
		timer += Time.deltaTime;
		//slowly fade out message
		if(timer>duration-1.0f){
			theText.color = new Color ( theText.color.r , theText.color.g , theText.color.b , theText.color.a - Time.deltaTime*1.5f );
		}
		
		//destroy object, or after a short amount of time
		//subtract one if there are other messages behind it
		if(theText.color.a<=0 || timer>duration*2.0f){
			if(curMsgs>0) curMsgs--;
			Destroy(this.gameObject);
		}
	}
	
	public virtual void SetText(string msg, float dur, Color color, int fSize){
		duration=dur;
		theText.text = msg;
		theText.color = color;
		theText.fontSize = fSize;
		// Clamped to at least 3 s, so fading starts no sooner than 2 s in.
		if(duration<3.0f) duration = 3.0f;
	}
	
	public virtual void TweenIn(){
		int yPos = -200;
		
		// Example: with two messages up, the new one tweens from 0 to -260.
		if(curMsgs>0) yPos-= curMsgs*30;
		
		LeanTween.value(this.gameObject,Callback , 0, yPos, 3).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		
	}
	public virtual void Callback(float val){
		rect.anchoredPosition = new Vector2( rect.anchoredPosition.x , val);
	}
	
	
}
