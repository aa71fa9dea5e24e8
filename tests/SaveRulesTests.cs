/*
 * Checks SaveFile rules directly, without scenes: list sizes after InitLists, NPS, research
 * timing, prestige, number formatting, and a round trip of the save table through PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveRulesTests : GameTest {
	static SaveFile NewSave() {
		var s = new SaveFile();
		s.InitLists();
		return s;
	}

	[Fact]
	public void NewSaveHoldsEveryList() {
		var s = NewSave();
		Assert.Equal(8, s.colony.Count);
		Assert.Equal(5, s.alienTotal.Count);
		Assert.Equal(40, s.research.Count);
		Assert.Equal(43, s.achieve.Count);
		Assert.Equal(5, s.energy);
	}

	[Fact]
	public void NpsIsCountTimesMultiPlusRankBonus() {
		var s = NewSave();
		s.colony[0] = 10;
		s.colony[1] = 2;
		s.NpsCalc();
		// Row 0 gives 2 and row 1 gives 5 per colony, so 10*2 + 2*5 = 30; rank 2 adds 10%, making
		// 33.
		Assert.Equal("30", s.nps.ToString());
		s.rank = 2;
		s.NpsCalc();
		Assert.Equal("33", s.nps.ToString());
	}

	[Fact]
	public void ResearchLevelsUpOnceWhenItsTimeIsUsed() {
		var s = NewSave();
		s.StartResearch(0);
		Assert.Equal(60, s.research[0].timeleft);
		// 70 ticks cover the 60 s, and the level rises only once.
		for (int i = 0; i < 70; i++) s.ResearchTick();
		Assert.Equal(1, s.research[0].lvl);
		s.research[17].lvl = 1;
		s.research[17].val = 50;
		// Research 17 at val 50 halves the 60 s of research 1 to 30.
		s.StartResearch(1);
		Assert.Equal(30, s.research[1].timeleft);
	}

	[Fact]
	public void PrestigeTurnsNeuDigitsIntoDarkMatter() {
		var s = NewSave();
		s.neu = new BigInteger("1234567890");
		s.colony[3] = 5;
		s.Prestige(2);
		// Ten digits of neu give 3 dark matter, and 5 neu gives 1 more; the shift clears neu and
		// colonies and is counted.
		Assert.Equal(3, s.dm);
		Assert.Equal("0", s.neu.ToString());
		Assert.Equal(0, s.colony[3]);
		Assert.Equal(1, s.prestige[2]);
		Assert.Equal(1, s.stats.totalShifts);
		s.neu = 5;
		s.Prestige(0);
		Assert.Equal(3 + 1 + 1, s.dm);
	}

	[Fact]
	public void NumbersAreShortenedFromAHundredThousand() {
		// Values from 100,000 up are shortened to K or M with commas, while IntFormat already
		// shortens 12345 but not 9999.
		Assert.Equal("99,999", cons.BigFormat(99999));
		Assert.Equal("100K", cons.BigFormat(100000));
		Assert.Equal("1,234M", cons.BigFormat(new BigInteger("1234567890")));
		Assert.Equal("12K", cons.IntFormat(12345));
		Assert.Equal("9,999", cons.IntFormat(9999));
	}

	[Fact]
	public void SaveTableSurvivesStoreAndDeserialize() {
		var save = new GameObject("Save").AddComponent<saveScript>();
		save.NewSave("Ann");
		save.saveTable[0].neu = new BigInteger("123456789012345");
		save.saveTable[0].research[3].lvl = 2;
		save.StoreSaves();
		// StoreSaves writes the list to PlayerPrefs under SaveTable, and BinaryDeserialize reads
		// back names, big numbers and nested lists.
		var back = (List<SaveFile>)saveScript.BinaryDeserialize(PlayerPrefs.GetString("SaveTable"));
		Assert.Equal("Ann", back[0].name);
		Assert.Equal("123456789012345", back[0].neu.ToString());
		Assert.Equal(2, back[0].research[3].lvl);
		Assert.Equal(43, back[0].achieve.Count);
	}
}
