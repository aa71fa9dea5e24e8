/*
 * Runs the colony-management menu for the save slot chosen in PlayerPrefs. Each frame, Update
 * recomputes per-colony neu per second, the clone price and the next colony costs from that save
 * entry, then UpdateUI redraws text, colours and panel visibility from those values. Start finds
 * the "Save" object, caches each colony row's child widgets and wires the x1/x10/x100 buttons to
 * ButtonBuild. The button handlers change the active save entry (neu, colonists, colonies, rank,
 * dark matter) and leave the redraw to the next frame. If no "Save" object exists, sScript stays
 * null and the calculations and most of the display are skipped.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using BigInt;
using System;

[Serializable]
public class menuAliensScript : MonoBehaviour
{
	/// <summary>
	/// Index into sScript.saveTable. It is read from PlayerPrefs in Start only when the save object
	/// exists, and every save access in this class goes through it.
	/// </summary>
	public int activeIndex;
	public saveScript sScript;
	public GameObject saveObject;
	public GameObject blocker;

	public GameObject[] scrollPages;

	public GameObject loadingScreen;

	public GameObject UI_curStats;
	public GameObject UI_ltStats;
	public Transform UI_popup;

	/// <summary>
	/// The selected colonist colour. It chooses the visible alien panel, icons and button colours,
	/// and the colonist pool that clones fill and builds draw from. It must stay within the bounds
	/// of UI_aliens, charIcons, btnColors and the save's per-colour arrays.
	/// </summary>
	[NonSerialized]
	public static int pageNum;

	/// <summary>
	/// Neu price of the next unit of each colony type. CalcNextCost refills it every frame and
	/// again after each unit bought, so ButtonBuild always charges the current step price.
	/// </summary>
	public BigInteger[] nextCost = new BigInteger[8];
	public ulong curTotal;
	public int curBonus;

	public GameObject confBox;

	public bool isPopOut;

	public bool isConfirming;

	public bool isLifeTime;

	/// <summary>
	/// These three static flags let code outside this menu request a one-shot error message.
	/// UpdateUI shows the message on the next frame and clears the flag.
	/// </summary>
	[NonSerialized]
	public static bool isMessageIF;

	[NonSerialized]
	public static bool isMessageMax;

	[NonSerialized]
	public static bool isMessageEnergy;

	/// <summary>
	/// Neu per second for each colony type, computed in CalcNPS as count times GetMulti. It only
	/// feeds the UI_colNPS labels.
	/// </summary>
	public ulong[] colNps = new ulong[8];
	public float totalNps;

	/// <summary>
	/// Neu price of the next clone after the research rebate. CalcNPS recomputes it every frame and
	/// after each clone.
	/// </summary>
	public int nextAlienCost;
	public float nextAlienRebate;

	public int totalPrestige;
	/// <summary>
	/// The colour captured when the dimension-shift confirmation opens. ButtonPrestige uses it, so
	/// switching pages while the box is open doesn't change which colour is shifted.
	/// </summary>
	public int colorToPrestige;

	public Text dmText;

	public Color[] btnColors;

	/// <summary>
	/// Static copy of btnColors, set in Awake, so code without a reference to this component can
	/// read the colour palette.
	/// </summary>
	[NonSerialized]
	public static Color[] staticColors;

	public GameObject UI_clone;
	private Text UI_cloneText;

	public GameObject[] UI_aliens = new GameObject[5];

	public Transform UI_msg;

	public Text UI_totalNPSText;
	public Text[] UI_colNPS = new Text[8];

	public Text UI_rankText;
	public Text UI_rankBonusText;
	public Text UI_btnRankUpText;

	public Text[] UI_ltText = new Text[10];

	public GameObject[] UI_colonies = new GameObject[8];

	public GameObject[] UI_reqs = new GameObject[8];

	public Image[] UI_colIcon = new Image[8];

	public Text[] UI_colCostN = new Text[8];
	public Text[] UI_colCostA = new Text[8];
	public Text[] UI_colCount = new Text[8];

	public Text[] UI_colTxt1 = new Text[8];
	public Text[] UI_colTxt10 = new Text[8];
	public Text[] UI_colTxt100 = new Text[8];
	public Text[] UI_colTxtNPS = new Text[8];

	public Button[] UI_colBtn1 = new Button[8];
	public Button[] UI_colBtn10 = new Button[8];
	public Button[] UI_colBtn100 = new Button[8];

	public Image[] UI_colLocks = new Image[8];

	public Text UI_confirmText;

	public Sprite[] charIcons;

	//sounds
	public AudioSource audioSource;
	public AudioClip clickClip;
	public bool isSound;

	public GUISkin MenuSkin;

	[NonSerialized]
	public static GameObject staticLoad;

	public InternetChecker checker;

	/// <summary>
	/// Creates the connectivity checker that Start and OnApplicationPause call.
	/// </summary>
	public menuAliensScript()
	{
		checker = new InternetChecker();
	}


	/// <summary>
	/// Awake runs before any Start in the scene, so the static loading screen and colours are set
	/// before other components' Start can read them.
	/// </summary>
	public virtual void  Awake()
	{
		staticLoad = loadingScreen;
		
		staticColors = btnColors;
	}

	

	/// <summary>
	/// Sets up the menu once. It binds the save, caches row widgets and hooks up buttons, then
	/// applies the sound setting, queues the first-visit tutorial and checks the connection.
	/// </summary>
	public virtual void  Start()
	{
		saveObject = GameObject.Find("Save");
		if (saveObject)
		{
			sScript = (saveScript) saveObject.transform.GetComponent(typeof(saveScript));
			// Runs SetGainNeu and StoreSaves on the save component before anything in this menu
			// reads the save table.
			sScript.SetGainNeu(true);
			sScript.StoreSaves();
			// Without a save object activeIndex keeps its default of 0. Every later save access is
			// guarded by sScript in this case.
			activeIndex = PlayerPrefs.GetInt("ActiveIndex");
		}

		UI_cloneText = (Text) UI_clone.GetComponent(typeof(Text));

		// Each colony row must contain these exact child paths; Find returns null for a missing
		// child and the GetComponent call after it then fails. nextCost is zeroed here until the
		// first CalcNextCost.
		for (int i=0; i<UI_colonies.Length; i++)
		{
			UI_colIcon[i] = (Image) UI_colonies[i].transform.Find ("Button_1/Image_Alien").GetComponent(typeof(Image));
			UI_colCostN[i] = (Text) UI_colonies[i].transform.Find ("Button_1/Text_CostNeu").GetComponent(typeof(Text));
			UI_colCostA[i] = (Text) UI_colonies[i].transform.Find ("Button_1/Image_Alien/Text_CostAlien").GetComponent(typeof(Text));
			UI_colCount[i] = (Text) UI_colonies[i].transform.Find ("Button_1/Text_LVL").GetComponent(typeof(Text));

			UI_colTxt1[i] = (Text) UI_colonies[i].transform.Find ("Button_1/Text").GetComponent(typeof(Text));
			UI_colTxt10[i] = (Text) UI_colonies[i].transform.Find ("Button_10/Text").GetComponent(typeof(Text));
			UI_colTxt100[i] = (Text) UI_colonies[i].transform.Find ("Button_100/Text").GetComponent(typeof(Text));
			UI_colTxtNPS[i] = (Text) UI_colonies[i].transform.Find ("Text_NPS").GetComponent(typeof(Text));

			UI_colBtn1[i] = (Button) UI_colonies[i].transform.Find ("Button_1").GetComponent(typeof(Button));
			UI_colBtn10[i] = (Button) UI_colonies[i].transform.Find ("Button_10").GetComponent(typeof(Button));
			UI_colBtn100[i] = (Button) UI_colonies[i].transform.Find ("Button_100").GetComponent(typeof(Button));

		nextCost[i] = 0;
		}

		// Each lambda passes a literal row index, so each button builds its own colony type. All
		// eight entries of each button array must have been filled by the loop above.
		UI_colBtn1[0].onClick.AddListener(() => {ButtonBuild(0,1);});
		UI_colBtn1[1].onClick.AddListener(() => {ButtonBuild(1,1);});
		UI_colBtn1[2].onClick.AddListener(() => {ButtonBuild(2,1);});
		UI_colBtn1[3].onClick.AddListener(() => {ButtonBuild(3,1);});
		UI_colBtn1[4].onClick.AddListener(() => {ButtonBuild(4,1);});
		UI_colBtn1[5].onClick.AddListener(() => {ButtonBuild(5,1);});
		UI_colBtn1[6].onClick.AddListener(() => {ButtonBuild(6,1);});
		UI_colBtn1[7].onClick.AddListener(() => {ButtonBuild(7,1);});

		UI_colBtn10[0].onClick.AddListener(() => {ButtonBuild(0,10);});
		UI_colBtn10[1].onClick.AddListener(() => {ButtonBuild(1,10);});
		UI_colBtn10[2].onClick.AddListener(() => {ButtonBuild(2,10);});
		UI_colBtn10[3].onClick.AddListener(() => {ButtonBuild(3,10);});
		UI_colBtn10[4].onClick.AddListener(() => {ButtonBuild(4,10);});
		UI_colBtn10[5].onClick.AddListener(() => {ButtonBuild(5,10);});
		UI_colBtn10[6].onClick.AddListener(() => {ButtonBuild(6,10);});
		UI_colBtn10[7].onClick.AddListener(() => {ButtonBuild(7,10);});

		UI_colBtn100[0].onClick.AddListener(() => {ButtonBuild(0,100);});
		UI_colBtn100[1].onClick.AddListener(() => {ButtonBuild(1,100);});
		UI_colBtn100[2].onClick.AddListener(() => {ButtonBuild(2,100);});
		UI_colBtn100[3].onClick.AddListener(() => {ButtonBuild(3,100);});
		UI_colBtn100[4].onClick.AddListener(() => {ButtonBuild(4,100);});
		UI_colBtn100[5].onClick.AddListener(() => {ButtonBuild(5,100);});
		UI_colBtn100[6].onClick.AddListener(() => {ButtonBuild(6,100);});
		UI_colBtn100[7].onClick.AddListener(() => {ButtonBuild(7,100);});



        confBox.gameObject.SetActive(false);
		// Total prestige is read once at start, for the save entry chosen above.
		if (sScript) totalPrestige = sScript.saveTable[activeIndex].GetTotalPrestige();

		// Any stored value other than 0 turns click sounds on.
		if (PlayerPrefs.GetInt("Sound") == 0) isSound = false;
		else isSound = true;

		// Tutorial 3 is the colony-menu introduction. ShowTutorial returns at once if it has
		// already been seen.
		StartCoroutine (ShowTutorial(3));

		checker.Check();
	}	

	/// <summary>
	/// Costs and NPS are recomputed before UpdateUI so the labels drawn this frame match the prices
	/// ButtonBuild would charge.
	/// </summary>
	public virtual void  Update()
	{
		CalcNPS();
		CalcNextCost();

		UpdateUI();

		// These coroutines start on every frame that the page is shown, but ShowTutorial marks a
		// tutorial as seen before showing it. After the first start, each new one ends
		// immediately.
		if (UI_PageScroll.curpage == 1 && !blocker.activeSelf) StartCoroutine(ShowTutorial(6));
		if (UI_PageScroll.curpage == 3 && !blocker.activeSelf) StartCoroutine(ShowTutorial(7));

        // The confirmation box follows isConfirming, which ButtonPrompt and ButtonPrestige set.
        confBox.gameObject.SetActive(isConfirming);
	}

	public virtual void  UpdateUI()
	{
		// Only the alien panel whose index equals pageNum stays active.
		for (int i  = 0; i < UI_aliens.Length; i++)
			if (i == pageNum)
				UI_aliens[i].gameObject.SetActive(true) ;
			else 
				UI_aliens[i].gameObject.SetActive(false) ;

		// Pages within one step of the current page stay active and the rest are disabled. For
		// example, curpage 2 keeps pages 1, 2 and 3 on.
		for (int i = 0; i < scrollPages.Length; i++) {
			if (UI_PageScroll.curpage < i-1 || UI_PageScroll.curpage > i+1) scrollPages[i].SetActive(false);
			else scrollPages[i].SetActive(true);
		}

		// The stats panels appear only off the first page, and isLifeTime chooses lifetime or
		// current stats.
		if (UI_PageScroll.curpage > 0) {
			UI_ltStats.SetActive(isLifeTime);
		UI_curStats.SetActive(!isLifeTime);
		}
		else {
			UI_ltStats.SetActive(false);
			UI_curStats.SetActive(false);
		}

		// DisplayMessage may drop a non-urgent message while another is on screen. The flag is
		// cleared anyway, so each request gets only one attempt.
		if (isMessageIF)
        {
			DisplayMessage("Insufficient resources.", 3, Color.red, 30, false);
			isMessageIF = false;
		}

		if (isMessageMax)
		{
			DisplayMessage("Maximum level already reached.", 3, Color.red, 30, false);
			isMessageMax = false;
		}

		if (isMessageEnergy)
		{
			DisplayMessage("Not enough energy.", 3, Color.red, 30, false);
			isMessageEnergy = false;
		}

		if (sScript)
		{
			UI_cloneText.text = "Clone Price : " + cons.BigFormat(nextAlienCost);

			dmText.text = cons.IntFormat(sScript.saveTable[activeIndex].dm);

			UI_totalNPSText.text = cons.BigFormat(sScript.saveTable[activeIndex].nps);

			for (int i=0; i<UI_colNPS.Length; i++)
			{
				// colNps holds ulong values, which are turned into BigInteger here so BigFormat
				// can format them.
				BigInteger curNps = colNps[i];
				UI_colNPS[i].text = cons.BigFormat(curNps);
			}
			
			// Ranks outside cons.rankNames show "error" instead of indexing past the end of the
			// array.
			if (sScript.saveTable[activeIndex].rank < cons.rankNames.Length) UI_rankText.text = cons.rankNames[sScript.saveTable[activeIndex].rank];
			else UI_rankText.text = "error";
			
			UI_rankBonusText.text = sScript.saveTable[activeIndex].GetRankBonus(sScript.saveTable[activeIndex].rank) + "% bonus NPS";


			//LifeTime Stats
			UI_ltText[0].text = cons.BigFormat(sScript.saveTable[activeIndex].stats.totalNeu);
			UI_ltText[1].text = cons.BigFormat(sScript.saveTable[activeIndex].stats.spentNeu);
			UI_ltText[2].text = cons.BigFormat(sScript.saveTable[activeIndex].stats.totalAliens);
			UI_ltText[3].text = cons.BigFormat(sScript.saveTable[activeIndex].stats.spentAliens);
			UI_ltText[4].text = sScript.saveTable[activeIndex].stats.totalCol.ToString();

			UI_ltText[5].text = sScript.saveTable[activeIndex].stats.totalGames.ToString();
			UI_ltText[6].text = cons.BigFormat(sScript.saveTable[activeIndex].stats.highScore);
			UI_ltText[7].text = sScript.saveTable[activeIndex].stats.totalShifts.ToString();
			UI_ltText[8].text = cons.BigFormat(sScript.saveTable[activeIndex].stats.totalTicks);
			UI_ltText[9].text = sScript.saveTable[activeIndex].stats.totalClones.ToString();

			// Rank 8 is the top, which matches the limit in ButtonRankUp.
			if (sScript.saveTable[activeIndex].rank < 8) UI_btnRankUpText.text = "Rank up\nFor " + sScript.saveTable[activeIndex].GetNextRankReq(sScript.saveTable[activeIndex].rank) + " dark matter.";
			
			else UI_btnRankUpText.text = "Max Rank";


	        // Each colony row has three states. A buyable type shows the full row. If only the
	        // previous type is buyable, the row is replaced by its requirement panel and lock.
	        // Otherwise only the lock shows.
	        for (int i = 0; i < 8; i++) {
		
				if (sScript && sScript.saveTable[activeIndex].IsColonyBuyable(i))  {
					UI_reqs[i].gameObject.SetActive(false);
					UI_colonies[i].gameObject.SetActive(true);

					UI_colIcon[i].sprite = charIcons[pageNum];

					UI_colCostN[i].color = btnColors[pageNum];
					// Shows the neu price from nextCost and the colonist price from
					// cons.alienCost, both in the selected colour.
					UI_colCostN[i].text = cons.BigFormat(nextCost[i]) + " Neu";

					UI_colCostA[i].color = btnColors[pageNum];
					UI_colCostA[i].text = "x" + cons.alienCost[i];

					UI_colCount[i].color = btnColors[pageNum];
	        		UI_colCount[i].text = "x" + cons.IntFormat(sScript.saveTable[activeIndex].colony[i]);

					UI_colTxt1[i].color = btnColors[pageNum];
					UI_colTxt10[i].color = btnColors[pageNum];
					UI_colTxt100[i].color = btnColors[pageNum];

					UI_colTxtNPS[i].text = "Generates " + " " + sScript.saveTable[activeIndex].GetMulti(i) + "  " + "Neu Per Second.";
					UI_colTxtNPS[i].color = btnColors[pageNum];
				}
				else if (sScript.saveTable[activeIndex].IsColonyBuyable(i-1)) {
					UI_colonies[i].gameObject.SetActive(false);
					UI_reqs[i].gameObject.SetActive(true);
					UI_colLocks[i].gameObject.SetActive(true);
				}
				else {
					UI_colonies[i].gameObject.SetActive(false);
					UI_reqs[i].gameObject.SetActive(false);
					UI_colLocks[i].gameObject.SetActive(true);
				}
			}


			UI_confirmText.color = btnColors[pageNum];
		}

	}

	/// <summary>
	/// Checks the connection again each time the app resumes from pause.
	/// </summary>
	public virtual void  OnApplicationPause(bool paused)
	{
		if (!paused)
		{
			checker.Check();
		}
	}

	/// <summary>
	/// Sets the clone price from the number of clones already bought of this colour, (100 + bought
	/// / 10) * bought with integer division. For example, 50 bought gives 105 * 50 = 5250.
	/// </summary>
	public virtual void  CalcNPS()
	{
        if (sScript)
        {
			ulong aliensBought = BigInteger.ToUInt64(sScript.saveTable[activeIndex].aliensBought[pageNum]);
			// The bought count is limited to 100000, so the product is at most 10100 * 100000 =
			// 1,010,000,000 and still fits in an int.
			if (aliensBought > 100000) aliensBought = 100000;

			nextAlienCost = (int) ((100 + (aliensBought / 10)) * aliensBought);

			// The price stops rising at 1,000,000. For example, 2710 bought gives 371 * 2710 =
			// 1,005,410, which is clamped.
			if (nextAlienCost > 1000000) nextAlienCost = 1000000;

			nextAlienRebate = 0;
			// Research 15 takes its val as a percentage off. For example, a price of 5250 with val
			// 10 gives a rebate of 525, so the price becomes 4725.
			nextAlienRebate =  nextAlienCost * (sScript.saveTable[activeIndex].research[15].val * 0.01f);
			nextAlienCost = nextAlienCost - (int) nextAlienRebate;
	
			// colNps has eight slots, so the save's colony list must hold no more than eight
			// entries.
			for (int i=0; i<sScript.saveTable[activeIndex].colony.Count; i++)
				colNps[i] = (ulong) sScript.saveTable[activeIndex].colony[i] * (ulong) sScript.saveTable[activeIndex].GetMulti(i);
        }
        
	}

	/// <summary>
	/// Each colony's cost is base cost times 1.1 raised to the owned count, with the multiplier cut
	/// to a whole number. Counts 0 to 7 give a multiplier of 1 (1.1^7 is about 1.95), and 8 gives 2
	/// (about 2.14).
	/// </summary>
	public virtual void CalcNextCost() {
        if (sScript)
        {
			for (int i  = 0; i < nextCost.Length; i++) {
				long baseMulti = (long) Mathf.Pow(1.1f, sScript.saveTable[activeIndex].colony[i]);

				nextCost[i] = baseMulti * cons.colBaseCost[i];
				
				// Research 20 discounts only colony type 3, by its val as a percentage, once it
				// has at least one level.
				if (i == 3 && sScript.saveTable[activeIndex].research[20].lvl > 0) {
					float multi = BigInteger.ToUInt64(nextCost[3]) * (sScript.saveTable[activeIndex].research[20].val * 0.01f);
					nextCost[3] = nextCost[3] - (int) multi;
				}
			}
        }
		
	}

	/// <summary>
	/// Spawns a copy of the UI_msg template carrying the given text. A non-urgent message is
	/// dropped while any object tagged "Message" exists, so repeated errors don't stack. Urgent
	/// ones always appear.
	/// </summary>
	public virtual void  DisplayMessage(string msg, float duration, Color color, int fSize, bool isUrgent)
	{
		if (isUrgent || GameObject.FindWithTag("Message") == null) {
			Transform newMsg = (Transform) Instantiate (UI_msg, UI_msg.position, UI_msg.rotation);

			UI_textMsg newMsgObj = (UI_textMsg) newMsg.GetComponent(typeof(UI_textMsg));
			newMsgObj.SetText(msg, duration, color, fSize);
		}
	}


	/// <summary>
	/// Shows a numbered tutorial once per save entry. It sets the tutorial's flag before showing
	/// anything, so later starts exit. Between steps it yields every frame while Time.timeScale is
	/// below 1, so each later popup appears only once time runs normally again. Index 5 follows the
	/// first type-7 colony, 6 and 7 follow page visits, and 3 runs at start.
	/// </summary>
	public virtual IEnumerator ShowTutorial(int index)
	{
		if (sScript && sScript.saveTable[activeIndex].tutorial[index] == 0)
		{
			sScript.saveTable[activeIndex].tutorial[index] = 1;

			if (index == 3) {
				((UI_PopUpBox) UI_popup.GetComponent(typeof(UI_PopUpBox))).ShowPopUp(Vector3.zero, "Use this menu to colonize new places and build new infrastructure.\n\n" + "This will automatically generate neu each second.");

				while (Time.timeScale < 1) yield return null;

				((UI_PopUpBox) UI_popup.GetComponent(typeof(UI_PopUpBox))).ShowPopUp(new Vector3(0,-100,0), new Vector3(-250,80,0), 45, "Each colonization will cost some neu and some colonists.\n\n" + "Choose the type of colonist that will inhabit the colony at the bottom.");
				
				while (Time.timeScale < 1) yield return null;

				((UI_PopUpBox) UI_popup.GetComponent(typeof(UI_PopUpBox))).ShowPopUp(new Vector3(135,0,0), "Larger colonies generate more neu.\n\n" + "Try to colonize the entire universe!");

				while (Time.timeScale < 1) yield return null;

				((UI_PopUpBox) UI_popup.GetComponent(typeof(UI_PopUpBox))).ShowPopUp(Vector3.zero, new Vector3(364,-68,0), 90, "Use the arrows to navigate to other management areas.\n\n" + "Some features may need to be unlocked during rescue missions.");
			} 
			else if (index == 5)
            {
				((UI_PopUpBox)UI_popup.GetComponent(typeof(UI_PopUpBox))).ShowPopUp(Vector3.zero, "Congratulations on colonizing the universe!\n\n" + "You now have the technology to shift dimensions.");

				while (Time.timeScale < 1) yield return null;

				((UI_PopUpBox)UI_popup.GetComponent(typeof(UI_PopUpBox))).ShowPopUp(Vector3.zero, "Your colonies and neu will start from scratch, but your neu will be converted into useful dark matter.\n\n" + "Check the management menu when you are ready.");
			}
			else if (index == 6) {
				((UI_PopUpBox) UI_popup.GetComponent(typeof(UI_PopUpBox))).ShowPopUp(Vector3.zero, "Research found during missions will be unlocked here.\n\n" + "One shot topics will have to be rediscovered after each use.");

			} 
			else if (index == 7) {
				((UI_PopUpBox) UI_popup.GetComponent(typeof(UI_PopUpBox))).ShowPopUp(Vector3.zero, "Here you will eventually be able to create clones, rank up, or even shift dimensions.");
				
				while (Time.timeScale < 1) yield return null;
				
				((UI_PopUpBox) UI_popup.GetComponent(typeof(UI_PopUpBox))).ShowPopUp(Vector3.zero, "Rank increases overall neu gained.\n\n" + "Cloning costs increase with each use.\n\n"  + "Dimensional shifts are the only way to gain dark matter.");		
			}
		}
	}


	/// <summary>
	/// Switches the selected colonist colour. The redraw happens in the next UpdateUI.
	/// </summary>
	public virtual void  ButtonChangeColor(int theColor)
	{
		if (isSound) audioSource.PlayOneShot(clickClip);
		pageNum = theColor;
	}

	public virtual void  ButtonBack()
	{
		if (isSound) audioSource.PlayOneShot(clickClip);
		Application.LoadLevel("menuMain");
	}

	/// <summary>
	/// Needs research 0. Each pass pays the current clone price and adds colonists of the selected
	/// colour. It stops at the first pass it can't afford, after showing a message.
	/// </summary>
	public virtual void  ButtonClone(int num)
	{
		if (isSound) AudioSource.PlayClipAtPoint(clickClip, this.transform.position);
        if (sScript.saveTable[activeIndex].research[0].lvl > 0)
        {
			for (int i = 0; i < num; i++)
			{
				if (sScript.saveTable[activeIndex].neu >= nextAlienCost)
				{
					int multi = 1;
					// With research 29 the clone count grows with the price's digit count. For
					// example, a 1,000,000 price has 7 digits and gives 3 colonists per clone,
					// while 5 or fewer digits give 1.
					if (sScript.saveTable[activeIndex].research[29].lvl > 0) {
						int digits = nextAlienCost.ToString().Length;
						if (digits > 5) multi = digits - 4;
					}


					sScript.saveTable[activeIndex].neu = sScript.saveTable[activeIndex].neu - nextAlienCost;
					sScript.saveTable[activeIndex].stats.AddSpentNeu(nextAlienCost);
					
					sScript.saveTable[activeIndex].stats.AddTotalClones(multi);
					sScript.saveTable[activeIndex].GainAliens(pageNum, multi);
					sScript.saveTable[activeIndex].aliensBought[pageNum] = sScript.saveTable[activeIndex].aliensBought[pageNum] + multi;

					// Recomputing here raises the price before the next pass of a multi-clone
					// press.
					CalcNPS ();
				}
				else
				{
					DisplayMessage("Collect more neu.", 3, Color.red, 30, false);
					break;
				}
			}
        }
        else DisplayMessage("We don't possess that technology yet!", 3, Color.red, 30, false);

	}

	/// <summary>
	/// Spends dark matter equal to GetNextRankReq for the current rank and raises the rank by one,
	/// up to rank 8.
	/// </summary>
	public virtual void  ButtonRankUp()
	{
		if (isSound) AudioSource.PlayClipAtPoint(clickClip, this.transform.position);

		ulong cost = sScript.saveTable[activeIndex].GetNextRankCost(sScript.saveTable[activeIndex].rank);

		if (sScript.saveTable[activeIndex].rank < 8)
		{
			if (sScript.saveTable[activeIndex].dm >= sScript.saveTable[activeIndex].GetNextRankReq(sScript.saveTable[activeIndex].rank)) 
			{
				sScript.saveTable[activeIndex].dm = sScript.saveTable[activeIndex].dm - sScript.saveTable[activeIndex].GetNextRankReq(sScript.saveTable[activeIndex].rank);
				sScript.saveTable[activeIndex].rank = sScript.saveTable[activeIndex].rank + 1;

				DisplayMessage("You are now rank " + sScript.saveTable[activeIndex].rank + "!\n\n" + "Neu efficiency has increased!", 3, Color.green, 35, true);
			}
			else
			{
				DisplayMessage("Gather more dark matter.", 3, Color.red, 30, false);
			}
		}
		else DisplayMessage("Maximum rank already achieved.", 3, Color.red, 30, false);
	}

	/// <summary>
	/// Builds up to amount units of one colony type using the selected colour's colonists. Type 7
	/// is limited to a single unit, checked both before the loop and for each unit.
	/// </summary>
	public virtual void  ButtonBuild(int type, int amount)
	{
		if (isSound) AudioSource.PlayClipAtPoint(clickClip, this.transform.position);

		//Can't have more than one
		if (type == 7 && sScript.saveTable[activeIndex].colony[type] > 0) DisplayMessage(cons.colNames[type] + " maximum has been reached!", 3, Color.red, 30, false);
		else
        {
			for (int i = 0; i < amount; i++)
			{
				// All four limits must hold for each unit: enough neu for the current step cost,
				// enough colonists of the selected colour, at most 300 of this type and one of type 7.
				// The loop stops at the first unit that fails, so a x10 or x100 press can partly succeed.
				if (sScript.saveTable[activeIndex].neu >= nextCost[type] && sScript.saveTable[activeIndex].alienTotal[pageNum] >= cons.alienCost[type] && sScript.saveTable[activeIndex].colony[type] + 1 <= 300 && !(type == 7 && sScript.saveTable[activeIndex].colony[type] > 0))
				{
					// Pays neu and colonists, raises the colony count and records each change in
					// the lifetime stats.
					sScript.saveTable[activeIndex].neu = sScript.saveTable[activeIndex].neu - nextCost[type];
					sScript.saveTable[activeIndex].stats.AddSpentNeu(nextCost[type]);
					sScript.saveTable[activeIndex].alienTotal[pageNum] = sScript.saveTable[activeIndex].alienTotal[pageNum] - cons.alienCost[type];
					sScript.saveTable[activeIndex].stats.AddSpentAliens(cons.alienCost[type]);
					sScript.saveTable[activeIndex].colony[type] = sScript.saveTable[activeIndex].colony[type] + 1;
					sScript.saveTable[activeIndex].stats.AddTotalCol(1);

					// The first type-7 colony triggers tutorial 5. Later builds cannot reach this
					// line because of the one-unit limit.
					if (type == 7) StartCoroutine(ShowTutorial(5));
					// Refreshes nextCost so the next unit of a x10 or x100 press pays the higher
					// step price.
					CalcNextCost ();
				}
				else
				{
					// On failure the message reports the cap first, then missing neu; otherwise
					// the colonists must have run out.
					if ((sScript.saveTable[activeIndex].colony[type] + 1 > 300) || (type == 7 && sScript.saveTable[activeIndex].colony[type] > 0)) DisplayMessage(cons.colNames[type] + " maximum has been reached!", 3, Color.red, 30, false);
					else if (sScript.saveTable[activeIndex].neu < nextCost[type]) DisplayMessage("Collect more neu.", 3, Color.red, 30, false);
					else DisplayMessage("Rescue more colonists.", 3, Color.red, 30, false);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Runs the save entry's Prestige for the colour captured by ButtonPrompt and closes the
	/// confirmation box.
	/// </summary>
	public virtual void  ButtonPrestige()
	{
		if (isSound) audioSource.PlayOneShot(clickClip);

		sScript.saveTable[activeIndex].Prestige(colorToPrestige);
		isConfirming = false;

		DisplayMessage("Shifting Dimensions...\n\nYou found some Dark Matter!", 5, btnColors[pageNum], 40, true);
	}

	/// <summary>
	/// Switches between lifetime and current stats; UpdateUI applies the change.
	/// </summary>
	public virtual void ButtonToggleStats() {
		if (isSound) audioSource.PlayOneShot(clickClip);

		isLifeTime = !isLifeTime;
	}

	/// <summary>
	/// Needs a type-7 colony, and each press toggles the confirmation box. Opening it records the
	/// colour and predicts the dark matter: digit count of neu minus 7, at least 1, plus total
	/// prestige. For example, 12-digit neu gives 5 plus total prestige.
	/// </summary>
	public virtual void  ButtonPrompt()
	{
		if (isSound) audioSource.PlayOneShot(clickClip);

		if (sScript.saveTable[activeIndex].colony[7] > 0) {
			if (!isConfirming)
			{
				colorToPrestige = pageNum;
				isConfirming = true;

				int gain = 1;
				gain = sScript.saveTable[activeIndex].neu.ToString().Length - 7;
				if (gain < 1) gain = 1;
				gain += sScript.saveTable[activeIndex].GetTotalPrestige();

				UI_confirmText.text = "Are you sure you want to shift dimensions?\n\n" +  "This will reset your neu and colonies,\n" + "but an additional colonist will be added\n" + "to this color each time they are rescued.\n\n" + "You will also gain " + gain + " Dark Matter,\nbased on the amount of neu lost.";
			}
			
			else
				isConfirming = false;

		}
		else {
			DisplayMessage("Unlock by colonizing the universe.", 3, Color.red, 30, false);
		}
	}
}
