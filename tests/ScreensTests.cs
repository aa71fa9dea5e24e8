/*
 * Drives the achievements, options, controls and credits screens from a fresh game by passing
 * scripted command strings to Do. Each test checks the text dump that a show step returns, or
 * checks live objects and prefs. The options test also restarts with Engine.Reset and Start to
 * confirm that the sound setting carries over to the next run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreensTests : GameTest {
	[Fact]
	public void AchievementsListEveryCellWithLockOrTrophy() {
		NewGame();
		// Unlocking one entry lets a single test see both cell states. The test relies on this
		// entry being the one titled Experienced Explorer.
		Active.achieve[13].isLocked = false;
		string screen = Do("click Achievements\nwait 0.1\nshow");
		var lines = screen.Split('\n');
		Assert.Equal(43, lines.Count(l => l.Contains("AchCell(Clone)")));
		int i = System.Array.FindIndex(lines, l => l.Contains("\"Experienced Explorer\""));
		// In the dump, a cell's image line sits two lines below its title line.
		Assert.Contains("Trophy image trophy", lines[i + 2]);
		i = System.Array.FindIndex(lines, l => l.Contains("\"Prismatic Performance\""));
		Assert.Contains("Lock image lock", lines[i + 2]);
		Assert.Contains("scene menuMain", Do("click Back\nshow"));
	}

	[Fact]
	public void OptionsFlipTheirPrefsAndLast() {
		NewGame();
		string screen = Do("click Options\nwait 0.1\nclick Sound\nclick MusicToggle\nwait 0.1\nshow");
		Assert.Contains("SoundIcon image sound off", screen);
		Assert.Contains("MusicToggleText \"Music: Off\"", screen);
		Assert.Contains("Music volume 0", screen);
		// Saving flushes the prefs to PlayerPrefs.txt, so the file read sees Sound stored as the
		// int 0.
		PlayerPrefs.Save();
		Assert.Contains("i Sound 0", File.ReadAllText("PlayerPrefs.txt"));
		Engine.Reset();
		// The tap skips the splash and Slot1 loads a game. The three Close clicks must run before
		// the Options button can be reached.
		screen = Start("tap 1 1\nwait 0.1\nclick Slot1\nwait 0.1\nclick Close\nclick Close\nclick Close\nclick Options\nwait 0.1\nshow");
		Assert.Contains("SoundIcon image sound off", screen);
		Assert.Contains("SoundIcon image sound on", Do("click Sound\nwait 0.1\nshow"));
		// The second click on Sound flips the icon back and also stores 1 in the prefs.
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Contains("scene credits", Do("click Credits\nshow"));
	}

	[Fact]
	public void ControlsMakeTheCaptureTapDeployTheNextCircle() {
		NewGame();
		Do("click Options\nwait 0.1\nclick Controls\nclick Back\nwait 0.1\nclick Play\nwait 0.1\nclick Close\nclick Close\nclick Close\nwait 0.1");
		Do("tap 400 240\nwait 1\ntap 500 300\nwait 0.5");
		var player = GameObject.Find("Player");
		Assert.True(player.GetComponent<playerScript>().isAoeActive);
		// With precision 0, the player's screen x must round to the second tap's x of 500.
		Assert.Equal(500, Camera.main.WorldToScreenPoint(player.transform.position).x, 0);
	}

	[Fact]
	public void CreditsShowOneAfterAnother() {
		NewGame();
		Do("click Options\nwait 0.1\nclick Credits\nwait 0.1");
		// The checks come 1 s, 7 s and 13 s after opening, so each credit is expected 6 s after
		// the one before it.
		Assert.Contains("\"Creator:", Do("wait 1\nshow"));
		Assert.Contains("\"Designer:", Do("wait 6\nshow"));
		Assert.Contains("\"Programmer:", Do("wait 6\nshow"));
		Assert.Contains("scene menuMain", Do("click Back\nshow"));
	}
}
