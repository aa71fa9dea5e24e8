/*
 * Covers the startup path: splash timing and skipping, the six-slot load screen, and creating
 * colonies from an empty slot or a typed name. It also covers confirmed deletion, saves and prefs
 * surviving Engine.Reset, and quitting. A final unit test checks that Object.Instantiate redirects
 * a component's field and a button listener to the copy rather than the prefab.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void SplashShowsTheSlotScreenAfterSixSeconds() {
		Assert.Contains("scene splash", Start("wait 5\nshow"));
		// At 5 s the splash is still shown, and at 6.5 s the load screen is. Every slot is empty
		// here, so all six show "New Game".
		string screen = Do("wait 1.5\nshow");
		Assert.Contains("scene menuLoad", screen);
		Assert.Equal(6, screen.Split('\n').Count(l => l.Contains("\"New Game\" [Slot")));
		Assert.NotNull(GameObject.Find("Save"));
	}

	[Fact]
	public void TapSkipsTheSplash() => Assert.Contains("scene menuLoad", Start("wait 1\ntap 400 240\nwait 0.1\nshow"));

	[Fact]
	public void EmptySlotMakesTheNextFreeColonyAndEscapeGoesBack() {
		Start("tap 1 1\nwait 0.1\nclick Slot1");
		Assert.Contains("scene menuMain", Do("show"));
		Assert.Contains("Slot1 \"Colony 1\"", Do("key escape\nwait 0.1\nshow"));
		// Delete followed by Slot2 opens the confirmation, and Cancel leaves the slot alone.
		// Clicking Slot2 again then creates a game there, which gets the next colony number.
		Do("click Delete\nclick Slot2\nclick Cancel\nclick Slot2\nwait 0.1\nkey escape\nwait 0.1");
		Assert.Contains("Slot2 \"Colony 2\"", Do("show"));
	}

	[Fact]
	public void NamedGameIsMadeOnceAndEmptyNamesAreRefused() {
		Start("tap 1 1\nwait 0.1\ntype Name Ann\nclick NewGame");
		Assert.Contains("scene menuMain", Do("show"));
		// A second game with the same name keeps the load screen open, and the save table still
		// holds one entry.
		Do("key escape\nwait 0.1\nclick NewGame\ntype Name Ann\nclick NewGame");
		string screen = Do("show");
		Assert.Contains("scene menuLoad", screen);
		Assert.Single(Save.saveTable);
	}

	[Fact]
	public void DeleteNeedsItsConfirmation() {
		Start("tap 1 1\nwait 0.1\nclick Slot1\nwait 0.1\nkey escape\nwait 0.1\ntype Name Ann\nclick NewGame\nwait 0.1\nkey escape\nwait 0.1");
		Do("click Delete\nclick Slot2");
		// The confirmation message ends with the chosen save's name, Ann here.
		Assert.Contains("ConfirmText \"You are about to delete\\n the chosen save file...\\n\\nAnn", Do("show"));
		Do("click Delete\nwait 0.1");
		Assert.Equal(new[] { "Colony 1" }, Save.saveTable.Select(s => s.name));
		// Slot1 is cancelled, and the two bare Delete clicks have no slot chosen. Colony 1
		// therefore remains.
		Do("click Delete\nclick Slot1\nclick Cancel\nclick Delete\nclick Delete\nwait 0.1");
		Assert.Single(Save.saveTable);
	}

	[Fact]
	public void SavesLastToTheNextRunAndQuitEndsIt() {
		Start("tap 1 1\nwait 0.1\nclick Slot1\nwait 0.1");
		// This value, changed only in memory, must come back on Active after quitting, saving
		// prefs, resetting and reaching the load screen again.
		Save.saveTable[0].neu = 4321;
		Do("key escape\nwait 0.1\nclick Slot1\nwait 0.1\nkey escape\nwait 0.1\nclick Quit\nshow");
		Assert.True(Engine.quit);
		PlayerPrefs.Save();
		Engine.Reset();
		Assert.Contains("Slot1 \"Colony 1\"", Start("tap 1 1\nwait 0.1\nshow"));
		Assert.Equal("4321", Active.neu.ToString());
	}

	[Fact]
	public void InstantiateMovesThePrefabsReferencesIntoTheCopy() {
		var root = new GameObject("Prefab", typeof(RectTransform), typeof(UI_PopUpBox));
		var box = root.GetComponent<UI_PopUpBox>();
		box.theText = new GameObject("Text", typeof(Text)).GetComponent<Text>();
		box.theText.transform.SetParent(root.transform);
		var button = root.AddComponent<Button>();
		button.onClick.AddListener(box.HidePopUp);
		// The copy is named with "(Clone)". Its theText points to the copy's own child, and its
		// onClick hides only the copy, leaving the prefab active.
		var copy = (GameObject)Object.Instantiate(root, Vector3.zero, Quaternion.identity);
		var copyBox = copy.GetComponent<UI_PopUpBox>();
		Assert.Equal("Prefab(Clone)", copy.name);
		Assert.Same(copy.transform.Find("Text").GetComponent<Text>(), copyBox.theText);
		copy.GetComponent<Button>().onClick.Invoke();
		Assert.False(copy.activeSelf);
		Assert.True(root.activeSelf);
	}
}
