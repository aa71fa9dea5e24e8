/*
 * Exercises the main menu of a new game: scene buttons, the first-visit tutorial, header values,
 * the refuel timer and its reset, the ad fallback, income per second, achievements, auto rescue
 * and time away. RescueAndReturn plays one mission to its end and comes back, which starts the
 * refuel timer and earns the first achievement.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuMainTests : GameTest {
	[Fact]
	public void ButtonsOpenTheirScreens() {
		NewGame();
		foreach (var (button, scene) in new[] { ("Colonize", "menuAliens"), ("Achievements", "menuAchievements"), ("Options", "menuOptions") }) {
			// The Close clicks dismiss any first-visit pop-ups, and Back returns to the main menu
			// before the next button.
			Assert.Contains("scene " + scene, Do($"click {button}\nwait 0.1\nclick Close\nclick Close\nclick Close\nclick Close\nshow"));
			Do("click Back\nwait 0.1");
		}
		Assert.Contains("scene menuLoad", Do("click LogOut\nshow"));
		Assert.Contains("scene mission", Do("click Slot1\nwait 0.1\nclick Play\nshow"));
	}

	[Fact]
	public void TutorialShowsThreePopUpsOnTheFirstVisitOnly() {
		Start("tap 1 1\nwait 0.1\nclick Slot1\nwait 0.1");
		string screen = Do("show");
		Assert.Contains("PopUpText \"Welcome to", screen);
		Assert.Contains("[Colonize] (not interactable)", screen);
		// While the three pop-ups show, time stands still and Colonize cannot be pressed; leaving
		// and reopening the slot shows none again.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("[Colonize]\n", Do("click Close\nclick Close\nclick Close\nshow"));
		Assert.DoesNotContain("PopUpText", Do("key escape\nwait 0.1\nclick Slot1\nwait 0.1\nshow"));
	}

	[Fact]
	public void HeaderShowsTheSave() {
		NewGame();
		Active.neu = 123456;
		Active.alienTotal[3] = 7;
		Active.prestige[2] = 2;
		string screen = Do("show");
		// 123456 is past 100,000, so it is shortened to 123K; Yellow has no shifts and gets no
		// text.
		Assert.Contains("Neu \"123K\"", screen);
		Assert.Contains("Energy \"5\"", screen);
		Assert.Contains("Red \"7\"", screen);
		Assert.Contains("PurpleShifts \"2\"", screen);
		Assert.DoesNotContain("YellowShifts \"", screen);
	}

	void RescueAndReturn() {
		Do("click Play\nwait 0.1\nclick Close\nclick Close\nclick Close\nwait 1\nclick Pause\nclick End\nclick Return\nwait 0.1\nclick Close\nclick Close\nwait 0.1");
	}

	[Fact]
	public void RefuelTimerRunsAndResetCostsTwoEnergy() {
		NewGame();
		RescueAndReturn();
		string screen = Do("wait 1\nshow");
		Assert.Contains("RefuelTimer \"2:5", screen);
		Assert.DoesNotContain("[Play]", screen);
		// A finished mission starts the refuel timer near 180 s and hides Play; Reset costs 2
		// energy and clears it.
		Assert.True(Active.cdTimer > 170 && Active.cdTimer < 180);
		int energy = Active.energy;
		Do("click Reset");
		Assert.Equal(energy - 2, Active.energy);
		Assert.Equal(0, Active.cdTimer);
		Assert.Contains("[Play]", Do("show"));
		Active.energy = 1;
		Active.StartTimer();
		// With only 1 energy, Reset does nothing: energy stays at 1 and the timer keeps running.
		Do("wait 1\nclick Reset\nwait 1");
		Assert.Equal(1, Active.energy);
		Assert.True(Active.cdTimer > 170);
	}

	[Fact]
	public void AdFallbackGrantsTwoEnergyAfterEightSeconds() {
		NewGame();
		Active.StartTimer();
		string screen = Do("wait 0.1\nshow");
		Assert.Contains(InternetChecker.isInternet ? "[Ad]" : "NoConnection", screen);
		Assert.Equal(InternetChecker.isInternet, Application.internetReachability != NetworkReachability.NotReachable);
		// Setting saveTable[activeIndex] changes what Active reads, as the next check expects 3.
		Save.saveTable[Save.activeIndex].energy = 3;
		Assert.Contains("Loading \"Loading...\"", Do("click Ad\nwait 1\nshow"));
		Assert.Equal(3, Active.energy);
		// The fallback shows Loading for about eight seconds and then adds 2 energy, taking it
		// from 3 to 5.
		Assert.DoesNotContain("Loading", Do("wait 8\nshow"));
		Assert.Equal(5, Active.energy);
	}

	[Fact]
	public void NeuGrowsEachSecondByTheColonies() {
		NewGame();
		Active.colony[0] = 10;
		// The first wait lines up with the one-second tick; ten row-0 colonies then add 20 a
		// second, shown as +20.
		Do("wait 1.1");
		var before = BigInteger.ToInt32(Active.neu);
		string screen = Do("wait 1\nshow");
		Assert.Equal(before + 20, BigInteger.ToInt32(Active.neu));
		Assert.Contains("PlusText \"+20\"", screen);
	}

	[Fact]
	public void AchievementUnlocksOnceWithItsBannerAndOneEnergy() {
		NewGame();
		RescueAndReturn();
		string screen = Do("wait 1\nshow");
		Assert.Contains("AchName \"Experienced Explorer\"", screen);
		// The first finished mission unlocks achievement 13 and adds one energy, 5 to 6; unlocking
		// it again adds nothing.
		Assert.Equal(6, Active.energy);
		Assert.False(Active.achieve[13].isLocked);
		Do("wait 3");
		Save.UnlockAchievement(13);
		Assert.Equal(6, Active.energy);
	}

	[Fact]
	public void AutoRescueBanksItsResults() {
		NewGame();
		Active.research[9].lvl = 1;
		Do("key escape\nwait 0.1\nclick Slot1\nwait 0.1");
		Do("click Auto\nwait 0.1");
		// With research 9, Auto runs for about two minutes, so after one second the timer reads
		// 1:5x.
		Assert.Contains("AutoTimer \"1:5", Do("wait 1\nshow"));
		var neu = BigInteger.ToInt32(Active.neu);
		string screen = Do("wait 120\nshow");
		Assert.Contains("AutoNeu \"", screen);
		int gained = Active.alienTotal.Sum();
		// The 120 s run brings between 40 and 150 aliens in all and at least 15000 neu.
		Assert.InRange(gained, 5 * 8, 5 * 30);
		Assert.True(BigInteger.ToInt32(Active.neu) >= neu + 15000);
		string[] colors = { "Yellow", "Green", "Purple", "Red", "Blue" };
		for (int i = 0; i < 5; i++) Assert.Contains($"Auto{colors[i]} \"{Active.alienTotal[i]}\"", screen);
		for (int i = 0; i < 5; i++) Active.alienTotal[i] = 0;
		// With research 4 at level 1, the next auto result is all yellow, so colour 0 holds every
		// alien.
		Active.research[4].lvl = 1;
		Active.autoTimer = 0.5f;
		Do("wait 1");
		Assert.InRange(Active.alienTotal[0], 5 * 8, 5 * 30);
		Assert.Equal(Active.alienTotal[0], Active.alienTotal.Sum());
	}

	[Fact]
	public void TimeAwayIsFilledIn() {
		NewGame();
		Active.colony[0] = 10;
		Do("wait 1.1");
		var neu = BigInteger.ToInt32(Active.neu);
		string screen = Do("away 600\nwait 0.1\nshow");
		Assert.Contains("AutoTitle \"While you were away...\"", screen);
		// Ten row-0 colonies earn 20 a second, so 600 s away gives 12,000; the range leaves room
		// for ticks during the waits.
		Assert.Contains("AutoNeu \"12,000 Neu\"", screen);
		Assert.InRange(BigInteger.ToInt32(Active.neu), neu + 12000, neu + 12100);
	}

	[Fact]
	public void UnlockAllAndShowAchievement() {
		NewGame();
		Do("click UnlockAll");
		Assert.All(Active.research, t => Assert.False(t.isLocked));
		// ShowAchievement(42) shows the banner of the last of the 43 achievements.
		GameObject.Find("Menu").GetComponent<menuMainScript>().ShowAchievement(42);
		Assert.Contains("AchName \"Paramount Position\"", Do("show"));
	}
}
