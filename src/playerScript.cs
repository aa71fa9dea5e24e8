/*
 * Runs one timed rescue session. Start tunes multipliers, durations, the chest value and the
 * capture circle from the active save slot's research, so it relies on Awake having found the
 * "Save" object and set sScript and activeIndex. Each Update counts down sessTimer and grows a
 * capture circle that one click places and the next click fires. Firing calls AoeCollect, which
 * scores aliens, applies pickups and updates neuMulti. Boost coroutines change gravity, aoeSpeed
 * and aoeMaxScale and later restore them. ButtonQuit writes the session totals back to the save
 * slot before loading the menu.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class playerScript : MonoBehaviour
{
	/// <summary>
	/// Session score: AoeCollect adds to it, Update shows it, and UpdatePlayerSave adds it to the
	/// save slot and offers it as the high score.
	/// </summary>
	public BigInteger sessNeu;
	/// <summary>
	/// Running multiplier: Start sets it to minMulti, combos in AoeCollect raise it up to maxMulti,
	/// and a ghost pickup drops it back to minMulti.
	/// </summary>
	public int neuMulti=1;
	public int maxMulti=5;
	public int minMulti=1;
	public int groupBonus=2; //extra bonus for rescuing a clump of same alien type
		
	//UI variables
	public GameObject UI_pause;
	public GameObject UI_score;
	public GameObject UI_multi;
	public GameObject UI_menu;
	public Transform UI_popup; //in game popups to explain mechanics
	RectTransform UI_menuRect;
	public GameObject UI_return;
	RectTransform UI_returnRect;
	public Transform UI_msg;
	public Text scoreText;
	public Text multiText;
	public string prevColor;
	private SpriteRenderer spriteRend;
	/// <summary>
	/// Index into the research list picked by GetLockedTopic for a research pickup to unlock; -1
	/// means no locked topic was found.
	/// </summary>
	public static int unlockID=-1;
	
	//ui animations
	bool tweenOnce = true;
	bool menuTween = true;
	
	//Power-up public variables
	public static float sessTimer=60f;
	public Transform sctObject;
	public saveScript sScript;
	public GameObject saveObject;
	public int activeIndex;
	/// <summary>
	/// -1 when none of research 4 to 8 has a level; otherwise 0 to 4, from the first of those with
	/// a level.
	/// </summary>
	public static int setColor=-1;
	public static int powerBonus=0; //the flat number of colonists worth from a power up
	public bool isEndless = false;
	public int neuCounter;
	public float timeElapsed;
	/// <summary>
	/// Flat score for each chest caught in one firing; Awake resets it and Start may raise it with
	/// research 30.
	/// </summary>
	public float chestValue=10000;
	public bool isMusic=false;
	public bool isPaused=false;
	public bool isSound=true;
	public bool isNeuDoubled=false;
	public bool isAliensDoubled=false;
	
	//black hole
	public Transform blackHoleObject;
	public static bool isBlackHole=false;
	public float bhDuration = 5;

	//aoe effects
	public bool isAoeActive = false;
	public bool isNewAoeOnCapture = false;
	/// <summary>
	/// Current scale of the capture circle; 0 while no circle is placed, and the collider radius
	/// scales with it.
	/// </summary>
	public float aoeScale;
	public float aoeMaxScale = 0.4f;
	/// <summary>
	/// origMaxScale and origAoeSpeed keep the research-adjusted values, so a boost can double them
	/// and set them back when it ends.
	/// </summary>
	public float origMaxScale;
	public float aoeSpeed = 0.5f;
	public float origAoeSpeed;
	public CircleCollider2D aoeCollider;
	public float aoeRadius;
	public Transform smokeObject;
	
	//game mods
	Vector2 origGrav;
	public float delayFinalButton;
	/// <summary>
	/// Per-color rescue counts for this session, indexed 0 yellow, 1 green, 2 purple, 3 red, 4
	/// blue, the same order as the save's alienTotal and prestige arrays.
	/// </summary>
	public static int [] colorTotals;
	/// <summary>
	/// Copies of the save slot's alien totals taken by SetLocalPlayer in Awake, before any of this
	/// session is added.
	/// </summary>
	public int oldTotalYellow;
	public int oldTotalBlue;
	public int oldTotalPurple;
	public int oldTotalRed;
	public int oldTotalGreen;
	public Transform sctPrefab;
	public Vector3 neuOffset = new Vector3(-0.5f,0.5f,0);
	public Vector3 multiOffset = new Vector3(1,0,0);
	public Vector3 comboOffset = new Vector3(1,-0.75f,0);
	public Vector3 rainbOffset = new Vector3(1,-1.25f,0);

	public GameObject spawnObject;
	/// <summary>
	/// Each boostTimer is the elapsed time of its running boost; setting it back to 0 during the
	/// boost makes the boost last a full duration again.
	/// </summary>
	public float boostTimerG=0;
	public float gravDuration = 6;
	public static bool gravBoost=false;
	public float boostTimerS=0;
	public float speedDuration = 6;
	public bool speedBoost=false;
	public float boostTimerSize=0;
	public float sizeDuration = 6;
	public bool sizeBoost=false;

	public float durationMod;
	
	//final screen
	public static bool showEnd = false;
	public string currentLevel;
	
	//GUI
	public GUISkin gSkin;
	
	//play tones
	public AudioClip clickClip;
	/// <summary>
	/// AoeCollect picks one at random on every firing, so it needs at least one clip when sound is
	/// on.
	/// </summary>
	public AudioClip [] rescueClips;

	public virtual void Awake()
	{		
		// Components are looked up once here and then used every frame by Update.
		spriteRend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		
		scoreText = (Text)UI_score.GetComponent(typeof(Text));
		multiText = (Text)UI_multi.GetComponent(typeof(Text));
		UI_returnRect = (RectTransform)UI_return.GetComponent(typeof(RectTransform));
		UI_menuRect = (RectTransform)UI_menu.GetComponent(typeof(RectTransform));
		
		// colorTotals is static, so it is rebuilt on every scene load and does not carry counts
		// from an earlier session.
		colorTotals = new int [5];
		colorTotals[0]=0;
		colorTotals[1]=0;
		colorTotals[2]=0;
		colorTotals[3]=0;
		colorTotals[4]=0;

		// sessTimer is static and keeps its value across scene loads, so the 60-second limit is
		// restored before Start adds research time.
		sessTimer = 60f;
		
		Camera.main.aspect = 250f/150f; //to fix the borders
		
		//Load save data
		saveObject = GameObject.Find("Save");
		// Start reads sScript with no null check, so the scene needs a "Save" object for the
		// session to start.
		if(saveObject)
		{
			sScript = (saveScript)saveObject.transform.GetComponent(typeof(saveScript));
			sScript.SetGainNeu(true);
			sScript.StoreSaves();
			activeIndex = PlayerPrefs.GetInt("ActiveIndex");
			SetLocalPlayer(activeIndex);
		}
		
		showEnd = false;
		
		// These assignments replace whatever offsets and chest value the inspector set.
		neuOffset.x=-0.5F;
		neuOffset.y=0.5f;
		multiOffset.x=1;
		multiOffset.y=0;
		comboOffset.x=1;
		comboOffset.y=-0.75f;
		rainbOffset.x=1;
		rainbOffset.y=-1.25f;
		chestValue=10000;
		aoeCollider = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));
		spawnObject = GameObject.Find("spawn zone");

		// A missing Music or Sound key is stored as 1 (on); a stored 0 means off.
		if(PlayerPrefs.HasKey("Music") == false)
		{
			PlayerPrefs.SetInt("Music",1);
			isMusic=true;
			AudioListener.volume = 1;
		}
		else
		{
			if(PlayerPrefs.GetInt("Music") == 0)
			{
				isMusic = false;
			}
			else
			{
				isMusic = true;
			}
		}
		
		if(PlayerPrefs.HasKey("Sound") == false)
		{
			PlayerPrefs.SetInt("Sound",1);
			isSound=true;
			AudioListener.volume = 1;
		}
		else
		{
			if(PlayerPrefs.GetInt("Sound") == 0)
			{
				isSound = false;
			}
			else
			{
				isSound = true;
			}
		}

		// With no Controls key, isNewAoeOnCapture keeps its inspector value.
		if(PlayerPrefs.HasKey("Controls"))
		{
			if(PlayerPrefs.GetInt("Controls") == 0)
			{			
				isNewAoeOnCapture=false;
			}
			else
			{
				isNewAoeOnCapture=true;
			}
		}
	}

	// Use this for initialization
	public virtual void Start()
	{
		// These flags are reset because the static ones can still hold values from the previous
		// session.
		gravBoost = false;
		speedBoost = false;
		
		isNeuDoubled = false;
		isAliensDoubled = false;
		isBlackHole = false;
		
		GetLockedTopic();
		
		if(sScript.saveTable[activeIndex].research[3].lvl>0)
		{
			groupBonus=(int)(groupBonus+sScript.saveTable[activeIndex].research[3].val);
		}
		
		// Only the first of research 4 to 8 with a level is applied; the ones after it are
		// ignored.
		setColor = -1;
		if(sScript.saveTable[activeIndex].research[4].lvl>0)
		{
			setColor = 0;
			sScript.saveTable[activeIndex].research[4].Reload();
		}
		else if(sScript.saveTable[activeIndex].research[5].lvl>0)
		{
			setColor = 1;
			sScript.saveTable[activeIndex].research[5].Reload();
		}
		else if(sScript.saveTable[activeIndex].research[6].lvl>0)
		{
			setColor = 2;
			sScript.saveTable[activeIndex].research[6].Reload();
		}
		else if(sScript.saveTable[activeIndex].research[7].lvl>0)
		{
			setColor = 3;
			sScript.saveTable[activeIndex].research[7].Reload();
		}
		else if(sScript.saveTable[activeIndex].research[8].lvl>0)
		{
			setColor = 4;
			sScript.saveTable[activeIndex].research[8].Reload();
		} 
		
		if(sScript.saveTable[activeIndex].research[27].lvl > 0) 
		{
			isNeuDoubled = true;
			sScript.saveTable[activeIndex].research[27].Reload();
		}
		if(sScript.saveTable[activeIndex].research[28].lvl > 0) 
		{
			isAliensDoubled = true;
			sScript.saveTable[activeIndex].research[28].Reload();
		}

		// The research value is a percent: with val 50, chestValue goes from 10000 to 15000.
		if(sScript.saveTable[activeIndex].research[30].lvl > 0) chestValue+=chestValue*(sScript.saveTable[activeIndex].research[30].val*0.01f);

		if(sScript.saveTable[activeIndex].research[10].lvl>0) //power up duration
		{
			// The value is also a percent: val 20 gives durationMod 0.2, so bhDuration goes from 5
			// to 6 and the 6-second boosts go to 7.2.
			durationMod = sScript.saveTable[activeIndex].research[10].val*0.01f;
			bhDuration=bhDuration+ (bhDuration*durationMod);
			gravDuration=gravDuration+(gravDuration*durationMod);
			speedDuration=speedDuration+(speedDuration*durationMod);
			sizeDuration=sizeDuration+(sizeDuration*durationMod);
		}
		
		if(sScript.saveTable[activeIndex].research[11].lvl>0) aoeMaxScale+=aoeMaxScale*(sScript.saveTable[activeIndex].research[11].val*0.01f);
		if(sScript.saveTable[activeIndex].research[12].lvl>0) aoeSpeed+=aoeSpeed*(sScript.saveTable[activeIndex].research[12].val*0.01f);
		
		if(sScript.saveTable[activeIndex].research[13].lvl>0)
		{
			sessTimer=sessTimer+sScript.saveTable[activeIndex].research[13].val; //time limit
		}
		
		powerBonus = 0;
		if(sScript.saveTable[activeIndex].research[14].lvl>0)
		{
			powerBonus = (int)sScript.saveTable[activeIndex].research[14].val;
		}
		
		if(sScript.saveTable[activeIndex].research[16].lvl>0)
		{
			maxMulti=(int)(maxMulti+sScript.saveTable[activeIndex].research[16].val); //extra x multi
		}
		
		// Example: maxMulti 5 plus a research 16 value of 2 gives 7; a research 34 value of 10
		// would make minMulti 11, which is clamped down to 7.
		minMulti=1; 
		
		if(sScript.saveTable[activeIndex].research[34].lvl>0)
		{
			minMulti=(int)(minMulti+sScript.saveTable[activeIndex].research[34].val); //starting x multi
			if(minMulti>maxMulti)minMulti=maxMulti;
		}
		
		
		neuMulti = minMulti;
		
		// These snapshots are taken after all upgrades, so boosts double the upgraded values.
		origAoeSpeed = aoeSpeed;
		origMaxScale = aoeMaxScale;

		StartCoroutine_Auto(ShowTutorial(1));
		StartCoroutine_Auto(DisplayMessage("Start!", 3, Color.green, 30, true));
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		// Both labels are rebuilt every frame, including while paused.
		scoreText.text = "Score: "+cons.BigFormat(sessNeu);
		multiText.text = "Multi: x"+neuMulti;
		
		// menuTween lets the slide-in run once per pause. Estimated time lets it animate while
		// Time.timeScale is 0.
		if(isPaused)
		{
			UI_pause.gameObject.SetActive(false);
			UI_menu.gameObject.SetActive(true);
			if(menuTween)
			{
				LeanTween.value(UI_menu, UI_menuCallback, -500, 0, 2f).setEase(LeanTweenType.easeOutElastic).setUseEstimatedTime(true);
				menuTween = false;
			}
		}
		else
		{
			UI_pause.gameObject.SetActive(true);
			UI_menu.gameObject.SetActive(false);
			menuTween = true;
		}

		// On Android the pause button stays hidden; Escape and OnApplicationPause pause the game
		// instead.
		if(Application.platform == RuntimePlatform.Android) UI_pause.gameObject.SetActive(false);
	
		// The tint only changes while no circle is placed. Speed takes priority over size, size
		// over gravity, and white means no boost.
		if(!isAoeActive)
		{
			if(speedBoost)
			{
				spriteRend.color = Color.green;
				Color temp = spriteRend.color;
				temp.a = 0.75f;
				spriteRend.color = temp;
			}
			else if(sizeBoost)
			{
				spriteRend.color = new Color(0.39f,0,1,0.75f);
			}
			else if(gravBoost)
			{
				spriteRend.color = Color.red;
				Color temp = spriteRend.color;
				temp.a = 0.75f;
				spriteRend.color = temp;
			}
			else
			{
				spriteRend.color = Color.white;
				Color temp = spriteRend.color;
				temp.a = 0.75f;
				spriteRend.color = temp;
			}
		}
		
		// If the session ends with time still on the clock (ButtonShowEnd), the return button
		// appears at once. When time runs out, the delay counts up from 0 and shows the button
		// after 2.5 seconds.
		if(showEnd)
		{
			if(sessTimer>0) delayFinalButton=2.5f;

			delayFinalButton += Time.deltaTime;
			if(delayFinalButton>=2.5f)
			{
				UI_return.gameObject.SetActive(true);
				if(tweenOnce)
				{
					LeanTween.value(UI_return, UI_returnCallback, 300, 0, 3f).setEase(LeanTweenType.easeOutElastic).setUseEstimatedTime(true);
					tweenOnce = false;
				}
			}
		}
		else
		{
			UI_return.gameObject.SetActive(false);
			delayFinalButton = 0;
		}
		
		// The timer, input and circle growth only run while the session is neither ended nor
		// paused.
		if((!showEnd)&&(!isPaused))
		{
			if(Input.GetKeyDown(KeyCode.Escape)&&!isPaused)
			{
				Time.timeScale = 0;
				isPaused=true;
			}
			
			if(sessTimer>0)
			{
				sessTimer -= Time.deltaTime;
			}
			else
			{
				// Setting showEnd makes this branch run for a single frame, so the message is
				// shown once.
				sessTimer = 0;
				showEnd = true;
				StartCoroutine_Auto(DisplayMessage("Time's Up!", 3, Color.red, 25, true));
			}
			
			Vector2 mousePos=new Vector2();
			
			// The first click places the circle and starts it growing. The second fires it where
			// it stands and then collapses it, or with isNewAoeOnCapture, at once places a new one
			// at that click.
			if(Input.GetMouseButtonDown(0))
			{
				mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				if(!isAoeActive)
				{
					transform.position = mousePos;
					isAoeActive = true;
				}
				else
				{
					isAoeActive = false;
				
					// World radius is scale times collider radius: with lossyScale.x 0.4 and
					// collider radius 1.25, aoeRadius is 0.5.
					aoeRadius = Mathf.Max(new float[] {this.aoeCollider.transform.lossyScale.x, this.aoeCollider.transform.lossyScale.x, this.aoeCollider.transform.lossyScale.x})*this.aoeCollider.radius;
			    	AoeCollect(transform.position, aoeRadius);

					aoeScale = 0;
					transform.localScale = new Vector3(0,0,1);
					
					if(isNewAoeOnCapture)
					{
						transform.position = mousePos;
						isAoeActive = true;
					}
				}
			}
			
			if(isAoeActive)
			{
				// The check comes before the increment, so the scale can pass aoeMaxScale by one
				// frame's growth. At aoeSpeed 0.5 it reaches 0.4 in about 0.8 seconds.
				if(aoeScale<=aoeMaxScale)
				{
					aoeScale += aoeSpeed*Time.deltaTime;
					transform.localScale = new Vector3(aoeScale,aoeScale,1);
				}
			}
		}
		else
		{
			// While paused or ended the circle is shown at zero scale, but isAoeActive is kept.
			aoeScale = 0;
			transform.localScale = new Vector3(0,0,1);
		}
	}
	
	public virtual void OnApplicationPause(bool pauseStatus)
	{
		// Leaving the app pauses the game unless the session has already ended.
		if(pauseStatus && !showEnd) {
			Time.timeScale = 0;
			isPaused=true;
		}
	}
	
	public virtual void AoeCollect(Vector3 center, float radius)
	{
		// Every collider overlapping the circle is handled once in the loop below, according to
		// its tag.
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll(new Vector2(center.x,center.y), radius);
		ulong neuGain = 0;
		bool isGhost=false;
		int mult=1;
		int individGain=0;
		int comboMulti=1;
		Color comboColor=new Color();
		int multiPowers=1;
		int chestCount=0;
		int yCount=0,bCount=0,pCount=0,rCount=0,gCount=0;
		
		// The rescue sound plays on every firing, even if nothing is caught.
		int soundIndex = UnityEngine.Random.Range(0, rescueClips.Length);
		if (isSound) AudioSource.PlayClipAtPoint(rescueClips[soundIndex], center);

		
		for(int i=0;i<hitColliders.Length;i++)
		{
			// Each alien is worth 1, plus groupBonus if its tag starts with "enemyGroup".
			// individGain adds this before isAliensDoubled, so doubling only changes colorTotals.
			mult=1;
			if(hitColliders[i].tag.StartsWith("enemy"))
			{
				if(hitColliders[i].tag.StartsWith("enemyGroup"))
				{
					mult+=groupBonus;
				}

				individGain+=mult; //for score text purposes
					
				if(isAliensDoubled) mult*=2;

				enemyScript Es = (enemyScript)hitColliders[i].transform.GetComponent(typeof(enemyScript));
				
				Transform cloneSmoke = (Transform)Instantiate(smokeObject,hitColliders[i].transform.position,smokeObject.rotation);
				SpriteRenderer smokeSprite = (SpriteRenderer)cloneSmoke.GetComponent(typeof(SpriteRenderer));
				Destroy(cloneSmoke.gameObject,2);
				
				if(Es.enemyColor=="yellow")
				{
					yCount++;
					// The color total grows by mult times (prestige level + 1): a plain alien at
					// prestige 2 adds 3.
					colorTotals[0] += mult*(sScript.saveTable[activeIndex].prestige[0]+1);
					// multiPowers gains 1 for each alien of a color after the first of that color.
					// comboColor ends up as the last color that did this.
					if(yCount>1)
					{
						multiPowers++;
						comboColor=Color.yellow;
					}
					smokeSprite.color=Color.yellow;
				}
				else if(Es.enemyColor=="blue")
				{
					bCount++;
					colorTotals[4] += mult*(sScript.saveTable[activeIndex].prestige[4]+1);
					if(bCount>1)
					{
						multiPowers++;
						comboColor=new Color(0,1,1,0.75f);
					}
					
					smokeSprite.color=new Color(0,1,1,0.75f);
				}
				else if(Es.enemyColor=="red")
				{
					rCount++;
					colorTotals[3] += mult*(sScript.saveTable[activeIndex].prestige[3]+1);
					if(rCount>1)
					{
						multiPowers++;
						comboColor=Color.red;
					}
					smokeSprite.color=Color.red;
				}
				else if(Es.enemyColor=="purple")
				{
					pCount++;
					colorTotals[2] += mult*(sScript.saveTable[activeIndex].prestige[2]+1);
					if(pCount>1)
					{
						multiPowers++;
						comboColor=new Color(0.39f,0,1,0.75f);
					}
					smokeSprite.color=new Color(0.39f,0,1,0.75f);
				}
				else if(Es.enemyColor=="green")
				{
					gCount++;
					colorTotals[1] += mult*(sScript.saveTable[activeIndex].prestige[1]+1);
					if(gCount>1)
					{
						multiPowers++;
						comboColor=Color.green;
					}
					smokeSprite.color=Color.green;
				}
				Es.Die();
			}
			else if(hitColliders[i].tag=="power speed")
			{
				StartCoroutine_Auto(SpeedBoost());
				Destroy(hitColliders[i].gameObject);
			}

			else if(hitColliders[i].tag=="power grav")
			{
				StartCoroutine_Auto(GravBoost());
				Destroy(hitColliders[i].gameObject);
			}
			else if(hitColliders[i].tag=="power flip")
			{
				StartCoroutine_Auto(DisplayMessage("Gravity Switch!", 3, Color.yellow, 25, true));
				
				if(spawnObject.transform.position.y>0) spawnObject.transform.position = new Vector3(spawnObject.transform.position.x, -5, spawnObject.transform.position.z);
				else spawnObject.transform.position = new Vector3(spawnObject.transform.position.x, 7, spawnObject.transform.position.z);

				Physics2D.gravity *= -1;
				// During a gravity boost the saved gravity is also flipped, so restoring it when
				// the boost ends keeps the new direction.
				if(gravBoost)origGrav=-origGrav;
				Destroy(hitColliders[i].gameObject);
			}
			else if(hitColliders[i].tag=="power ghost")
			{
				StartCoroutine_Auto(DisplayMessage("Muliplier Lost!", 3, Color.white, 20, true));
				// The ghost is applied only after this firing's score is worked out, so this
				// firing still uses the old multiplier.
				isGhost = true;
				Destroy(hitColliders[i].gameObject);
			}
			else if(hitColliders[i].tag=="power hole")
			{
				Transform cloneHole = (Transform)Instantiate(blackHoleObject,hitColliders[i].transform.position, blackHoleObject.rotation);
				StartCoroutine_Auto(BlackHole());
				Destroy(hitColliders[i].gameObject);
				Destroy(cloneHole.gameObject, bhDuration);
			}
			else if(hitColliders[i].tag=="power size")
			{
				StartCoroutine_Auto(SizeBoost());
				Destroy(hitColliders[i].gameObject);
			}
			else if(hitColliders[i].tag=="chest")
			{
				StartCoroutine_Auto(DisplayMessage("Space Cache!", 3, Color.yellow, 25, false));
				chestCount++;
				Destroy(hitColliders[i].gameObject);
			}
			else if(hitColliders[i].tag=="research")
			{
				// The unlock uses the index chosen in Start; the same index is reused if another
				// research pickup is caught later.
				if(unlockID>=0)
				{
					StartCoroutine_Auto(DisplayMessage("Research Unlocked:\n"+sScript.saveTable[activeIndex].research[unlockID].name,4,Color.magenta,25,true));
					sScript.saveTable[activeIndex].research[unlockID].isLocked=false;
				}
				else Debug.Log("unlockID = "+unlockID);
				Destroy(hitColliders[i].gameObject);
			}
			else if(hitColliders[i].tag=="power energy")
			{
				StartCoroutine_Auto(DisplayMessage("Energy!", 4, Color.yellow, 25, true));
				sScript.saveTable[activeIndex].GainEnergy(1);
				Destroy(hitColliders[i].gameObject);
			}
		}

		int multCheck=1;
		
		// Research 2's value becomes an extra factor, but only when at least one alien was caught.
		if((individGain>0)&&(sScript.saveTable[activeIndex].research[2].lvl>0)) multCheck = (int)sScript.saveTable[activeIndex].research[2].val;

		// Squaring rewards big catches: 3 aliens count as 9, while 1 stays 1.
		if(individGain>1) individGain *= individGain;

		// Catching all five colors in one firing sets the rainbow factor to 10.
		if((yCount>0)&&(bCount>0)&&(pCount>0)&&(rCount>0)&&(gCount>0)) comboMulti=10;

		// Example: two yellow and one blue, no groups, neuMulti 2: individGain 3 becomes 9,
		// multiPowers is 2, so the gain is 9*2*2*1*1 = 36, before chests add
		// chestCount*chestValue.
		neuGain = (uint)(individGain*neuMulti*multiPowers*comboMulti*multCheck);
		
		if(chestCount>0) neuGain = (ulong)(neuGain+(chestCount*chestValue));
		
		if(neuGain>0)
		{
			DisplaySCT(transform.position,neuGain.ToString(),Color.green,50);
			// The pop-up shows the gain before doubling; the score gets twice that when
			// isNeuDoubled.
			if(isNeuDoubled) sessNeu += neuGain*2;
			else sessNeu += neuGain;
		}
		
		// The multiplier only rises if it is below the cap, and then it is clamped: neuMulti 4,
		// cap 5, multiPowers 3 gives 6, clamped to 5.
		if(multiPowers>1)
		{
			if (neuMulti < maxMulti) 
			{
				neuMulti+=multiPowers-1;
				if(neuMulti>maxMulti)neuMulti=maxMulti;
			}
			DisplaySCT(transform.position,"Color}{Combo}{x"+multiPowers,comboColor,50,comboOffset);
		}
		// A rainbow adds 9 to the multiplier under the same cap and also unlocks achievement 18.
		if(comboMulti>1)
		{
			if (neuMulti < maxMulti) 
			{
				neuMulti+=comboMulti-1;
				if(neuMulti>maxMulti)neuMulti=maxMulti;
			}
			sScript.UnlockAchievement(18);
			DisplaySCT(transform.position,"RAINBOW}{COMBO!",Color.magenta,50, rainbOffset);
		}
		
		if (isGhost) neuMulti = minMulti;
	}

	/// <summary>
	/// A second pickup during the boost only resets boostTimerG and ends, so the running coroutine
	/// goes on for a full duration again. origGrav is saved before gravity is cut to a quarter.
	/// </summary>
	public virtual IEnumerator GravBoost()
	{
		float duration = gravDuration;
		if(gravBoost)
		{
			boostTimerG = 0;
		}
		else
		{
			StartCoroutine_Auto(DisplayMessage("Gravity Down!", 3, Color.red, 25, true));
			origGrav = Physics2D.gravity;
			gravBoost=true;
			Physics2D.gravity *= 0.25f;
			while(boostTimerG <= duration)
			{	
				boostTimerG += Time.deltaTime;	
				yield return null;
			}
			gravBoost=false;
			Physics2D.gravity = origGrav;
			boostTimerG = 0;
		}
	}
	
	/// <summary>
	/// Same pattern as GravBoost: the capture circle grows twice as fast from origAoeSpeed until
	/// the timer passes speedDuration, and is then set back.
	/// </summary>
	public virtual IEnumerator SpeedBoost()
	{	
		float duration = speedDuration;
		if(speedBoost)
		{
			boostTimerS = 0;
		}
		else
		{
			StartCoroutine_Auto(DisplayMessage("Speed Up!", 3, Color.green, 25, true));
			speedBoost=true;
			aoeSpeed=origAoeSpeed*2;
		
			while(boostTimerS <= duration)
			{	
				boostTimerS += Time.deltaTime;	
				yield return null;
			}
		
			speedBoost=false;
			boostTimerS = 0;
			aoeSpeed = origAoeSpeed;
		}
	}

	/// <summary>
	/// Same pattern again: the circle's size limit is doubled from origMaxScale for sizeDuration
	/// and then set back.
	/// </summary>
	public virtual IEnumerator SizeBoost()
	{	
		float duration = sizeDuration;
		if(sizeBoost)
		{
			boostTimerSize = 0;
		}
		else
		{
			StartCoroutine_Auto(DisplayMessage("Max Size Up!", 3, new Color(0.39f,0,1,0.75f), 25, true));
			sizeBoost=true;
			aoeMaxScale=origMaxScale*2;
		
			while(boostTimerSize <= duration)
			{	
				boostTimerSize += Time.deltaTime;	
				yield return null;
			}
		
			sizeBoost=false;
			boostTimerSize = 0;
			aoeMaxScale=origMaxScale;
		}
	}
	
	/// <summary>
	/// isBlackHole is static and is set for bhDuration, which is also how long AoeCollect keeps the
	/// spawned hole object alive.
	/// </summary>
	public virtual IEnumerator BlackHole()
	{	
		isBlackHole=true;
		StartCoroutine_Auto(DisplayMessage("Black Hole!", 3, Color.blue, 25, true));
		yield return new WaitForSeconds(bhDuration);
		isBlackHole=false;
	}
		
	/// <summary>
	/// The text is wrapped in braces, then a copy of sctObject is created and moved to pos.
	/// </summary>
	public virtual void DisplaySCT(Vector2 pos, string theText, Color theColor, int theSize)
	{
		theText = "{"+theText+"}";
		Transform clone = (Transform)Instantiate(sctObject, sctObject.position, sctObject.rotation);
		sct cloneScript = (sct)clone.GetComponent(typeof(sct));
		cloneScript.SetPos(pos,true);
		cloneScript.SetText(theText, theColor, theSize);
	}
	
	/// <summary>
	/// Same as the overload above, but the text is placed at pos plus theOffset, so the combo
	/// labels sit beside the score pop-up.
	/// </summary>
	public virtual void DisplaySCT(Vector2 pos, string theText, Color theColor, int theSize, Vector2 theOffset)
	{
		theText = "{"+theText+"}";
		Transform clone = (Transform)Instantiate(sctObject, sctObject.position, sctObject.rotation);
		sct cloneScript = (sct)clone.GetComponent(typeof(sct));
		cloneScript.SetPos(pos+theOffset,true);
		cloneScript.SetText(theText, theColor, theSize);
	}
	
	/// <summary>
	/// The three popups only appear for index 1 on first play. Between them it waits while
	/// Time.timeScale is below 1. The entry is marked as seen whether or not popups were shown.
	/// </summary>
	public IEnumerator ShowTutorial(int index)
	{
		if(sScript)
		{
			if((sScript.saveTable[activeIndex].tutorial[index]==0)&&(index==1))//first time active
			{
				((UI_PopUpBox)UI_popup.GetComponent(typeof(UI_PopUpBox))).ShowPopUp(Vector3.zero, "Touch the screen to deploy the rescue device.\n\nTouch a second time to rescue any colonists underneath.\n\nThe more you can catch at once, the greater the neu reward will be.");
				while(Time.timeScale<1) yield return null;
				((UI_PopUpBox)UI_popup.GetComponent(typeof(UI_PopUpBox))).ShowPopUp(Vector3.zero, "Catching many of the same alien type at once will increase the neu multiplier.\n\nDon't worry about missing aliens, you can always rescue them later.");
				while(Time.timeScale<1) yield return null;
				((UI_PopUpBox)UI_popup.GetComponent(typeof(UI_PopUpBox))).ShowPopUp(Vector3.zero, "If you happen to catch a powerup, something interesting will happen!\n\n\n\nBeware of ghosts!\nThey can steal your multi!");
			}
			sScript.saveTable[activeIndex].tutorial[index]=1;
		}
	}
	
	/// <summary>
	/// Picks the topic to unlock: the first locked one among 0 to 3, else 9, 16 or 32 in that
	/// order, else a random locked topic from index 4 up. It stays -1 if nothing is locked.
	/// </summary>
	public virtual void GetLockedTopic()
	{
		List<Topic> tempList = sScript.saveTable[activeIndex].research;
		unlockID = -1;
		
		for(int i=0;i<4;i++)
		{
			if(tempList[i].isLocked)
			{
				unlockID=i;
				return;
			}
		}
		
		if(tempList[9].isLocked) unlockID=9;
		else if(tempList[16].isLocked) unlockID=16;
		else if(tempList[32].isLocked) unlockID=32;
		else
		{
			List<int> tempID = new List<int>();
			for(int i=4;i<tempList.Count;i++)
			{
				if(tempList[i].isLocked) tempID.Add(i);
			}
			
			if(tempID.Count<=0) return;
			
			int rand = UnityEngine.Random.Range(0,tempID.Count);
			unlockID = tempID[rand];	
		}
	}
	
	/// <summary>
	/// Toggles pause by freezing or restoring Time.timeScale; it does nothing once the session has
	/// ended.
	/// </summary>
	public virtual void ButtonPause()
	{
		if(!showEnd)
		{
			if (isSound) AudioSource.PlayClipAtPoint(clickClip, transform.position);
			
			if(!isPaused)
			{
				Time.timeScale = 0;
				isPaused = true;
			}
			else
			{
				Time.timeScale = 1f;
				isPaused = false;
			}
		}
	}
	
	/// <summary>
	/// Ends the session early and unpauses, so Update shows the return button at once.
	/// </summary>
	public virtual void ButtonShowEnd()
	{
		if (isSound) AudioSource.PlayClipAtPoint(clickClip, transform.position);
		showEnd = true;
		Time.timeScale = 1f;
		isPaused = false;
	}
	
	public virtual void ButtonQuit()
	{
		if (isSound) AudioSource.PlayClipAtPoint(clickClip, transform.position);
		// Gravity flips and boosts change the global Physics2D.gravity, so it is restored before
		// leaving the scene.
		Physics2D.gravity = cons.origGravity;
		UpdatePlayerSave();
		Application.LoadLevel("menuMain");
	}
	
	/// <summary>
	/// The alienTotal order here matches colorTotals: 0 yellow, 1 green, 2 purple, 3 red, 4 blue.
	/// </summary>
	public virtual void SetLocalPlayer(int i)
	{
		oldTotalYellow = sScript.saveTable[i].alienTotal[0];
		oldTotalGreen = sScript.saveTable[i].alienTotal[1];
		oldTotalPurple = sScript.saveTable[i].alienTotal[2];
		oldTotalRed = sScript.saveTable[i].alienTotal[3];
		oldTotalBlue = sScript.saveTable[i].alienTotal[4];
	}

	public virtual void UpdatePlayerSave()
	{
		// Each color's session count is added to the same index in the save, followed by the
		// score, a game played and a high-score check.
		for(int j=0;j<5;j++)
		{
			sScript.saveTable[activeIndex].GainAliens(j,colorTotals[j]);
		}
		
		sScript.saveTable[activeIndex].GainNeu(sessNeu);
		sScript.saveTable[activeIndex].stats.AddTotalGames(1);
		sScript.saveTable[activeIndex].stats.SetHighScore(sessNeu);
	}
	
	public IEnumerator DisplayMessage(string msg, float duration, Color color, int fSize, bool isUrgent)
	{
		// A non-urgent message waits until no object tagged "Message" exists. Every message then
		// waits until Time.timeScale is back to 1.
		if(!isUrgent)
		{
			while(GameObject.FindWithTag("Message")!=null) yield return null;
		}
		
		while(Time.timeScale<1) yield return null;

		Transform clone = (Transform)Instantiate(UI_msg, UI_msg.position, UI_msg.rotation);
		UI_textMsg cScript = (UI_textMsg)clone.GetComponent(typeof(UI_textMsg));
		cScript.SetText(msg, duration, color, fSize);
	}

	/// <summary>
	/// LeanTween passes in the tweened value: the return button's y goes from 300 to 0.
	/// </summary>
	public void UI_returnCallback(float val)
	{
		UI_returnRect.anchoredPosition = new Vector2(UI_returnRect.anchoredPosition.x, val);
	}
	
	/// <summary>
	/// The pause menu's x goes from -500 to 0 as LeanTween calls this.
	/// </summary>
	public void UI_menuCallback(float val)
	{
		UI_menuRect.anchoredPosition = new Vector2(val,UI_menuRect.anchoredPosition.y);
	}
}
