/*
 * Holds one player's game state and the rules that change it: currency, colonies, aliens, research
 * topics, energy, rank and prestige shifts. A new save is built by the constructor and then filled
 * by InitLists, while a loaded save is brought up to the current table sizes by UpdateTopics and
 * UpdateLists. During play, NpsCalc caches the per-tick income in nps, NeuTick pays it out, and
 * ResearchTick counts down running topics. Many rules are keyed to fixed indices into research,
 * colony and alienTotal, so those lists must already be fully sized before any of these methods
 * run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SaveFile
{
	public string name;

	public BigInteger neu;

	public List<int> colony;

	/// <summary>
	/// Cached income per tick; only NpsCalc writes it, so it is stale until NpsCalc runs again
	/// after colonies or research change.
	/// </summary>
	public BigInteger nps;

	public List<int> alienTotal;

	public float cdTimer;

	public List<int> prestige;

	public int rank;

	public List<BigInteger> aliensBought;

	public int[] tutorial;

	public List<Achievement> achieve;

	public int dm;

	public List<Topic> research;

	public Stats stats;

	public float autoTimer;

	/// <summary>
	/// Starts at 5, and GainEnergy keeps it at 99 or below.
	/// </summary>
	public int energy;

	/// <summary>
	/// Only prestige gets its 5 entries here; colony, alienTotal, aliensBought, research and
	/// achieve stay empty until InitLists runs.
	/// </summary>
	public SaveFile()
	{
		aliensBought = new List<BigInteger>();
		name = string.Empty;
		neu = 0;
		colony = new List<int>();
		alienTotal = new List<int>();
		cdTimer = 0f;
		prestige = new List<int>();
		rank = 0;
		tutorial = new int[cons.totalTutorials];
		achieve = new List<Achievement>();
		dm = 0;
		research = new List<Topic>();
		stats = new Stats();
		autoTimer = 0f;
		energy = 5;
		for (int i = 0; i < 5; i++)
		{
			prestige.Add(0);
		}
	}

	/// <summary>
	/// Appends rather than resets, so it must run once on a fresh save; a second call would double
	/// every list.
	/// </summary>
	public virtual void InitLists()
	{
		for (int i = 0; i < 8; i++)
		{
			colony.Add(0);
		}
		for (int i = 0; i < 5; i++)
		{
			alienTotal.Add(0);
			aliensBought.Add(0);
		}
		for (int i = 0; i < tutorial.Length; i++)
		{
			tutorial[i] = 0;
		}
		for (int i = 0; i < cons.totalTopics; i++)
		{
			research.Add(new Topic(i));
		}
		for (int i = 0; i < cons.totalAchieve; i++)
		{
			achieve.Add(new Achievement(i));
		}
	}

	/// <summary>
	/// Re-applies each topic's and achievement's definition in place by index and appends any that
	/// are missing, so older saves pick up newly added entries. Entries beyond the current totals
	/// are left untouched.
	/// </summary>
	public virtual void UpdateTopics()
	{
		for (int i = 0; i < cons.totalTopics; i++)
		{
			if (i < research.Count)
			{
				research[i].SetTopic(i);
			}
			else
			{
				research.Add(new Topic(i));
			}
		}
		for (int i = 0; i < cons.totalAchieve; i++)
		{
			if (i < achieve.Count)
			{
				achieve[i].SetVars(i);
			}
			else
			{
				achieve.Add(new Achievement(i));
			}
		}
	}

	/// <summary>
	/// Copies the shared prefix of the old tutorial array into one sized to cons.totalTutorials.
	/// For example, an old length of 10 with a total of 12 copies 10 entries and leaves the last 2
	/// at zero.
	/// </summary>
	public virtual void UpdateLists()
	{
		int[] oldTutorial = tutorial;
		int count = oldTutorial.Length;
		tutorial = new int[cons.totalTutorials];
		if (count >= cons.totalTutorials)
		{
			count = cons.totalTutorials;
		}
		for (int i = 0; i < count; i++)
		{
			tutorial[i] = oldTutorial[i];
		}
		// 8 is the highest rank that the rank tables below give a bonus for.
		if (rank > 8)
		{
			rank = 8;
		}
		if (colony[7] > 1)
		{
			colony[7] = 1;
		}
	}

	public virtual void StartTimer()
	{
		cdTimer = 180f;
	}

	public virtual void ResearchTick()
	{
		for (int i = 0; i < research.Count; i++)
		{
			if (research[i].timeleft <= 0)
			{
				if (research[36].lvl > 0)
				{
					GainEnergy(1);
					research[36].Reload();
				}
				if (research[37].lvl > 0)
				{
					GainEnergy(10);
					research[37].Reload();
				}
				continue;
			}
			// A running topic loses 1 per tick and levels up on the tick it reaches 0 or below;
			// topics 36 and 37 then pay 1 and 10 energy and restart through Reload.
			research[i].timeleft -= 1;
			if (research[i].timeleft > 0)
			{
				continue;
			}
			research[i].LevelUp();
			if (i == 36)
			{
				GainEnergy(1);
				research[36].Reload();
			}
			if (i == 37)
			{
				GainEnergy(10);
				research[37].Reload();
			}
		}
	}

	public virtual void StartResearch(int theID)
	{
		// Starts only an idle topic that is below maxLvl. Once topic 17 is owned it cuts the time
		// by its val as a percent, so a totalTime of 100 with val 20 starts at 80.
		if (research[theID].timeleft <= 0 && research[theID].lvl < research[theID].maxLvl)
		{
			if (research[17].lvl > 0)
			{
				research[theID].timeleft = research[theID].totalTime - research[theID].totalTime * research[17].val * 0.01f;
			}
			else
			{
				research[theID].timeleft = research[theID].totalTime;
			}
		}
	}

	public virtual void GainAliens(int color, int amount)
	{
		alienTotal[color] = alienTotal[color] + amount;
		stats.AddTotalAliens(amount);
	}

	public virtual void GainNeu(BigInteger amount)
	{
		neu += amount;
		stats.AddTotalNeu(amount);
	}

	/// <summary>
	/// Clamps the result at 99, so 95 plus 10 gives 99.
	/// </summary>
	public virtual void GainEnergy(int amount)
	{
		if (energy < 99)
		{
			energy = Math.Min(energy + amount, 99);
		}
	}

	/// <summary>
	/// Returns the income multiplier for colony type index. Example for index 1: with colony[0] at
	/// 30 and research[18].ValAsInt() at 2, the result is 5 + 2 * 3 = 11. Any index above 7 gets 2.
	/// </summary>
	public virtual int GetMulti(int index)
	{
		float factor = 0f;
		int result;
		if (index == 0)
		{
			result = (int)(2f + research[1].val);
		}
		else if (index == 1)
		{
			if (research[18].lvl > 0)
			{
				factor = colony[0] * 0.1f;
				result = (int)(5f + research[18].ValAsInt() * factor);
			}
			else
			{
				result = 5;
			}
		}
		else if (index == 2)
		{
			result = 10;
		}
		else if (index == 3)
		{
			if (research[20].lvl > 0)
			{
				factor = research[20].val * 4f * 0.01f;
				result = (int)(25f + 25f * factor);
			}
			else
			{
				result = 25;
			}
		}
		else if (index == 4)
		{
			if (research[21].lvl > 0)
			{
				// Integer division, so this factor only rises once per full 8 colonies of type 3.
				factor = colony[3] / 8;
				result = (int)(50f + research[21].ValAsInt() * factor);
			}
			else
			{
				result = 50;
			}
		}
		else if (index == 5)
		{
			if (research[22].lvl > 0)
			{
				factor = research[22].val * 0.01f;
				result = (int)(100f + 100f * factor);
			}
			else
			{
				result = 100;
			}
		}
		else if (index == 6)
		{
			if (research[23].lvl > 0)
			{
				factor = research[23].val * 0.01f;
				result = (int)(400f + 400f * factor);
			}
			else
			{
				result = 400;
			}
		}
		else
		{
			result = ((index != 7) ? 2 : ((research[24].lvl <= 0) ? 99999 : ((int)(99999f + (alienTotal[0] + alienTotal[1] + alienTotal[2] + alienTotal[3] + alienTotal[4]) * research[24].val))));
		}
		return result;
	}

	/// <summary>
	/// Returns the highest owned colony index plus 2, or 1 when none are owned, so the result lies
	/// between 1 and 9.
	/// </summary>
	public virtual int GetHighestColonyType()
	{
		for (int type = 7; type >= 0; type--)
		{
			if (colony[type] > 0)
			{
				return type + 2;
			}
		}
		return 1;
	}

	public virtual bool IsColonyBuyable(int type)
	{
		// Type 0 is always buyable; any other type needs at least cons.colReq[type] of the type
		// below it.
		return type <= 0 || colony[type - 1] >= cons.colReq[type];
	}

	/// <summary>
	/// Sums colony[i] * GetMulti(i) over all colony types. Topic 39 then adds val percent for each
	/// full 100 colonies owned, and the rank bonus adds its percent last. For example, a total of
	/// 1000 at rank 2 becomes 1150.
	/// </summary>
	public virtual void NpsCalc()
	{
		ulong total = 0uL;
		int totalColonies = 0;
		for (int i = 0; i < colony.Count; i++)
		{
			total = (ulong)((long)total + (long)BigInteger.ToUInt64(colony[i]) * GetMulti(i));
			if (research[39].lvl > 0)
			{
				totalColonies += colony[i];
			}
		}
		if (research[39].lvl > 0)
		{
			float bonus = (long)total * (research[39].val * (totalColonies / 100) * 0.01f);
			total = (ulong)((long)total + bonus);
		}
		if (GetRankBonus(rank) > 0)
		{
			total = (ulong)((long)total + (long)total * (GetRankBonus(rank) * 0.01f));
		}
		nps = total;
	}

	public virtual void NeuTick()
	{
		GainNeu(nps);
		if (research[19].lvl > 0)
		{
			// colony[2] of 50 gives 0.05, a 5 percent chance each tick of a free alien of random
			// color 0 to 4; freeColor is -1 when none drops.
			float chance = colony[2] / 10f * 0.01f;
			if (UnityEngine.Random.value <= chance)
			{
				int color = UnityEngine.Random.Range(0, 5);
				GainAliens(color, 1);
				UI_neuTotal.freeColor = color;
			}
			else
			{
				UI_neuTotal.freeColor = -1;
			}
		}
		stats.AddTotalTicks(1);
		// Flags the UI that a tick has happened.
		UI_neuTotal.isTick = true;
	}

	public virtual void StartAuto()
	{
		// Topic 33 shortens the 120 wait by its val.
		autoTimer = 120f;
		if (research[33].lvl > 0)
		{
			autoTimer -= research[33].val;
		}
	}

	public virtual void Prestige(int color)
	{
		// Pays one dark-matter point per digit of neu beyond 7, with a minimum of 1, plus the
		// shifts made before this one. A 10-digit neu with 3 earlier shifts gives 3 + 3 = 6.
		int gainedDM = neu.ToString().Length - 7;
		UnityEngine.Debug.Log("Digits = " + neu.ToString().Length + " gainedDM = " + gainedDM);
		if (gainedDM < 1)
		{
			gainedDM = 1;
		}
		gainedDM += GetTotalPrestige();
		UnityEngine.Debug.Log("shifts = " + GetTotalPrestige() + " gainedDM = " + gainedDM);
		prestige[color] = prestige[color] + 1;
		dm += gainedDM;
		// Only neu, colonies and the cooldown reset; research, aliens, rank and energy carry over.
		neu = 0;
		colony = new List<int>();
		cdTimer = 0f;
		for (int i = 0; i < 8; i++)
		{
			colony.Add(0);
		}
		stats.AddTotalShifts(1);
		UnityEngine.Debug.Log("Prestiged at color : " + color);
	}

	public virtual int GetRankBonus(int rank)
	{
		// Percent income bonus for ranks 1 to 8, with 0 for rank 0 and for anything out of range.
		return (rank != 0) ? ((rank != 1) ? ((rank != 2) ? ((rank != 3) ? ((rank != 4) ? ((rank != 5) ? ((rank != 6) ? ((rank != 7) ? ((rank != 8) ? 0 : 75) : 50) : 40) : 30) : 20) : 15) : 10) : 5) : 0;
	}

	public virtual ulong GetNextRankCost(int rank)
	{
		return (ulong)((rank != 0) ? ((rank != 1) ? ((rank != 2) ? ((rank != 3) ? ((rank != 4) ? ((rank != 5) ? ((rank != 6) ? ((rank != 7) ? ((rank != 8) ? 0 : 0) : 100000000000L) : 50000000000L) : 35000000000L) : 20000000000L) : 15000000000L) : 8000000000L) : 5000000000L) : 1000000000);
	}

	public virtual int GetNextRankReq(int rank)
	{
		return (rank != 0) ? ((rank != 1) ? ((rank != 2) ? ((rank != 3) ? ((rank != 4) ? ((rank != 5) ? ((rank != 6) ? ((rank != 7) ? ((rank != 8) ? 9999 : 9999) : 16) : 14) : 12) : 10) : 8) : 6) : 4) : 2;
	}

	public virtual int GetTotalResearch()
	{
		int total = 0;
		for (int i = 0; i < research.Count; i++)
		{
			total += research[i].lvl;
		}
		return total;
	}

	public virtual int GetTotalPrestige()
	{
		int total = 0;
		for (int i = 0; i < prestige.Count; i++)
		{
			total += prestige[i];
		}
		return total;
	}

	/// <summary>
	/// Clears myResult after every call, so each ad result is used once; a positive result for
	/// "reset" grants 2 energy.
	/// </summary>
	public virtual void AdResults(string func)
	{
		if (UnityAdsHelper.myResult > 0)
		{
			if (func == "reset")
			{
				GainEnergy(2);
			}
		}
		UnityAdsHelper.myResult = 0;
	}

	public virtual void ResearchBoost(int theID)
	{
		research[theID].timeleft -= 300;
		if (research[theID].timeleft <= 0)
		{
			// A timeleft of zero or below means idle, so it is kept just above zero so that the
			// next ResearchTick finishes and levels up the topic.
			research[theID].timeleft = 0.01f;
		}
	}
}
