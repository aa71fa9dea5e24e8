/*
 * Checks the colonize menu: building colonies, paying by colour page, unlocking rows and the cap,
 * cloning, ranking up, shifting neu into dark matter, the stats panel, paging and research.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuAliensTests : GameTest {
	/// <summary>
	/// setup runs after NewGame but before Colonize is clicked, so the menu reads the changed save
	/// when it opens; the four Close clicks dismiss its first-visit pop-ups.
	/// </summary>
	string Open(System.Action setup = null) {
		NewGame();
		setup?.Invoke();
		return Do("click Colonize\nwait 0.1\nclick Close\nclick Close\nclick Close\nclick Close\nwait 0.1\nshow");
	}

	/// <summary>
	/// Goes to the fourth page and closes its two pop-ups; Clone, RankUp and Shift are clicked
	/// after it.
	/// </summary>
	const string LastPage = "click ToPage4\nwait 2\nclick Close\nclick Close\nwait 0.1\n";

	/// <summary>
	/// Prices are read back as the growth of stats.spentNeu.
	/// </summary>
	static BigInteger Spent => Active.stats.spentNeu;

	[Fact]
	public void ColoniesAreBuiltAtTheirRisingPrice() {
		Open(() => { Active.neu = 1000; Active.alienTotal[0] = 20; });
		// One colony costs 15 neu and one colour-0 alien; buying 100 stops at 20 colonies, when
		// the aliens run out, with 735 spent in all.
		Assert.Contains("Text_LVL \"x1\"", Do("click Button_1\nwait 0.1\nshow"));
		Assert.Equal("15", Spent.ToString());
		Assert.Equal(19, Active.alienTotal[0]);
		Assert.Contains("Message(Clone) \"Rescue more colonists.\"", Do("click Button_100\nwait 0.1\nshow"));
		Assert.Equal(20, Active.colony[0]);
		Assert.Equal("735", Spent.ToString());
	}

	[Fact]
	public void ColourPagesPickWhoPays() {
		Open(() => { Active.neu = 1000; Active.alienTotal[0] = 20; });
		// On the green page the price is taken from green aliens, of which there are none, so
		// nothing is built.
		string screen = Do("click GreenColonists\nclick Button_1\nwait 0.1\nshow");
		Assert.Contains("Rescue more colonists.", screen);
		Assert.Contains("Image_Alien image alien Green", screen);
		Assert.Equal(0, Active.colony[0]);
	}

	[Fact]
	public void NextRowOpensAtItsRequirementAndTheCapHolds() {
		// Row two shows its requirement at 24 colonies, and the 25th colony opens Colony2.
		Open(() => { Active.neu = new BigInteger("1000000000000000000"); Active.alienTotal[0] = 100000; Active.colony[0] = 24; });
		Assert.Contains("Requirement2 \"Requires 25 Igloo\"", Do("show"));
		Assert.Contains("Colony2", Do("click Button_1\nwait 0.1\nshow"));
		// The trailing number of a click picks the row, so 8 is colony[7]; with the other rows
		// full, a build there hits the universe cap.
		for (int i = 0; i < 7; i++) Active.colony[i] = 40;
		Active.colony[7] = 1;
		Assert.Contains("Universe maximum has been reached!", Do("wait 3.5\nclick Button_1 8\nwait 0.1\nshow"));
		Active.colony[1] = 299;
		// Buying 10 at 299 stops at 300, the cap of a row.
		Do("wait 3.5\nclick Button_10 2\nwait 0.1");
		Assert.Equal(300, Active.colony[1]);
		Active.colony[7] = 0;
		int aliens = Active.alienTotal[0];
		// From 0, buying 10 in the last row gives only 1 and takes a single alienCost[7].
		Do("wait 3.5\nclick Button_10 8\nwait 0.1");
		Assert.Equal(1, Active.colony[7]);
		Assert.Equal(aliens - cons.alienCost[7], Active.alienTotal[0]);
	}

	[Fact]
	public void ClonesCostMoreEachTime() {
		Open(() => { Active.neu = 1000; Active.research[0].lvl = 1; });
		Do(LastPage);
				Assert.Contains("ClonePrice \"Clone Price : 0\"", Do("show"));
		// Three clones together spend 300 and add three aliens.
		Do("click Clone\nclick Clone\nclick Clone\nwait 0.1");
		Assert.Equal("300", Spent.ToString());
		Assert.Equal(3, Active.alienTotal[0]);
		// With research 0 back at level 0, cloning is refused.
		Active.research[0].lvl = 0;
		Assert.Contains("We don't possess that technology yet!", Do("wait 3.5\nclick Clone\nwait 0.1\nshow"));
		var menu = GameObject.Find("Menu").GetComponent<menuAliensScript>();
		Active.aliensBought[0] = 50;
		Active.research[15].val = 20;
		menu.CalcNPS();
		// With 50 bought, the base price is 5250; research 15 at val 20 takes off 20%, so 5250 -
		// 1050 = 4200.
		Assert.Equal(5250 - (int)(5250 * (20f * 0.01f)), menu.nextAlienCost);
		Active.research[0].lvl = 1;
		Active.research[29].lvl = 1;
		Active.research[15].val = 0;
		Active.aliensBought[0] = 1000;
		Active.neu = 1000000;
		// With these settings one ButtonClone(1) adds two aliens to the three from before.
		menu.CalcNPS();
		menu.ButtonClone(1);
		Assert.Equal(2 + 3, Active.alienTotal[0]);
	}

	[Fact]
	public void RankUpCostsDarkMatter() {
		Open(() => Active.dm = 2);
		Do(LastPage);
		// RankUp spends both dark matter and moves to rank 1, Cadet, with a 5% NPS bonus; rank 8
		// is the top.
		string screen = Do("wait 0.1\nclick RankUp\nwait 0.1\nshow");
		Assert.Contains("Rank \"1 - Cadet\"", screen);
		Assert.Contains("RankBonus \"5% bonus NPS\"", screen);
		Assert.Equal(0, Active.dm);
		Assert.Contains("Gather more dark matter.", Do("wait 3.5\nclick RankUp\nwait 0.1\nshow"));
		Active.rank = 8;
		Assert.Contains("Maximum rank already achieved.", Do("wait 3.5\nclick RankUp\nwait 0.1\nshow"));
	}

	[Fact]
	public void ShiftTurnsNeuIntoDarkMatter() {
		Open(() => Active.neu = new BigInteger("123456789"));
		Do(LastPage);
		// Shift stays locked until the last colony row has a colony.
		Assert.Contains("Unlock by colonizing the universe.", Do("wait 0.1\nclick Shift\nwait 0.1\nshow"));
		Active.colony[7] = 1;
		Active.colony[0] = 30;
		Assert.Contains("You will also gain 2 Dark Matter", Do("click Shift\nwait 0.1\nshow"));
		// Confirming clears neu and every colony, adds the 2 dark matter and counts one shift in
		// prestige[0].
		Do("click Confirm\nwait 0.1");
		Assert.Equal(2, Active.dm);
		Assert.Equal("0", Active.neu.ToString());
		Assert.Equal(0, Active.colony.Sum());
		Assert.Equal(1, Active.prestige[0]);
		Active.colony[7] = 1;
		// Shift opens ShiftBox, and a second click closes it again.
		Assert.Contains("ShiftBox", Do("click Shift\nwait 0.1\nshow"));
		Assert.DoesNotContain("ShiftBox", Do("click Shift\nwait 0.1\nshow"));
	}

	[Fact]
	public void StatsToggleSwapsThePanelsOffTheFirstPage() {
		Open(() => Active.stats.totalGames = 7);
		// Removing the [Stats] button text leaves only a Stats panel line to match, and the first
		// page shows none.
		Assert.DoesNotContain("Stats\n", Do("show").Replace("[Stats]", ""));
		string screen = Do("click ToPage3\nwait 1\nshow");
		Assert.Contains("CurrentStats", screen);
		Assert.DoesNotContain("LifetimeStats", screen);
		screen = Do("click Stats\nwait 0.1\nshow");
		Assert.Contains("Games \"7\"", screen);
		Assert.DoesNotContain("CurrentStats", screen);
	}

	[Fact]
	public void PagesKeepOnlyTheirNeighboursAndShowTheirPopUpsOnce() {
		Open();
		string screen = Do("click ToPage4\nwait 2\nshow");
		// curpage counts from 0, so ToPage4 leaves it at 3; Page1 and Page2 are no longer in the
		// scene.
		Assert.Equal(3, UI_PageScroll.curpage);
		Assert.DoesNotContain(" Page1\n", screen);
		Assert.DoesNotContain(" Page2\n", screen);
		Assert.Contains(" Page3\n", screen);
		// Each page shows its pop-up on the first visit only, so coming back to the fourth page
		// shows none.
		Assert.Contains("PopUpText \"Here you will eventually", screen);
		Do("click Close\nclick Close\nclick ToPage2\nwait 2");
		Assert.Contains("PopUpText \"Research found", Do("show"));
		Do("click Close\nclick ToPage4\nwait 2");
		Assert.DoesNotContain("PopUpText", Do("show"));
	}

	[Fact]
	public void ResearchIsPaidTimedAndBoosted() {
		Open(() => { Active.research[0].isLocked = false; Active.neu = 10000; Active.alienTotal[0] = 1; });
		string screen = Do("click ToPage2\nwait 2\nclick Close\nwait 1\nshow");
		Assert.Contains("TopicName \"Cloning\"", screen);
		// With only research 0 unlocked, 19 cells of the page show as locked.
		Assert.Equal(19, screen.Split('\n').Count(l => l.Contains("LockedCell(Clone)")));
		Do("click Research\nwait 0.1");
		// Starting Cloning takes all 10000 neu and the single alien and starts a timer just under
		// a minute.
		Assert.Equal("0", Active.neu.ToString());
		Assert.Equal(0, Active.alienTotal[0]);
		Assert.Contains("TimeLeft \"0:5", Do("wait 1\nshow"));
		int energy = Active.energy;
		// Clicking Research while the timer runs spends one energy, and the topic finishes within
		// the next two seconds.
		Do("click Research");
		Assert.Equal(energy - 1, Active.energy);
		screen = Do("wait 2\nshow");
		Assert.Contains("Level \"LVL 1\"", screen);
		Assert.Contains("ResearchText \"Maximum Level Reached\"", screen);
		Assert.Contains("Maximum level already reached.", Do("click Research\nwait 0.1\nshow"));
		Active.research[1].isLocked = false;
		Do("click NextTopics\nwait 1\nclick NextTopics\nwait 1");
		Assert.Contains("Insufficient resources.", Do("wait 3.5\nclick Research 2\nwait 0.1\nshow"));
		// A running timer with zero energy makes the same click fail for energy instead of cost.
		Active.research[1].timeleft = 50;
		Active.energy = 0;
		Assert.Contains("Not enough energy.", Do("wait 3.5\nclick Research 2\nwait 0.1\nshow"));
	}

	[Fact]
	public void ResearchIsPaidFromTheTopicsColour() {
		Open(() => { Active.research[1].isLocked = false; Active.neu = 100000; Active.alienTotal[4] = 1; });
		Do("click ToPage2\nwait 2\nclick Close\nwait 1\nclick Research\nwait 0.1");
		Assert.Equal(0, Active.alienTotal[4]);
		// Research 1 is paid with a colour-4 alien and takes 60 s.
		Assert.Equal(60, Active.research[1].timeleft, 0);
	}
}
