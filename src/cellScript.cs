/*
 * Drives one research-topic card in a list. Each frame it reads topic number id from the active
 * save slot's research list and recomputes the scaled Neu, alien and DM costs. It then refreshes
 * the card's texts, colours, icon, timer bar and button label. The save data comes from the
 * saveScript on the object named "Save", found in Awake along with the slot index from
 * PlayerPrefs, so UpdateGui and ButtonBuy depend on Awake having found it. ButtonBuy charges the
 * costs cached by the last UpdateGui, then starts research or spends energy on a boost, and
 * redraws the card at once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class cellScript : MonoBehaviour
{

		public int id;

		public Text lvl;
		public Text cNeu;
		public Text cAlien;
		public Text cDM;
		public Text timeLeft;
		public Text tName;
		public Text desc;
		public Text buttonTxt;

		public GameObject alienObject;
		public Image alienImage;
		public Image btnImage;
		public Image bgImage;
		public Image energyImage;
		public GameObject dmObject;
		public GameObject timerObject;
		public GameObject neuObject;
		public Sprite[] alienIcons;
		public RectTransform timerFill;

		/// <summary>
		/// Costs for the next level, recomputed on every UpdateGui and read by ButtonBuy when
		/// charging the player.
		/// </summary>
		public BigInteger adjustedN;
		public int adjustedA;
		public int adjustedD;
		public float totalTime;

		public bool lockOnce = true;

		public saveScript sScript;

		public GameObject saveObject;
		public int activeIndex;

		public virtual void Awake ()
		{
				saveObject = GameObject.Find ("Save");

				if (saveObject) {
						sScript = saveObject.transform.GetComponent (typeof(saveScript)) as saveScript;
						// GetInt returns 0 when the key is absent, so the first save slot is used
						// by default.
						activeIndex = PlayerPrefs.GetInt ("ActiveIndex");
				}
		}

		public virtual void Update ()
		{
				UpdateGui ();

		}

		public virtual void UpdateGui ()
		{
				List<Topic> theTopics = sScript.saveTable [activeIndex].research;

				// A locked topic removes its card; Destroy takes effect at the end of the frame,
				// so the rest of this pass still runs.
				if (theTopics [id].isLocked) {

						Destroy (gameObject);
				}

				//make cost more expensive
				float mod = theTopics [id].mNeu * 100;
				// The multiplier is scaled to hundredths and truncated, then the product is
				// divided back by 100 with integer division: lvl 2, cNeu 50, mNeu 1.5 gives 3 * 50
				// * 150 = 22500, then 225.
				BigInteger temp = (theTopics [id].lvl + 1) * theTopics [id].cNeu * (int)mod;
				adjustedN = temp / 100;

				// Alien and DM costs also scale with the next level, but the float product is
				// truncated straight to int, e.g. lvl 0, cAlien 3, mAlien 1.5 gives 4.
				adjustedA = (int)((theTopics [id].lvl + 1) * theTopics [id].cAlien * theTopics [id].mAlien);
				adjustedD = (int)((theTopics [id].lvl + 1) * theTopics [id].cDM * theTopics [id].mDM);

				SetLvl (theTopics [id].lvl.ToString ());
				SetName (theTopics [id].name.ToString ());

				// Colour values 0 to 4 index the five static colours; larger values keep the
				// card's current tint.
				if (theTopics [id].color < 5) {
						btnImage.color = menuAliensScript.staticColors [theTopics [id].color];
						bgImage.color = menuAliensScript.staticColors [theTopics [id].color];
				}
				SetDesc (theTopics [id].description.ToString ());
				SetCostN (cons.BigFormat (adjustedN));

				if (adjustedA > 0) {

						ToggleAlien (true);
						SetCostA (cons.IntFormat (adjustedA));
						alienImage.sprite = alienIcons [theTopics [id].color];
				} else {
						ToggleAlien (false);
				}

				if (adjustedD > 0) {
						ToggleDM (true);
						SetCostD (cons.IntFormat (adjustedD));
				} else {
						ToggleDM (false);
				}

				if (theTopics [id].timeleft > 0) {
						ToggleTimer (true);
						SetTimeLeft (theTopics [id].timeleft);
						// The fill's y offset goes from -100 when research starts toward 0 as it
						// ends; 30 s left of 120 gives -25.
						float timeFill = (theTopics [id].timeleft / theTopics [id].totalTime) * -100;
						Vector2 temp2 = timerFill.anchoredPosition;
						temp2.y = timeFill;
						timerFill.anchoredPosition = temp2;
						SetButton ("Boost Speed");
						energyImage.gameObject.SetActive (true);
				} else {
						ToggleTimer (false);
						SetButton ("Begin Research");
						energyImage.gameObject.SetActive (false);
				}

				//Set max level
				if (theTopics [id].lvl == theTopics [id].maxLvl) {
						// This comes after the timer branch so the max-level label and the hidden
						// cost and timer panels override whatever that branch set.
						SetButton ("Maximum Level Reached");
						Color c = btnImage.color;
						c.a = 0.3f;
						btnImage.color = c;
						Color c2 = buttonTxt.color;
						c2.a = 0.5f;
						buttonTxt.color = c2;
						ToggleAlien (false);
						ToggleDM (false);
						ToggleNeu (false);
						ToggleTimer (false);

				} else {

						//gui button transparency
						Color c = btnImage.color;
						// Resets the alpha that the max-level branch dims, so a card below max
						// level is not left faded.
						c.a = 0.8f;
						btnImage.color = c;
						Color c2 = buttonTxt.color;
						c2.a = 1;
						buttonTxt.color = c2;

						ToggleNeu (true);
				}
		}

		public virtual void UpdateTimer ()
		{
				// A lighter refresh that only shows or hides the countdown, without the cost,
				// colour or fill-bar work of UpdateGui.
				List<Topic> theTopics = sScript.saveTable [activeIndex].research;

				if (theTopics [id].timeleft > 0) {
						ToggleTimer (true);
						SetTimeLeft (theTopics [id].timeleft);
				} else {
						ToggleTimer (false);

				}

		}


		/// <summary>
		/// Sets which topic this card shows and draws it immediately rather than waiting for the
		/// next Update.
		/// </summary>
		public virtual void SetID (int theID)
		{
				id = theID;
				UpdateGui ();
		}

		public virtual void SetLvl (string txt)
		{
				lvl.text = ("LVL " + txt);
		}

		public virtual void SetCostN (string txt)
		{
				cNeu.text = (txt + " Neu");
		}

		public virtual void SetCostA (string txt)
		{
				cAlien.text = ("x " + txt);
		}

		public virtual void SetCostD (string txt)
		{
				cDM.text = ("x " + txt);
		}

		public virtual void SetTimeLeft (float time)
		{
				// Minutes are whole minutes and seconds the remainder padded to two digits, so
				// 125.7 s displays as 2:05.
				string m = Mathf.Floor (time / 60).ToString ("0");
				string s = Mathf.Floor (time % 60).ToString ("00");
				timeLeft.text = string.Format ("{0:00}:{1:00}", m, s);
		}

		public virtual void SetName (string txt)
		{
				tName.text = txt;
		}

		public virtual void SetDesc (string txt)
		{
				desc.text = txt;
		}

		public virtual void SetButton (string txt)
		{
				buttonTxt.text = txt;
		}

		public virtual void ToggleAlien (bool b)
		{
				alienObject.SetActive (b);
		}

		public virtual void ToggleDM (bool b)
		{
				dmObject.SetActive (b);
		}

		public virtual void ToggleTimer (bool b)
		{
				timerObject.SetActive (b);
		}

		public virtual void ToggleNeu (bool b)
		{
				neuObject.SetActive (b);

		}

		/// <summary>
		/// One button with three outcomes: an idle topic below max level is bought, a running topic
		/// is boosted for one energy, and a maxed topic raises the max-level message flag; a locked
		/// topic or missing save only refreshes the card.
		/// </summary>
		public virtual void ButtonBuy ()
		{
				if (sScript) { //there is a save script
						//check research is unlocked
						if (!sScript.saveTable [activeIndex].research [id].isLocked) {
								if (sScript.saveTable [activeIndex].research [id].lvl < sScript.saveTable [activeIndex].research [id].maxLvl) {

										//if timer is up, allow to restart
										if (!(sScript.saveTable [activeIndex].research [id].timeleft > 0)) {
												// Alien costs are paid from the alien total for the
												// topic's colour, falling back to the current menu
												// page when the colour is 5 or more.
												int p = menuAliensScript.pageNum;

												BigInteger playerNeu = sScript.saveTable [activeIndex].neu;
												int playerDM = sScript.saveTable [activeIndex].dm;
												if (sScript.saveTable [activeIndex].research [id].color < 5)
														p = sScript.saveTable [activeIndex].research [id].color;

												int p_Total = sScript.saveTable [activeIndex].alienTotal [p];


												//check resources && buy if player have enough
												if ((playerNeu >= adjustedN) && (p_Total >= adjustedA) && (playerDM >= adjustedD)) {
														sScript.saveTable [activeIndex].neu -= adjustedN;
														sScript.saveTable [activeIndex].stats.AddSpentNeu (adjustedN);
														sScript.saveTable [activeIndex].alienTotal [p] -= adjustedA;
														sScript.saveTable [activeIndex].stats.AddSpentAliens (adjustedA);
														sScript.saveTable [activeIndex].dm -= adjustedD;
														sScript.saveTable [activeIndex].StartResearch (id); //call research funtion!
												} else {
														// Sets the static insufficient-funds flag on
														// menuAliensScript instead of charging anything.
														menuAliensScript.isMessageIF = true; //"Insufficient Funds"
												}
										} else {
												//check energy
												if (sScript.saveTable [activeIndex].energy >= 1) {
														sScript.saveTable [activeIndex].energy -= 1;
														sScript.saveTable [activeIndex].ResearchBoost (id);
												} else {
														menuAliensScript.isMessageEnergy = true;
												}
										}	

								} else {
										menuAliensScript.isMessageMax = true;
								}
						}
				}
				// Refreshes straight away so the new level, timer or button label shows without
				// waiting for Update.
				UpdateGui ();
		}



}
