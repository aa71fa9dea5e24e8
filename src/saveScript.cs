/*
 * Keeps the list of save slots alive across scene loads. It restores the list at startup from a
 * Base64 string in PlayerPrefs and writes it back with BinaryFormatter whenever a slot is added or
 * removed. Once SetPlayer picks a slot and gainNeu is on, Update drives that slot each frame: it
 * clamps colony counts, ticks income and research once per second, counts down the cooldown and
 * auto timers, and checks achievements. GetAutoResults grants a reward when the auto timer runs
 * out, and PauseTicks replays the seconds missed while the app was paused. Every popup coroutine
 * waits until no object tagged "Achievement" exists before spawning its prefab, and all per-tick
 * work indexes saveTable by activeIndex.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class saveScript : MonoBehaviour {
	/// <summary>
	/// Order matters here, because activeIndex and the "ActiveIndex" pref store a position in this
	/// list, not a name.
	/// </summary>
	public	List<SaveFile>	saveTable;
	public Image fader;
	public Transform achPrefab;
	public Transform autoPrefab;
	/// <summary>
	/// When true, Start skips the fade sequence and goes straight to the scene check.
	/// </summary>
	public bool skipSplash;
	[HideInInspector]
	public	int	neuAdd;
	[HideInInspector]
	public bool gainNeu;
	[HideInInspector]
	public bool isAutoRunning;
	[HideInInspector]
	public float timer;
	[HideInInspector]
	public int activeIndex;
	[HideInInspector]
	public float pauseStart;	//Realtime when game paused
	public saveScript(){
		// Gives saveTable an empty list, so Start's loop and NewSave work when no save string is
		// stored.
		saveTable = new List<SaveFile>();
	}
	public void Awake(){
		// Keeps this object, and the loaded saves, when the splash scene loads the menu scene.
		DontDestroyOnLoad(transform.gameObject);
	}
	public IEnumerator Start(){
		string data = PlayerPrefs.GetString("SaveTable");
		// A missing or empty string leaves the existing list in place.
		if(!string.IsNullOrEmpty(data)){
			saveTable = (List<SaveFile>)BinaryDeserialize(data);
		}
		// Runs on every slot after loading, before any slot is made active.
		foreach (SaveFile s in saveTable){
			s.UpdateLists();
		}
		
		if (!skipSplash){
			if(fader){
				// The splash starts at alpha 0, fades to 1 over 2 s, holds for 2 s (the 4 s wait
				// covers the fade plus the hold), then fades out over 2 s, about 6 s in all.
				Color c;
				c = fader.color;
				c.a = 0;
				fader.color = c;
				StartCoroutine(Fade(2f, 1));	//fade in
				yield return new WaitForSeconds(4);
				StartCoroutine(Fade(2f, 0));	//fade out
				yield return new WaitForSeconds(2);
			}
		}
		// Only the splash scene moves on to "menuLoad". In any other scene Start ends here.
		if(Application.loadedLevelName == "splash")
					Application.LoadLevel("menuLoad");
	}
	public void Update(){
		// Runs even while gainNeu is off, so the first tick after simulation is enabled can fire
		// at once.
		timer += Time.deltaTime;
		if(gainNeu){
			// Caps colony entries 0–6 at 300 and entry 7 at 1 on every frame, before NpsCalc reads
			// them.
			for(int t=0; t < 7; t++){
				if(saveTable[activeIndex].colony[t] > 300){
					saveTable[activeIndex].colony[t] = 300;
				}
			}
			if(saveTable[activeIndex].colony[7] > 1){
					saveTable[activeIndex].colony[7] = 1;
				}
			saveTable[activeIndex].NpsCalc();
			// At most one tick per frame: a single 2.5 s frame still yields one tick.
			if(timer >= 1){
				saveTable[activeIndex].NeuTick();
				saveTable[activeIndex].ResearchTick();
				CheckAchievements();
				timer	=	0;
			}
			if(saveTable[activeIndex].cdTimer > 0){
				saveTable[activeIndex].cdTimer = saveTable[activeIndex].cdTimer - Time.deltaTime;
			} else {
				saveTable[activeIndex].cdTimer = 0;
			}
			// Tracing a run-out: with 0.01 left and a 0.016 s frame, the timer reaches -0.006 and
			// the flag stays set. On the next frame the timer is reset to 0, the flag clears and
			// the rewards are rolled.
			if(saveTable[activeIndex].autoTimer > 0){
				saveTable[activeIndex].autoTimer = saveTable[activeIndex].autoTimer - Time.deltaTime;
				isAutoRunning = true;
			} else {
				saveTable[activeIndex].autoTimer = 0;
				if(isAutoRunning){
					isAutoRunning = false;
					StartCoroutine(GetAutoResults());
				}
			}
		}
	}
	
	//Android current should have this - will call the PauseTicks methods with the elapsedTime as input.
	public void OnApplicationPause(bool paused){
		// Ignores pause events during the first second after launch and while simulation is off. A
		// pause records the real time, and a resume passes the gap to PauseTicks.
		if (Time.realtimeSinceStartup > 1){
		if(gainNeu){
			if(paused)
				pauseStart = Time.realtimeSinceStartup;
			else
				StartCoroutine(PauseTicks(Time.realtimeSinceStartup-pauseStart));
			}
		}
	}
	
	public IEnumerator PauseTicks(float elapsedTime){	//fills in everything missed while the app was closed or from other times when this is needed.
		// Truncates the gap to whole seconds, so 3.9 s becomes 3 ticks. The replay and popup only
		// run for more than one tick.
		int	totalTicks	=	(int)elapsedTime;
		
		// Stays null unless the replay branch runs, and it is only read inside that branch.
		BigInteger totalNeu = null;
		int[] totalAliens	=	new int[5];
		string[] aStrings = new string[5];
		Debug.Log(totalTicks);
		if(totalTicks > 1){
		totalNeu = 0;
		for(int i = 0; i < totalTicks; i++){
			saveTable[activeIndex].GainNeu(saveTable[activeIndex].nps);
			totalNeu += saveTable[activeIndex].nps;
			if(saveTable[activeIndex].research[19].lvl > 0){	//Exo-Biosphere
				// For example, colony[2] = 50 gives 50/10 * 0.01 = 0.05, a 5% chance per replayed
				// tick.
				float sChance = System.Convert.ToSingle(saveTable[activeIndex].colony[2])/10 * .01f;	//synth colony type, 1% chance per synth per tick
				if(Random.value <= sChance)
				{
					// The integer Range excludes its maximum, so the color is 0–4, matching the
					// five totals.
					int theColor = Random.Range(0,5);
					saveTable[activeIndex].GainAliens(theColor,1);
					totalAliens[theColor]++;
				}
			}
			saveTable[activeIndex].ResearchTick();
			// Unlike Update, the replay steps the timers by whole seconds and floors a running
			// timer at 1, so catch-up never finishes a cooldown or auto run. For example,
			// autoTimer 5 with 20 ticks away ends at 1, and Update then runs it out live and fires
			// GetAutoResults.
			if(saveTable[activeIndex].cdTimer > 0){
				saveTable[activeIndex].cdTimer = saveTable[activeIndex].cdTimer - 1;
				if(saveTable[activeIndex].cdTimer < 1)
					saveTable[activeIndex].cdTimer = 1;
			} else {
				saveTable[activeIndex].cdTimer = 0; 
			}
			if(saveTable[activeIndex].autoTimer > 0){
				saveTable[activeIndex].autoTimer = saveTable[activeIndex].autoTimer - 1;
				isAutoRunning = true;
				if(saveTable[activeIndex].autoTimer < 1)
					saveTable[activeIndex].autoTimer = 1;
			} else {
				saveTable[activeIndex].autoTimer = 0; 
				if(isAutoRunning)
					isAutoRunning = false;
			}
			saveTable[activeIndex].stats.AddTotalTicks(1);
		}
		for(int j = 0; j < 5; j++){
			aStrings[j] = cons.IntFormat(totalAliens[j]);
		}
		// The away summary waits until any achievement popup is gone.
		while(GameObject.FindWithTag("Achievement") != null)
			yield return null;
		Transform clone;
		clone = Instantiate(autoPrefab, autoPrefab.position, autoPrefab.rotation) as Transform;
		UI_auto cScript = clone.GetComponent(typeof(UI_auto)) as UI_auto;
		cScript.SetText(cons.BigFormat(totalNeu), aStrings);
		cScript.SetTitle("While you were away...");
		}
	}
	
	public void StoreSaves(){
		// Serializes the whole list and stores it as Base64 under the same "SaveTable" key that
		// Start reads.
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream str = new MemoryStream();
		bf.Serialize(str, saveTable);
		PlayerPrefs.SetString("SaveTable",System.Convert.ToBase64String(str.GetBuffer()));
		PlayerPrefs.Save();
	}
	
	public void NewSave(string newName){
		// Names are unique. A duplicate leaves the table unchanged and only logs. A new slot gets
		// InitLists rather than UpdateLists and is written out at once.
		bool foundName = false;
		foreach (SaveFile s in saveTable){
			if (s.name == newName){
				foundName = true;
				break;
			}
		}
		if(!foundName){
			SaveFile	temp = new SaveFile();
			temp.name = newName;
			temp.InitLists();
			saveTable.Add(temp);
			Debug.Log(newName+" added");
			StoreSaves();
			PlayerPrefs.Save();
		} else {
			Debug.Log("Name not added, already exists.");
		}
	}
	
	public void ListNames(){
		foreach (SaveFile s in saveTable){
			Debug.Log(s.name);
		}
	}
	
	public void DeleteFile(string theName){
		int	i = 0;
		// Removes the first slot with the matching name. The return right after the removal keeps
		// the enumerator from advancing over the changed list.
		foreach (SaveFile s in saveTable){
			if (s.name == theName){
				saveTable.RemoveAt(i);
				StoreSaves();
				PlayerPrefs.Save();
				return;
			}
			i++;
		}
		Debug.Log("Name not found");
	}
	
	public void SetPlayer(string theName){
		int	i = 0;
		foreach (SaveFile s in saveTable){
			// Stores the position both in the field and in the "ActiveIndex" pref. An unknown name
			// leaves activeIndex unchanged.
			if (s.name == theName){
				PlayerPrefs.SetInt("ActiveIndex",i);
				activeIndex	=	i;
				s.UpdateTopics();
				return;
			}
			i++;
		}
		Debug.Log("Name not found");
	}
	
	public void SetGainNeu(bool b){
		gainNeu	=	b;
	}
	
	public IEnumerator Fade(float time, float targetAlpha){
		// Lerps from the fader's current alpha to the target as t goes from 0 to 1 in steps of
		// deltaTime/time, so time is the duration in seconds. The last block sets the exact target
		// because t overshoots 1. Without a fader, the coroutine still waits out the duration.
		float currentAlpha = 0;
			float t	= 0f;
		if(fader){
			currentAlpha = fader.color.a;
		}
		
		while (t <= 1.0f)
		{
			if(fader){
			var newAlpha	= Mathf.Lerp(currentAlpha, targetAlpha, t);
				var newColor	= fader.color;
				newColor.a		= newAlpha;
				
				fader.color	= newColor;
			}
			t += Time.deltaTime / time;
			yield return null;
		}
		if(fader){
			var newAlpha	= targetAlpha;
			var newColor	= fader.color;
			newColor.a		= newAlpha;
			
			fader.color	= newColor;
		}
	}
	
	public static object BinaryDeserialize(string input) {
      // Reverses StoreSaves by decoding the Base64 and deserializing with MyBinder as the binder.
      // The caller casts the result.
      byte[] b = System.Convert.FromBase64String(input);
      System.IO.MemoryStream stream = new System.IO.MemoryStream(b);
      stream.Seek(0, System.IO.SeekOrigin.Begin);
      BinaryFormatter formatter = new BinaryFormatter();
	  formatter.Binder = new MyBinder();
      return formatter.Deserialize(stream);
	}
	
	public void CheckAchievements(){
		// Only locked entries are tested. Index 18 has no condition, so it is never unlocked here,
		// and index 42 needs rank to be exactly 8.
		for(int i = 0; i < cons.totalAchieve; i++){
			if(saveTable[activeIndex].achieve[i].isLocked){//must make sure achievements are lower in the count to work right
				bool shouldUnlock = false;
				if(i == 0 && saveTable[activeIndex].stats.totalNeu >= 10000)
					shouldUnlock = true;
				if(i == 1 && saveTable[activeIndex].stats.totalNeu >= 100000)
					shouldUnlock = true;
				if(i == 2 && saveTable[activeIndex].stats.totalNeu >= 500000)
					shouldUnlock = true;
				if(i == 3 && saveTable[activeIndex].stats.totalNeu >= 1000000)
					shouldUnlock = true;
				if(i == 4 && saveTable[activeIndex].stats.totalNeu >= new BigInteger("500000000"))
					shouldUnlock = true;
				if(i == 5 && saveTable[activeIndex].stats.totalNeu >= new BigInteger("1000000000"))
					shouldUnlock = true;
				// 1000000000000 is beyond int range, so this threshold is given as a string.
				if(i == 6 && saveTable[activeIndex].stats.totalNeu >= new BigInteger("1000000000000"))
					shouldUnlock = true;
				if(i == 7 && saveTable[activeIndex].stats.totalAliens >= 1000)
					shouldUnlock	= true;
				if(i == 8 && saveTable[activeIndex].stats.totalAliens >= 10000)
					shouldUnlock	= true;
				if(i == 9 && saveTable[activeIndex].stats.totalAliens >= 50000)
					shouldUnlock	= true;
				if(i == 10 && saveTable[activeIndex].stats.highScore >= 10000)
					shouldUnlock	= true;
				if(i == 11 && saveTable[activeIndex].stats.highScore >= 50000)
					shouldUnlock	= true;
				if(i == 12 && saveTable[activeIndex].stats.highScore >= 100000)
					shouldUnlock	= true;
				if(i == 13 && saveTable[activeIndex].stats.totalGames >= 1)
					shouldUnlock	= true;
				if(i == 14 && saveTable[activeIndex].stats.totalGames >= 50)
					shouldUnlock	= true;
				if(i == 15 && saveTable[activeIndex].stats.totalGames >= 100)
					shouldUnlock	= true;
				if(i == 16 && saveTable[activeIndex].stats.totalGames >= 500)
					shouldUnlock	= true;
				if(i == 17 && saveTable[activeIndex].stats.totalGames >= 1000)
					shouldUnlock	= true;
				//nothing for 18
				if(i == 19 && saveTable[activeIndex].GetTotalResearch() >= 1)
					shouldUnlock	= true;
				if(i == 20 && saveTable[activeIndex].GetTotalResearch() >= 10)
					shouldUnlock	= true;
				if(i == 21 && saveTable[activeIndex].GetTotalResearch() >= 25)
					shouldUnlock	= true;
				if(i == 22 && saveTable[activeIndex].GetTotalResearch() >= 50)
					shouldUnlock	= true;
				if(i == 23 && saveTable[activeIndex].GetTotalResearch() >= 100)
					shouldUnlock	= true;
				if(i == 24 && saveTable[activeIndex].GetTotalResearch() >= 1000)
					shouldUnlock	= true;
				if(i == 25 && saveTable[activeIndex].stats.totalCol >= 1)
					shouldUnlock	= true;
				if(i == 26 && saveTable[activeIndex].stats.totalCol >= 100)
					shouldUnlock	= true;
				if(i == 27 && saveTable[activeIndex].stats.totalCol >= 1000)
					shouldUnlock	= true;
				if(i == 28 && saveTable[activeIndex].stats.totalCol >= 10000)
					shouldUnlock	= true;
				if(i == 29 && saveTable[activeIndex].GetHighestColonyType() >= 9)
					shouldUnlock	= true;
				if(i == 30 && saveTable[activeIndex].stats.totalClones >= 1)
					shouldUnlock	= true;
				if(i == 31 && saveTable[activeIndex].stats.totalClones >= 100)
					shouldUnlock	= true;
				if(i == 32 && saveTable[activeIndex].stats.totalClones >= 1000)
					shouldUnlock	= true;
				if(i == 33 && saveTable[activeIndex].stats.totalTicks >= 1000)
					shouldUnlock	= true;
				if(i == 34 && saveTable[activeIndex].stats.totalTicks >= 10000)
					shouldUnlock	= true;
				if(i == 35 && saveTable[activeIndex].stats.totalTicks >= 50000)
					shouldUnlock	= true;
				if(i == 36 && saveTable[activeIndex].stats.totalTicks >= 100000)
					shouldUnlock	= true;
				if(i == 37 && saveTable[activeIndex].stats.totalTicks >= 500000)
					shouldUnlock	= true;
				if(i == 38 && saveTable[activeIndex].stats.totalTicks >= 1000000)
					shouldUnlock	= true;
				if(i == 39 && saveTable[activeIndex].stats.totalShifts >= 1)
					shouldUnlock	= true;
				if(i == 40 && saveTable[activeIndex].stats.totalShifts >= 10)
					shouldUnlock	= true;
				if(i == 41 && saveTable[activeIndex].stats.totalShifts >= 100)
					shouldUnlock	= true;
				
				if(i == 42 && saveTable[activeIndex].rank == 8)
					shouldUnlock	= true;
				if (shouldUnlock)
					UnlockAchievement(i);
			}
		}
	}
	
	public void UnlockAchievement(int id){
		// The lock check prevents a second unlock. Each unlock grants 1 energy and queues a popup.
		if(saveTable[activeIndex].achieve[id].isLocked){
			saveTable[activeIndex].achieve[id].isLocked	=	false;
			saveTable[activeIndex].GainEnergy(1);
			StartCoroutine(ShowAchievement(id));
		}
	}
	
	public IEnumerator ShowAchievement(int id){
		// Polls every frame until no tagged popup remains, then shows this achievement's name and
		// description.
		while(GameObject.FindWithTag("Achievement") != null)
			yield return null;
		Transform clone;
		clone = Instantiate(achPrefab, achPrefab.position, achPrefab.rotation) as Transform;
		UI_ach cScript = clone.GetComponent(typeof(UI_ach)) as UI_ach;
		cScript.SetText(saveTable[activeIndex].achieve[id].name, saveTable[activeIndex].achieve[id].description);
	}
	
	public IEnumerator GetAutoResults(){
		// Rolls a reward for a finished auto run, grants it immediately, then shows it in the auto
		// popup.
		BigInteger neuGained = 0;
		int[] aGained			=	new int[5];
		string[] aStrings = new string[5];
		int eGained		=	0;
		aGained			=	new int[5];
		int minNeu		=	3000;
		int maxNeu		=	5000;
		int minA		=	8;
		int maxA		=	30;
		int setColor 	=	-1;
		int maxMulti 	=	5;											//Maximum Multiplier base. Later raised with research.
		bool isNeuDoubled	=	false;
		bool isAliensDoubled	=	false;
		// Only the first owned primer, checked from red to violet, applies, and only that one has
		// Reload called.
		if(saveTable[activeIndex].research[4].lvl > 0){//red color primers
			setColor					=	0;
			saveTable[activeIndex].research[4].Reload();
		} else 
		if(saveTable[activeIndex].research[5].lvl > 0){//blue color primers
			setColor					=	1;
			saveTable[activeIndex].research[5].Reload();
		} else 
		if(saveTable[activeIndex].research[6].lvl > 0){//green color primers
			setColor					=	2;
			saveTable[activeIndex].research[6].Reload();
		} else 
		if(saveTable[activeIndex].research[7].lvl > 0){//yellow color primers
			setColor					=	3;
			saveTable[activeIndex].research[7].Reload();
		} else 
		if(saveTable[activeIndex].research[8].lvl > 0){//violet color primers
			setColor					=	4;
			saveTable[activeIndex].research[8].Reload();
		}
		if(saveTable[activeIndex].research[27].lvl > 0){//2x50NEU
			isNeuDoubled				=	true;
			saveTable[activeIndex].research[27].Reload();
		}
		if(saveTable[activeIndex].research[28].lvl > 0){//2x50 aliens
			isAliensDoubled				=	true;
			saveTable[activeIndex].research[28].Reload();
		}
		if(saveTable[activeIndex].research[16].lvl > 0){//extraMulti
			maxMulti					=	(int)(maxMulti+saveTable[activeIndex].research[16].val);
		}
		
		if(saveTable[activeIndex].research[32].lvl > 0){//Extra Aliens
			minA						=	(int)(minA + saveTable[activeIndex].research[32].val);
			maxA						=	(int)(maxA + saveTable[activeIndex].research[32].val);
		}
		// The integer Range excludes its maximum: with the base multiplier 5, the roll is
		// 15000–24999. Research 31 then adds val percent (val 20 on 20000 adds 4000), and doubling
		// comes after that.
		neuGained	=	new BigInteger((Random.Range(minNeu*maxMulti,maxNeu*maxMulti)).ToString());
		if(saveTable[activeIndex].research[31].lvl > 0){//Stm Pwr Plnt
			print("base neu gain = "+neuGained);
			float addedNeu = BigInteger.ToUInt64(neuGained) * (saveTable[activeIndex].research[31].val * 0.01f);
			print(addedNeu);
			neuGained += (int)addedNeu;
		}
		if(isNeuDoubled)								//2x50NEU
			neuGained	*=	2;
		saveTable[activeIndex].GainNeu(neuGained);
		for(int n = 0; n < 5; n++){
			int i = (setColor >= 0) ? (setColor + 1 + n) % 5 : n;	//a set color comes last, after all its rolls are added
			int rand = Random.Range(minA,maxA);//Giving between 8 and 30 aliens a tick
			if(isAliensDoubled)//2x50 aliens
				rand	*=	2;
			// With a set color, all five rolls pile into that color and the others stay 0. For
			// setColor 2 the order is 3, 4, 0, 1, 2, so color 2 gets its prestige multiplier and
			// its grant only on the last pass, after every roll has been added.
			if(setColor >= 0){
				if(i != setColor) aGained[i] = 0;
				aGained[setColor] += rand;
			} else {
				aGained[i] = rand;
			}
			// Prestige level p multiplies the count by p + 1, so level 2 triples it.
			if(saveTable[activeIndex].prestige[i] > 0)
					aGained[i] = aGained[i] * (saveTable[activeIndex].prestige[i] + 1);
			aStrings[i] = cons.IntFormat(aGained[i]);
			if(aGained[i] > 0)
				saveTable[activeIndex].GainAliens(i,aGained[i]);
		}
		
		while(GameObject.FindWithTag("Achievement") != null)//waits till there's no pop up messages
			yield return null;
		Transform clone;
		clone = Instantiate(autoPrefab, autoPrefab.position, autoPrefab.rotation) as Transform;
		UI_auto cScript = clone.GetComponent(typeof(UI_auto)) as UI_auto;
		cScript.SetText(cons.BigFormat(neuGained),aStrings);
		// The chance is val percent, so val 25 gives a 25% chance of one energy. The popup's
		// energy text is set only when this research is owned.
		if(saveTable[activeIndex].research[35].lvl > 0){//energy primers
			float chance	=	Random.value;//0 to 1.0
			if(chance < saveTable[activeIndex].research[35].val * .01f){
				eGained++;
			}
			if(eGained > 0)
				saveTable[activeIndex].GainEnergy(eGained);
			cScript.SetEnergy(eGained.ToString());
		}
	}
}
