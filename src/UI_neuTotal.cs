using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class UI_neuTotal : MonoBehaviour {
	
	/// <summary>
	/// Raised from outside when a free tick lands. Update shows the floating "+" popup once and
	/// clears it.
	/// </summary>
	public static bool isTick;
	
	//this is for b text background neu, display the neu number
	public Text text;
	public Text plusText;
	public RectTransform plusRect;
	public Image plusAlien;
	public Sprite[] alienSprites;
	
	//show if you're under auto neu effect
	public GameObject UI_auto;
	public Text autoText;
	
	//show total for energy stat
	public Text energyText;
	
	//b me located in canvas 
	//c text area located in canvasHeader > neuTotal > text
	
	//save variables for load files
	public saveScript sScript;
	public GameObject saveObject;
	public int activeIndex;

	/// <summary>
	/// Colour of a free alien to show with the tick, 0 to 4. -1 means none, and values outside 0 to
	/// 4 are ignored.
	/// </summary>
	public static int freeColor = -1;

	// Use this for initialization
	public virtual void Awake () {
		text = (Text)GetComponent(typeof(Text));
		
		saveObject = GameObject.Find("Save");
		if(saveObject!=null){
			sScript = (saveScript)saveObject.transform.GetComponent(typeof(saveScript));
			activeIndex = PlayerPrefs.GetInt("ActiveIndex");
		}
		
		//hide the free neu "+5" text stuff
		plusRect.gameObject.SetActive(false);
		// Popup rests at y=-10 while hidden. Each tick restarts it at y=-12.
		plusRect.anchoredPosition = new Vector2( plusRect.anchoredPosition.x , -10);
		plusAlien.gameObject.SetActive(false);
		freeColor = -1;

	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		//set text to neu amount in the save state matching player pref
		//remember to use the active index (remember is saved through each scene)
		if(sScript!=null){
			text.text = cons.BigFormat(sScript.saveTable[activeIndex].neu);
			energyText.text = sScript.saveTable[activeIndex].energy.ToString();
			
			
			//set if has power up while playing cdSphere
			if(sScript.saveTable[activeIndex].autoTimer>0){
				UI_auto.SetActive(true);
				float theTime = sScript.saveTable[activeIndex].autoTimer;
				// Example: an autoTimer of 125.4 shows "2:05".
				string minutes = Mathf.Floor(theTime / 60).ToString ("0");
				string seconds = Mathf.Floor(theTime % 60).ToString ("00");
				autoText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
			}
			else{
				UI_auto.SetActive(false);
			}
		}
		else{
			text.text = "error";
		}
		
		//set free tick text when tick happens
		if(isTick){
			plusRect.gameObject.SetActive(true);
			plusRect.anchoredPosition = new Vector2( plusRect.anchoredPosition.x , -12);
			plusText.text = "+" + cons.BigFormat(sScript.saveTable[activeIndex].nps);
			// Starts at alpha 0.75, so the 0.75 per second fade below gives about one second of
			// visibility.
			plusText.color = new Color ( plusText.color.r , plusText.color.g , plusText.color.b , 0.75f );
			//if free alien show that too
			if(freeColor>-1 && freeColor<5){
				plusAlien.gameObject.SetActive(true);
				plusAlien.sprite = alienSprites[freeColor];
				plusAlien.color = new Color ( plusAlien.color.r , plusAlien.color.g , plusAlien.color.b , 0.75f );
			}
			
			// Cleared so each tick restarts the popup only once.
			isTick=false;
		}
		
		//hide the free neu "+5" text stuff
		if(plusRect.gameObject.activeSelf){
			//move up > 20px/s
			plusRect.anchoredPosition = new Vector2( plusRect.anchoredPosition.x , plusRect.anchoredPosition.y + (20*Time.deltaTime));
			
			//fade out alpha 0.75/s
			plusText.color = new Color ( plusText.color.r , plusText.color.g , plusText.color.b , plusText.color.a - 0.75f*Time.deltaTime   );
			// The icon fades at the same rate as the text, so it rises about 20 px and disappears
			// together with the text.
			plusAlien.color = new Color ( plusAlien.color.r , plusAlien.color.g , plusAlien.color.b , plusAlien.color.a - 0.75f*Time.deltaTime   );
			
			// Only the text alpha decides when both are hidden and freeColor is reset.
			if(plusText.color.a<=0){
				plusRect.gameObject.SetActive(false);
				plusAlien.gameObject.SetActive(false);
				freeColor = -1;
			}
		}

	}
	
}
