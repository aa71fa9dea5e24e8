/*
 * Describes one research topic as a serializable record. An id selects one of a fixed set of
 * presets in SetTopic, which fills in the display name, level cap, base amounts, factors, colour
 * index, research duration and a description built from the current level. Level-dependent values
 * are derived from lvl, so LevelUp raises lvl first and then re-runs SetTopic to rebuild them.
 * Reload only returns lvl and the lock to their starting state; the derived fields keep their old
 * values until SetTopic runs again.
 */
using UnityEngine;

[System.Serializable]
public class Topic
{
	/// <summary>
	/// Selects the preset in SetTopic, which has cases 0 to 39.
	/// </summary>
	public int id;
	public string name;
	/// <summary>
	/// Starts at 0. Every case of SetTopic derives val, totalTime and the description from it, so
	/// change it through LevelUp, or follow any direct change with SetTopic(id).
	/// </summary>
	public int lvl;
	/// <summary>
	/// SetTopic appends the next-level preview to the description whenever lvl differs from this
	/// value.
	/// </summary>
	public int maxLvl;
	/// <summary>
	/// cNeu, cAlien and cDM and their m counterparts are stored per topic. Inside SetTopic, only
	/// mAlien takes part in a calculation, where it scales totalTime; the others are just held.
	/// </summary>
	public BigInteger cNeu;
	public float mNeu;
	public int cAlien;
	public float mAlien;
	public int cDM;
	public float mDM;
	/// <summary>
	/// Set to true by both constructors and by Reload; no method in this class sets it to false.
	/// </summary>
	public bool isLocked;
	/// <summary>
	/// Set to 0 by LevelUp and kept no larger than totalTime by the clamp at the end of SetTopic.
	/// </summary>
	public float timeleft;
	public float totalTime;
	public string description;
	/// <summary>
	/// Level-derived effect amount. It is a float because some topics use fractions, e.g. id 17 at
	/// lvl 3 gives 1.5.
	/// </summary>
	public float val;
	/// <summary>
	/// Small colour index, 5 unless the chosen case picks another.
	/// </summary>
	public int color;
	
	/// <summary>
	/// Leaves name and description empty and does not call SetTopic. With lvl 0, cAlien 1 and
	/// mAlien 1, totalTime works out to (0 + 1) * 60 * 1 * 1 = 60.
	/// </summary>
	public Topic()  
	{
		isLocked = true;
		id = 0;
		name = "";
		lvl = 0;
		maxLvl = 1;
		cNeu = 10000;
		mNeu = 1;
		cAlien = 1;
		mAlien = 1;
		cDM = 0;
		mDM = 1;
		isLocked = true;
		timeleft = 0;
		description = "";
		val = lvl;
		totalTime = (lvl + 1) * 60 * cAlien * mAlien;
		color = 5;
	}
	
	/// <summary>
	/// Writes the same defaults as the parameterless constructor before calling SetTopic. Any
	/// m-prefixed factor that the chosen case doesn't assign therefore stays at 1, and isLocked
	/// stays true.
	/// </summary>
	public Topic(int theID)
	{
		isLocked = true;
		id = theID;
		name = "";
		lvl = 0;
		maxLvl = 1;
		cNeu = 10000;
		mNeu = 1;
		cAlien = 1;
		mAlien = 1;
		cDM = 0;
		mDM = 1;
		isLocked = true;
		timeleft = 0;
		description = "";
		val = lvl;
		totalTime = (lvl + 1) * 60 * cAlien * mAlien;
		color = 5;
		SetTopic(theID);
	}
	
	/// <summary>
	/// Overwrites the preset fields for theID using the current lvl and mAlien. Fields that a case
	/// doesn't assign keep whatever they already held. An id with no matching case changes only
	/// color, which becomes 5.
	/// </summary>
	public virtual void SetTopic(int theID)
	{
		// Reset first so that every preset not picking its own colour ends up with 5.
		color = 5;
		switch(theID)
		{
			case 0:
				name = "Cloning";
				maxLvl = 1;
				cNeu = 10000;
				cAlien = 1;
				cDM = 0;
				val = lvl;
				// This case doesn't assign mAlien, so it keeps its previous value (1 after either
				// constructor), and the time becomes (lvl + 1) * 60.
				totalTime = (lvl + 1) * 60 * mAlien;
				description = "Allows instant creation of citizens, at the cost of Neu."; 
				break;
				
			case 1:
				name = "Igloo Furnishings";
				maxLvl = 20;
				cNeu = 10000;
				cAlien = 1;
				cDM = 0;
				// Example: at lvl 3, val is 6, totalTime is 4 * 60 * 1 = 240 with the default
				// mAlien, and the preview shows (3 + 1) * 2 = 8.
				val = lvl * 2;
				totalTime = (lvl + 1) * 60 * mAlien;
				description = "Igloos will generate " + val + " more base neu.";
				// The preview recomputes the next amount from lvl + 1 rather than adjusting val.
				if (lvl != maxLvl) description += "\n[ Next Level: " + ((lvl + 1) * 2) + " ]";
				color = 4;
				break;
				
			case 2:
				name = "Salvation Compensation";
				maxLvl = 9999;
				cNeu = 10000;
				cAlien = 1;
				cDM = 0;
				val = lvl * 10;
				// This time doesn't use mAlien, so lvl 4 gives (4 + 1) * 10 = 50 seconds.
				totalTime = (lvl + 1) * 10; 
				description = "Saving colonists gives " + val + " more neu.";
				if (lvl != maxLvl) description += "\n[ Next Level: " + ((lvl + 1) * 10) + " ]";
				color = 1;
				break;
				
			case 3:
				name = "Family Values";
				maxLvl = 7;
				cNeu = 50000;
				mNeu = 3;
				cAlien = 11;
				mAlien = 3;
				cDM = 0;
				val = lvl;
				// Uses 30 per level instead of 60: at lvl 2 the time is (2 + 1) * 30 * 3 = 270.
				totalTime = (lvl + 1) * 30 * mAlien; 
				description = "Increases the family size by " + val + ".";
				if (lvl != maxLvl) description += "\n[ Next Level: " + (val + 1) + " ]";
				color = 2;
				break;
				
			case 4:
				// Ids 4 to 8 share one shape: a single level, cAlien 0, val 1 and a fixed
				// 10-second time. They differ only in name, text and colour.
				name = "Fellow Yellow (1 Shot)";
				maxLvl = 1;
				cNeu = 1000000;
				cAlien = 0;
				cDM = 0;
				val = 1;
				totalTime = 10; 
				description = "You will only find yellow colonists for 1 mission.";
				color = 0;
				break;
				
			case 5:
				name = "Green Stream (1 Shot)";
				maxLvl = 1;
				cNeu = 1000000;
				cAlien = 0;
				cDM = 0;
				val = 1;
				totalTime = 10; 
				description = "You will only find green colonists for 1 mission.";
				color = 1;
				break;
				
			case 6:
				name = "Rent-A-Magenta (1 Shot)";
				maxLvl = 1;
				cNeu = 1000000;
				cAlien = 0;
				cDM = 0;
				val = 1;
				totalTime = 10; 
				description = "You will only find purple colonists for 1 mission.";
				color = 2;
				break;
				
			case 7:
				name = "Red Spread (1 Shot)";
				maxLvl = 1;
				cNeu = 1000000;
				cAlien = 0;
				cDM = 0;
				val = 1;
				totalTime = 10; 
				description = "You will only find red colonists for 1 mission.";
				color = 3;
				break;
				
			case 8:
				name = "A Few Blue (1 Shot)";
				maxLvl = 1;
				cNeu = 1000000;
				cAlien = 0;
				cDM = 0;
				val = 1;
				totalTime = 10; 
				description = "You will only find blue colonists for 1 mission.";
				color = 4;
				break;
				
			case 9:
				name = "Automated Search and Rescue";
				maxLvl = 1;
				cNeu = 25000;
				mNeu = 1;
				cAlien = 25;
				mAlien = 1;
				cDM = 0;
				val = 1;
				totalTime = 300; 
				description = "Unlocks the option to have robots rescue colonists for you.";
				color = 5;
				break;
				
			case 10:
				name = "Force Capacitors";
				maxLvl = 100;
				cNeu = 15000;
				mNeu = 1;
				cAlien = 5;
				mAlien = 1;
				cDM = 1;
				// Cases that skip mDM keep whatever value it held before.
				mDM = 0.1f;
				val = lvl;
				totalTime = (lvl + 1) * 60 * mAlien; 
				// The percent sign is placed before the number, so lvl 5 reads "%5".
				description = "Power-ups last %" + val + " longer.";
				if (lvl != maxLvl) description += "\n[ Next Level: %" + (val + 1) + " ]";
				color = 3;
				break;
				
			case 11:
				name = "Molecular Expansion";
				maxLvl = 25;
				cNeu = 250000;
				mNeu = 2;
				cAlien = 35;
				mAlien = 2;
				cDM = 1;
				mDM = 0.1f;
				val = lvl;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Increases the size of the catcher by %" + val + ".";
				if (lvl != maxLvl) description += "\n[ Next Level: %" + (val + 1) + " ]";
				color = 0;
				break;
				
			case 12:
				name = "Hastened Inflation";
				maxLvl = 25;
				cNeu = 250000;
				mNeu = 2;
				cAlien = 35;
				mAlien = 2;
				cDM = 0;
				val = lvl;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Increases the speed of the catcher by %" + val + ".";
				if (lvl != maxLvl) description += "\n[ Next Level: %" + (val + 1) + " ]";
				color = 1;
				break;
				
			case 13:
				name = "Time Compression";
				maxLvl = 120;
				cNeu = 12000;
				mNeu = 1;
				cAlien = 10;
				mAlien = 1;
				cDM = 1;
				mDM = 0.05f;
				val = lvl;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Adds " + val + " seconds to the mission timer.";
				if (lvl != maxLvl) description += "\n[ Next Level: " + (val + 1) + " ]";
				color = 2;
				break;
				
			case 14:
				name = "Luck Generators";
				maxLvl = 20;
				cNeu = 25000;
				mNeu = 2;
				cAlien = 25;
				mAlien = 2;
				cDM = 0;
				val = lvl;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Power-ups spawn %" + val + " more often.";
				if (lvl != maxLvl) description += "\n[ Next Level: %" + (val + 1) + " ]";
				color = 3;
				break;
				
			case 15:
				name = "Cloning Expertise";
				maxLvl = 50;
				cNeu = 25000;
				mNeu = 2;
				cAlien = 25;
				mAlien = 2;
				cDM = 0;
				val = lvl;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Cloning costs %" + val + " less neu.";
				if (lvl != maxLvl) description += "\n[ Next Level: %" + (val + 1) + " ]";
				color = 4;
				break;
				
			case 16:
				name = "Neutrino Splicing";
				maxLvl = 95;
				cNeu = 25000;
				mNeu = 2;
				cAlien = 10;
				mAlien = 1.5f;
				cDM = 1;
				mDM = 0.05f;
				val = lvl;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Increases the maximum neu multiplier by " + val + " during missions. (This also affects auto missions.)";
				if (lvl != maxLvl) description += "\n[ Next Level: " + (val + 1) + " ]";
				color = 5;
				break;
				
			case 17:
				name = "Expeditious Analysis";
				maxLvl = 100;
				cNeu = 20000;
				mNeu = 1.5f;
				cAlien = 15;
				mAlien = 1.5f;
				cDM = 0;
				// Dividing by 2f keeps the half on odd levels: lvl 3 gives 1.5, and the preview
				// adds 0.5 to show 2.
				val = lvl / 2f;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Reduces the total research time by %" + val + " for all topics.";
				if (lvl != maxLvl) description += "\n[ Next Level: %" + (val + 0.5f) + " ]";
				color = 5;
				break;
				
			case 18:
				name = "Subarctic Suburbs";
				maxLvl = 5;
				cNeu = 5000;
				mNeu = 10;
				cAlien = 20;
				mAlien = 1.5f;
				cDM = 1;
				mDM = 0.25f;
				val = lvl * 5;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Cities produce an extra " + val + " base neu for every 10 igloos.";
				if (lvl != maxLvl) description += "\n[ Next Level: " + ((lvl + 1) * 5) + " ]";
				color = 4;
				break;
				
			case 19:
				name = "Biological Proliferation";
				maxLvl = 1;
				cNeu = 100000;
				mNeu = 1;
				cAlien = 500;
				cDM = 3;
				mDM = 1;
				val = lvl;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Biospheres have a chance to clone a random citizen each tick. (1% per 10 biospheres)";
				color = 1;
				break;
				
			case 20:
				name = "Terraforming";
				maxLvl = 10;
				cNeu = 55000;
				mNeu = 1.5f;
				cAlien = 50;
				mAlien = 1;
				cDM = 1;
				mDM = 0.1f;
				val = lvl * 5;
				totalTime = (lvl + 1) * 60 * mAlien; 
				// Builds two figures from one val. At lvl 2, val is 10 and the second figure is
				// 40; the preview shows 15 and 60.
				description = "Planet's cost %" + val + " less neu and generate %" + (val * 4) + " more base neu.";
				if (lvl != maxLvl) description += "\n[ Next Level: %" + ((lvl + 1) * 5) + ", %" + ((lvl + 1) * 20) + " ]";
				color = 2;
				break;
				
			case 21:
				name = "Orbital Collaboration";
				maxLvl = 10;
				cNeu = 10000;
				mNeu = 5;
				cAlien = 20;
				mAlien = 1.5f;
				cDM = 1;
				mDM = 0.12f;
				val = lvl * 10;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Systems produce an extra " + val + " neu for every 8 planets.";
				if (lvl != maxLvl) description += "\n[ Next Level: " + ((lvl + 1) * 10) + " ]";
				color = 5;
				break;
				
			case 22:
				name = "Galactic Organization";
				maxLvl = 25;
				cNeu = 20000;
				mNeu = 5;
				cAlien = 50;
				mAlien = 1.5f;
				cDM = 1;
				mDM = 0.05f;
				val = lvl * 50;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Galaxies produce %" + val + " more neu.";
				if (lvl != maxLvl) description += "\n[ Next Level: %" + ((lvl + 1) * 50) + " ]";
				color = 0;
				break;
				
			case 23:
				name = "Super Clusters";
				maxLvl = 25;
				cNeu = 100000;
				mNeu = 2;
				cAlien = 50;
				mAlien = 1.5f;
				cDM = 1;
				mDM = 0.05f;
				val = lvl * 30;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Clusters produce %" + val + " more neu.";
				if (lvl != maxLvl) description += "\n[ Next Level: %" + ((lvl + 1) * 30) + " ]";
				color = 4;
				break;
				
			case 24:
				name = "Universal Language";
				maxLvl = 10;
				cNeu = 8888888;
				cAlien = 888;
				mAlien = 0.2f;
				cDM = 1;
				mDM = 1;
				val = lvl * 10;
				// The time is a fixed 1800 seconds, so the mAlien of 0.2 set above has no effect
				// on it here.
				totalTime = 1800; 
				description = "Universes produce an extra " + val + " neu for each citizen currently residing in it.";
				if (lvl != maxLvl) description += "\n[ Next Level: " + ((lvl + 1) * 10) + " ]";
				color = 5;
				break;
				
			case 25:
				name = "Faster Than Light (1 Shot)";
				maxLvl = 1;
				cNeu = 100000;
				cAlien = 50;
				cDM = 0;
				val = 1;
				totalTime = 10; 
				description = "Only speed power-ups will drop for 1 mission.";
				color = 1;
				break;
			
			case 26:
				name = "Malleable Molecules (1 Shot)";
				maxLvl = 1;
				cNeu = 100000;
				cAlien = 50;
				cDM = 0;
				val = 1;
				totalTime = 10; 
				description = "Only size power-ups will drop for 1 mission.";
				color = 0;
				break;
				
			case 27:
				name = "Fragile Neutrino Duplicator (1 Shot)";
				maxLvl = 1;
				cNeu = 0;
				cAlien = 222;
				cDM = 0;
				val = 1;
				totalTime = 10; 
				description = "Doubles neu gained for 1 mission.";
				color = 5;
				break;

			case 28:
				name = "Fragile DNA Duplicator (1 Shot)";
				maxLvl = 1;
				cNeu = 2222222;
				mNeu = 1;
				cAlien = 0;
				cDM = 0;
				val = 1;
				totalTime = 10; 
				description = "Doubles citizens gained for 1 mission.";
				color = 5;
				break;

			case 29:
				name = "Cloning Cost Analysis";
				maxLvl = 1;
				cNeu = 500000;
				cAlien = 50;
				cDM = 0;
				val = 1;
				totalTime = 300; 
				description = "Gain more clones at higher clone costs.";
				color = 3;
				break;

			case 30:
				name = "Cosmic Interest";
				maxLvl = 10000;
				cNeu = 5000;
				mNeu = 1;
				cAlien = 10;
				mAlien = 0.25f;
				cDM = 0;
				val = lvl * 10;
				totalTime = (lvl + 1) * 10; 
				description = "Gain %" + val + " more neu from space cache.";
				if (lvl != maxLvl) description += "\n[ Next Level: %" + ((lvl + 1) * 10) + " ]";
				color = 0;
				break;
				
			case 31:
				name = "Automaton Adaptability";
				maxLvl = 9999;
				cNeu = 10000;
				cAlien = 1;
				cDM = 0;
				val = lvl * 5;
				totalTime = (lvl + 1) * 10; 
				description = "Automated missions gain %" + val + " more neu.";
				if (lvl != maxLvl) description += "\n[ Next Level: " + ((lvl + 1) * 5) + " ]";
				color = 1;
				break;
				
			case 32:
				name = "Automaton Anthropomorphism";
				maxLvl = 20;
				cNeu = 100000;
				mNeu = 3;
				cAlien = 11;
				mAlien = 3;
				cDM = 0;
				val = lvl * 2;
				totalTime = (lvl + 1) * 60 * mAlien; 
				description = "Increases the potential colonists rescued during automated missions by " + val + " for each color.";
				if (lvl != maxLvl) description += "\n[ Next Level: " + ((lvl + 1) * 2) + " ]";
				color = 2;
				break;
								
			case 33:
				name = "Engine Efficiency";
				maxLvl = 90;
				cNeu = 7000;
				mNeu = 1;
				cAlien = 5;
				mAlien = 1;
				cDM = 1;
				mDM = 0.05f;
				val = lvl;
				// No mAlien factor is applied: lvl 2 gives (2 + 1) * 45 = 135 seconds.
				totalTime = (lvl + 1) * 45; 
				description = "Reduces the time of automated missions by " + val + " seconds.";
				if (lvl != maxLvl) description += "\n[ Next Level: " + (val + 1) + " ]";
				color = 4;
				break;
				
			case 34:
				name = "Tactical Retrieval";
				maxLvl = 50;
				cNeu = 50000;
				mNeu = 2.5f;
				cAlien = 15;
				mAlien = 1.5f;
				cDM = 1;
				mDM = 0.1f;
				val = lvl;
				totalTime = (lvl + 1) * 60 * mAlien; 
				// The shown figure is val + 1: at lvl 3 the text says 4 and the preview says 5.
				description = "Increases the minimum neu multiplier to " + (val + 1) + " during missions. (Cannot be greater than the maximum)";
				if (lvl != maxLvl) description += "\n[ Next Level: " + (val + 2) + " ]";
				color = 5;
				break;
				
			case 35:
				name = "Energy Detectors";
				maxLvl = 5;
				cNeu = 100000;
				mNeu = 2.5f;
				cAlien = 20;
				mAlien = 3;
				cDM = 1;
				mDM = 0.4f;
				// Offset by 4, so val is already 4 at lvl 0. At that level the branch below shows
				// 0% instead, while the preview reads 5. At lvl 1, val is 5 and the preview shows
				// 6.
				val = lvl + 4;
				totalTime = (lvl + 1) * 60 * mAlien; 
				if (lvl == 0) description = "Automated missions have a 0% chance to find energy cells.";
				else description = "Automated missions have a " + val + "% chance to find energy cells.";
				if (lvl != maxLvl) description += "\n[ Next Level: " + (val + 1) + " ]";
				color = 0;
				break;
				
			case 36:
				name = "Propulsion Production (1 Shot)";
				maxLvl = 1;
				cNeu = 100000;
				cAlien = 25;
				cDM = 0;
				val = 1;
				totalTime = 300; 
				description = "Creates 1 energy cell.";
				color = 3;
				break;
				
			case 37:
				name = "Propulsion Mass Production (1 Shot)";
				maxLvl = 1;
				cNeu = 1000000;
				cAlien = 250;
				cDM = 0;
				val = 1;
				totalTime = 3000; 
				description = "Creates 10 energy cells.";
				color = 3;
				break;
				
			case 38:
				name = "Dimensional Dominance";
				maxLvl = 1;
				cNeu = 1000000;
				cAlien = 750;
				cDM = 1;
				val = 1;
				totalTime = 1500; 
				description = "When shifting dimensions, gain an extra Dark Matter for each previous shift.";
				color = 5;
				break;
				
			case 39:
				name = "Universal Communications";
				maxLvl = 10;
				cNeu = 500000;
				mNeu = 1;
				cAlien = 500;
				mAlien = 1;
				cDM = 1;
				mDM = 1;
				val = lvl;
				// Uses 300 seconds per level with no factor, so lvl 1 gives 600.
				totalTime = (lvl + 1) * 300; 
				description = "Each neu tick is increased by %" + val + " for every 100 total colonies.";
				if (lvl != maxLvl) description += "\n[ Next Level: " + (lvl + 1) + " ]";
				color = 5;
				break;
		}
		// The clamp runs after the new totalTime is known, so a stored timeleft never exceeds the
		// current duration. For example, timeleft 500 with totalTime 240 becomes 240.
		if (timeleft > totalTime) {
			timeleft = totalTime;
		}
	}
	
	/// <summary>
	/// Order matters. timeleft is zeroed, then lvl is raised before SetTopic, so that val,
	/// totalTime and the description describe the new level.
	/// </summary>
	public virtual void LevelUp()
	{
		lvl++;
		timeleft = 0;
		SetTopic(id);
	}
	
	/// <summary>
	/// Only lvl and isLocked are reset. val, totalTime, description and timeleft keep their
	/// previous values until SetTopic(id) or LevelUp runs.
	/// </summary>
	public virtual void Reload()
	{
		lvl = 0;
		isLocked = true;
	}
	
	/// <summary>
	/// The cast truncates toward zero, so val 1.5 gives 1.
	/// </summary>
	public virtual int ValAsInt()
	{
		return (int)val;
	}
}
