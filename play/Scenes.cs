// One builder a scene: the objects the scripts find or read, the field values the Unity editor
// would hold, and each Button wired to the handler the scripts give it. Art and sound are blank
// placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes {
	public static void Register() {
		// Each name is paired with the builder that makes that scene. The last seven make small
		// one-script scenes, each with a Main Camera.
		Engine.Register("splash", Splash);
		Engine.Register("menuLoad", MenuLoad);
		Engine.Register("menuMain", MenuMain);
		Engine.Register("mission", Mission);
		Engine.Register("menuAliens", MenuAliens);
		Engine.Register("menuAchievements", MenuAchievements);
		Engine.Register("menuOptions", MenuOptions);
		Engine.Register("credits", Credits);
		// This scene's camera is perspective; MenuSimpleJS keeps the orthographic default.
		Engine.Register("ExamplePunchJS", () => { Go("Cube", null, typeof(ExamplePunchJS)); MainCamera(false); });
		Engine.Register("MenuSimpleJS", () => { Go("Menu", null, typeof(MenuSimpleJS)); MainCamera(); });
		Engine.Register("SlideImageIn", SlideImage);
		Engine.Register("MoveLocalCurveJS", MoveLocalCurve);
		Engine.Register("RollABall", RollABall);
		Engine.Register("ObjectLabel", Label);
		Engine.Register("ObliqueNear", Oblique);
	}

	/// <summary>
	/// Each name's index is the color number the scripts get, Yellow 0 to Blue 4. Aliens, Header,
	/// Mission and the btnColors in MenuAliens all follow this order.
	/// </summary>
	static readonly string[] Colors = { "Yellow", "Green", "Purple", "Red", "Blue" };

	static GameObject Go(string name, Transform parent, params Type[] types) {
		var o = new GameObject(name, types);
		// Passing false keeps the local transform values, so a new object sits at its parent's
		// origin.
		if (parent != null) o.transform.SetParent(parent, false);
		return o;
	}

	/// <summary>
	/// RectTransform goes first in the component list, so every UI object has one for the scripts'
	/// rect fields and for the canvas sizing.
	/// </summary>
	static GameObject Ui(string name, Transform parent, params Type[] types) => Go(name, parent, types.Prepend(typeof(RectTransform)).ToArray());

	static Text Txt(string name, Transform parent, string text = "") {
		var t = Ui(name, parent, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	static Button Btn(string name, Transform parent, UnityAction onClick, bool disable = false) {
		var b = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
		// A null onClick leaves the button with no listener, so clicking it invokes nothing.
		if (onClick != null) b.onClick.AddListener(onClick);
		// Every button built with disable set also gets a UI_buttonDisable on its object.
		if (disable) b.gameObject.AddComponent<UI_buttonDisable>();
		return b;
	}

	static Transform Canvas(string tag = "Primary Canvas") {
		var c = Ui("Canvas", null, typeof(Canvas));
		c.tag = tag;
		// The size is read from Screen once, when the scene is built.
		c.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		return c.transform;
	}

	static Camera MainCamera(bool orthographic = true) {
		var cam = Go("Main Camera", null, typeof(Camera)).GetComponent<Camera>();
		// Camera.main searches for this tag, so this is the camera Program.Show projects positions
		// through.
		cam.tag = "MainCamera";
		cam.orthographic = orthographic;
		cam.transform.position = new Vector3(0, 0, -10);
		return cam;
	}

	/// <summary>
	/// Everything under this inactive holder is a template: Program.Show skips it and Program.Find
	/// never reaches it, so templates never appear in the output or take clicks.
	/// </summary>
	static Transform Prefabs(Transform parent = null) {
		var p = Go("prefabs", parent);
		p.SetActive(false);
		return p.transform;
	}

	/// <summary>
	/// Art and sound carry only a name, and that name is what Program.Show prints after "image".
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };
	static AudioClip Sound(string name) => new AudioClip { name = name };
	/// <summary>
	/// Five sprites in Colors order, from "alien Yellow" at index 0 to "alien Blue" at 4.
	/// </summary>
	static Sprite[] Aliens() => Colors.Select(c => Art("alien " + c)).ToArray();

	static AudioSource Music() {
		var m = Go("Music", null, typeof(AudioSource), typeof(musicScript));
		return m.GetComponent<AudioSource>();
	}

	static UI_PopUpBox PopUp(Transform canvas) {
		// The Close button is wired to HidePopUp before the box is hidden, and the whole box,
		// button included, starts inactive.
		var box = Ui("PopUp", canvas, typeof(Image), typeof(UI_PopUpBox)).GetComponent<UI_PopUpBox>();
		box.theText = Txt("PopUpText", box.transform);
		box.arrow = Ui("Arrow", box.transform, typeof(Image)).GetComponent<RectTransform>();
		Btn("Close", box.transform, box.HidePopUp);
		box.gameObject.SetActive(false);
		return box;
	}

	/// <summary>
	/// Returns a hidden "Loading..." text and a popup, which the menu builders unpack into
	/// loadingScreen and UI_popup.
	/// </summary>
	static (GameObject, Transform) LoadingAndPopUp(Transform canvas) {
		var loading = Txt("Loading", canvas, "Loading...").gameObject;
		loading.SetActive(false);
		return (loading, PopUp(canvas).transform);
	}

	static Transform Message(Transform prefabs) {
		var m = Ui("Message", prefabs, typeof(Text), typeof(UI_textMsg));
		// The "Message" tag marks the template, and its UI_textMsg holds the template's own Text
		// and RectTransform.
		m.tag = "Message";
		var msg = m.GetComponent<UI_textMsg>();
		msg.theText = m.GetComponent<Text>();
		msg.rect = m.GetComponent<RectTransform>();
		return m.transform;
	}

	// The header of the menus: neu with its "+N", energy, the auto-rescue timer, the colonist
	// totals and their prestige counts.
	static void Header(Transform canvas) {
		var neu = Ui("Neu", canvas, typeof(Text), typeof(UI_neuTotal)).GetComponent<UI_neuTotal>();
		var plus = Ui("Plus", neu.transform);
		neu.plusRect = plus.GetComponent<RectTransform>();
		neu.plusText = Txt("PlusText", plus.transform);
		neu.plusAlien = Ui("PlusAlien", plus.transform, typeof(Image)).GetComponent<Image>();
		neu.alienSprites = Aliens();
		neu.energyText = Txt("Energy", canvas);
		neu.UI_auto = Ui("AutoBox", canvas);
		neu.autoText = Txt("AutoTimer", neu.UI_auto.transform);
		// For each color i there is a total text named after the color and a second text named,
		// for example, "YellowShifts"; both get color i.
		for (int i = 0; i < 5; i++) {
			Ui(Colors[i], canvas, typeof(Text), typeof(UI_color)).GetComponent<UI_color>().color = i;
			var p = Ui(Colors[i] + "Shifts", canvas, typeof(Text), typeof(UI_colorPrestige)).GetComponent<UI_colorPrestige>();
			p.color = i;
			p.txt = p.GetComponent<Text>();
		}
	}

	static void Splash() {
		var save = Go("Save", null, typeof(saveScript)).GetComponent<saveScript>();
		// The banner templates hang under the Save object, inside its inactive holder, and both
		// banners carry the tag "Achievement".
		var prefabs = Prefabs(save.transform);
		var ach = Ui("AchievementBanner", prefabs, typeof(Image), typeof(UI_ach)).GetComponent<UI_ach>();
		ach.tag = "Achievement";
		ach.rect = ach.GetComponent<RectTransform>();
		ach.aName = Txt("AchName", ach.transform);
		ach.desc = Txt("AchDesc", ach.transform);
		save.achPrefab = ach.transform;
		var auto = Ui("AutoBanner", prefabs, typeof(Image), typeof(UI_auto)).GetComponent<UI_auto>();
		auto.tag = "Achievement";
		auto.rect = auto.GetComponent<RectTransform>();
		auto.title = Txt("AutoTitle", auto.transform);
		auto.neu = Txt("AutoNeu", auto.transform);
		auto.amounts = Colors.Select(c => Txt("Auto" + c, auto.transform)).ToArray();
		auto.energy = Txt("AutoEnergy", Ui("EnergyRow", auto.transform).transform);
		save.autoPrefab = auto.transform;
		var canvas = Canvas();
		save.fader = Ui("Fader", canvas, typeof(Image)).GetComponent<Image>();
		save.fader.sprite = Art("fader");
		Go("Splash", null, typeof(skipSplash));
		MainCamera();
	}

	static void MenuLoad() {
		var canvas = Canvas();
		var menu = Go("Menu", null, typeof(menuLoadScript)).GetComponent<menuLoadScript>();
		for (int i = 0; i < 6; i++) {
			// slot copies i for the listener. A lambda over i itself would see 6, its value after
			// the loop, on every click.
			int slot = i;
			var b = Btn("Slot" + (i + 1), canvas, () => menu.ButtonLoad(slot));
			b.gameObject.AddComponent<Text>();
			// fileNum is zero-based while the names start at 1, so "click Slot1" calls
			// ButtonLoad(0).
			b.gameObject.AddComponent<UI_fileButton>().fileNum = i;
		}
		menu.input = Ui("Name", canvas, typeof(InputField));
		Btn("NewGame", canvas, menu.ButtonNewGame);
		Btn("Delete", canvas, menu.ButtonDelete);
		Btn("Quit", canvas, menu.ButtonQuit);
		menu.ngBox = Ui("NewGameBox", canvas);
		menu.delBox = Ui("DeleteBox", canvas);
		Txt("DeleteHint", menu.delBox.transform, "Choose the save to delete.");
		Btn("Cancel", menu.delBox.transform, menu.ButtonCancel);
		menu.confBox = Ui("ConfirmBox", canvas);
		menu.delText = Txt("ConfirmText", menu.confBox.transform).gameObject;
		MainCamera();
	}

	static void MenuMain() {
		var canvas = Canvas();
		var menu = Go("Menu", null, typeof(AudioSource), typeof(menuMainScript)).GetComponent<menuMainScript>();
		menu.audioSource = menu.GetComponent<AudioSource>();
		menu.clickClip = Sound("click");
		Header(canvas);
		menu.UI_rescue = new[] {
			Btn("Play", canvas, menu.ButtonRescue, true).gameObject,
			Btn("Auto", canvas, menu.ButtonAutoRescue, true).gameObject,
		};
		// Play and Auto start hidden, so they take no clicks until a script activates them; "click
		// Play" before then prints "no button Play".
		foreach (var r in menu.UI_rescue) r.SetActive(false);
		menu.UI_timer = Ui("Refuel", canvas);
		Ui("RefuelTimer", menu.UI_timer.transform, typeof(Text), typeof(UI_timer));
		Btn("Reset", menu.UI_timer.transform, menu.ButtonResetTimer, true);
		menu.UI_btnAd = Btn("Ad", menu.UI_timer.transform, menu.ButtonWatchAd, true).gameObject;
		menu.UI_btnNoCon = Txt("NoConnection", menu.UI_timer.transform, "No connection").gameObject;
		// The refuel panel starts hidden, and with it Reset, Ad and the No connection text.
		menu.UI_timer.SetActive(false);
		Btn("Colonize", canvas, menu.ButtonColonize, true);
		Btn("Achievements", canvas, menu.ButtonAchieve, true);
		Btn("Options", canvas, menu.ButtonOptions, true);
		Btn("LogOut", canvas, menu.ButtonLogOut, true);
		Btn("UnlockAll", canvas, menu.ButtonUnlockAll, true);
		(menu.loadingScreen, menu.UI_popup) = LoadingAndPopUp(canvas);
		Music();
		MainCamera();
	}

	static Transform Body(string name, Transform prefabs, string tag, string color = "") {
		// Every body gets a 0.3 radius collider and a sprite named after it. Power-ups pass no
		// color and keep an empty enemyColor.
		var o = Go(name, prefabs, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(enemyScript));
		o.tag = tag;
		o.GetComponent<SpriteRenderer>().sprite = Art(name);
		o.GetComponent<CircleCollider2D>().radius = 0.3f;
		o.GetComponent<enemyScript>().enemyColor = color;
		return o.transform;
	}

	static void Mission() {
		var canvas = Canvas();
		var prefabs = Prefabs();
		var player = Go("Player", null, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(playerScript)).GetComponent<playerScript>();
		// The player gets a 2.5 radius collider and starts at zero x and y scale; sessNeu starts
		// as a zero BigInteger.
		player.GetComponent<CircleCollider2D>().radius = 2.5f;
		player.transform.localScale = new Vector3(0, 0, 1);
		player.sessNeu = new BigInteger();
		player.clickClip = Sound("click");
		player.rescueClips = new[] { Sound("rescue") };
		player.UI_score = Txt("Score", canvas).gameObject;
		player.UI_multi = Txt("Multi", canvas).gameObject;
		// The timer and the color texts here have isGame set; the menus build the same components
		// without it.
		Ui("Timer", canvas, typeof(Text), typeof(UI_timer)).GetComponent<UI_timer>().isGame = true;
		for (int i = 0; i < 5; i++) {
			var c = Ui(Colors[i], canvas, typeof(Text), typeof(UI_color)).GetComponent<UI_color>();
			c.color = i;
			c.isGame = true;
		}
		player.UI_pause = Btn("Pause", canvas, player.ButtonPause).gameObject;
		player.UI_menu = Ui("PauseMenu", canvas, typeof(Image));
		// Resume calls ButtonPause, the same handler as the Pause button.
		Btn("Resume", player.UI_menu.transform, player.ButtonPause);
		Btn("End", player.UI_menu.transform, player.ButtonShowEnd);
		player.UI_menu.SetActive(false);
		player.UI_return = Btn("Return", canvas, player.ButtonQuit).gameObject;
		player.UI_return.SetActive(false);
		player.UI_popup = PopUp(canvas).transform;
		player.UI_msg = Message(prefabs);
		var sct = Ui("ScoreText", prefabs, typeof(Text), typeof(sct));
		player.sctObject = sct.transform;
		player.smokeObject = Go("smoke", prefabs, typeof(SpriteRenderer)).transform;
		var hole = Go("black hole", prefabs, typeof(SpriteRenderer), typeof(blackHoleScript));
		player.blackHoleObject = hole.transform;
		var spawn = Go("spawn zone", null, typeof(spawnScript)).GetComponent<spawnScript>();
		spawn.transform.position = new Vector3(0, 7, 0);
		// enemyObjects holds the five aliens at 0 to 4 and the five clumps at 5 to 9, both in
		// Colors order. They have lower-case names such as "alien yellow" and the tags "enemy" and
		// "enemyGroup".
		var colors = Colors.Select(c => c.ToLower()).ToArray();
		spawn.enemyObjects = colors.Select(c => Body("alien " + c, prefabs, "enemy", c))
			.Concat(colors.Select(c => Body("clump " + c, prefabs, "enemyGroup", c))).ToArray();
		// Each power object's tag is its own name, for example "power grav", and its enemyColor is
		// empty.
		spawn.powerObjects = new[] { "power grav", "power flip", "power ghost", "power hole", "chest", "power size", "power speed", "research", "power energy" }
			.Select(t => Body(t, prefabs, t)).ToArray();
		// The two radius-1000 killzones leave a gap between them: their edges are at y -8 (-1008 +
		// 1000) and y 10 (1010 - 1000).
		foreach (var y in new[] { -1008f, 1010f }) {
			var kill = Go("killzone", null, typeof(CircleCollider2D));
			kill.tag = "killzone";
			kill.GetComponent<CircleCollider2D>().radius = 1000;
			kill.transform.position = new Vector3(0, y, 0);
		}
		MainCamera();
	}

	static void MenuAliens() {
		var canvas = Canvas();
		var prefabs = Prefabs();
		var menu = Go("Menu", null, typeof(AudioSource), typeof(menuAliensScript)).GetComponent<menuAliensScript>();
		menu.audioSource = menu.GetComponent<AudioSource>();
		menu.clickClip = Sound("click");
		// One color per entry of Colors, in the same order.
		menu.btnColors = new[] { Color.yellow, Color.green, new Color(0.39f, 0, 1), Color.red, new Color(0, 1, 1) };
		menu.charIcons = Aliens();
		menu.UI_msg = Message(prefabs);
		Header(canvas);
		var pages = Ui("Pages", canvas, typeof(ScrollRect), typeof(UI_PageScroll)).GetComponent<UI_PageScroll>();
		pages.scr = pages.GetComponent<ScrollRect>();
		// The chained assignment gives the menu and the page scroller the same Blocker object.
		menu.blocker = pages.blocker = Ui("Blocker", canvas, typeof(Image));
		menu.scrollPages = Enumerable.Range(1, 4).Select(i => Ui("Page" + i, pages.transform)).ToArray();
		for (int i = 0; i < 4; i++) {
			int page = i;
			// page copies i for the same reason as slot in MenuLoad: ToPage1 calls ChangePage(0)
			// and ToPage4 calls ChangePage(3).
			Btn("ToPage" + (i + 1), canvas, () => pages.ChangePage(page));
		}
		Transform colonies = menu.scrollPages[0].transform;
		// Every colony row repeats the child names Button_1, Button_10 and Button_100, so reaching
		// another colony needs the count: "click Button_1 3" presses the third row's x1 button.
		// These buttons get no listener here.
		for (int i = 0; i < 8; i++) {
			var row = Ui("Colony" + (i + 1), colonies);
			var b1 = Btn("Button_1", row.transform, null);
			Txt("Text", b1.transform, "x1");
			var alien = Ui("Image_Alien", b1.transform, typeof(Image));
			Txt("Text_CostAlien", alien.transform);
			Txt("Text_CostNeu", b1.transform);
			Txt("Text_LVL", b1.transform);
			Txt("Text", Btn("Button_10", row.transform, null).transform, "x10");
			Txt("Text", Btn("Button_100", row.transform, null).transform, "x100");
			Txt("Text_NPS", row.transform);
			menu.UI_colonies[i] = row;
			// The first colony has no requirement. Colony i names cons.colReq[i] of colony i - 1,
			// whose name is read from cons.colNames.
			menu.UI_reqs[i] = Txt("Requirement" + (i + 1), colonies, i == 0 ? "" : $"Requires {cons.colReq[i]} {cons.colNames[i - 1]}").gameObject;
			menu.UI_colLocks[i] = Ui("Lock" + (i + 1), colonies, typeof(Image)).GetComponent<Image>();
		}
		for (int i = 0; i < 5; i++) {
			int color = i;
			// YellowColonists calls ButtonChangeColor(0) and BlueColonists calls
			// ButtonChangeColor(4).
			Btn(Colors[i] + "Colonists", colonies, () => menu.ButtonChangeColor(color));
			menu.UI_aliens[i] = Ui(Colors[i] + "Chosen", colonies, typeof(Image));
		}
		// The research grid lives on the second page, and its cell and locked templates share the
		// "research cell" tag.
		var grid = Ui("ResearchGrid", menu.scrollPages[1].transform, typeof(researchGrid)).GetComponent<researchGrid>();
		Btn("NextTopics", menu.scrollPages[1].transform, grid.ButtonBuild);
		grid.cellPrefab = ResearchCell(prefabs);
		var locked = Ui("LockedCell", prefabs, typeof(Image));
		locked.tag = "research cell";
		Txt("LockedText", locked.transform, "Locked");
		grid.lockedPrefab = locked.transform;
		// The third page gets one NPS text per colony, named from cons.colNames.
		for (int i = 0; i < 8; i++) menu.UI_colNPS[i] = Txt(cons.colNames[i] + "NPS", menu.scrollPages[2].transform);
		Transform last = menu.scrollPages[3].transform;
		menu.UI_clone = Txt("ClonePrice", last).gameObject;
		// The Clone button always passes 1.
		Btn("Clone", last, () => menu.ButtonClone(1));
		menu.UI_btnRankUpText = Txt("RankUpText", Btn("RankUp", last, menu.ButtonRankUp).transform);
		Btn("Shift", last, menu.ButtonPrompt);
		// Shift calls ButtonPrompt and the Confirm inside ShiftBox calls ButtonPrestige; ShiftBox
		// is not hidden here.
		menu.confBox = Ui("ShiftBox", last);
		menu.UI_confirmText = Txt("ShiftText", menu.confBox.transform);
		Btn("Confirm", menu.confBox.transform, menu.ButtonPrestige);
		menu.UI_curStats = Ui("CurrentStats", canvas);
		menu.UI_totalNPSText = Txt("TotalNPS", menu.UI_curStats.transform);
		menu.dmText = Txt("DarkMatter", menu.UI_curStats.transform);
		menu.UI_rankText = Txt("Rank", menu.UI_curStats.transform);
		menu.UI_rankBonusText = Txt("RankBonus", menu.UI_curStats.transform);
		menu.UI_ltStats = Ui("LifetimeStats", canvas);
		// UI_ltText keeps this order, from TotalNeu at index 0 through Clones at 9.
		string[] stats = { "TotalNeu", "SpentNeu", "TotalColonists", "SpentColonists", "Colonies", "Games", "HighScore", "Shifts", "Ticks", "Clones" };
		menu.UI_ltText = stats.Select(n => Txt(n, menu.UI_ltStats.transform)).ToArray();
		Btn("Stats", canvas, menu.ButtonToggleStats, true);
		Btn("Back", canvas, menu.ButtonBack, true);
		(menu.loadingScreen, menu.UI_popup) = LoadingAndPopUp(canvas);
		Music();
		MainCamera();
	}

	static Transform ResearchCell(Transform prefabs) {
		// A template cell tagged "research cell". Its costs are grouped under NeuCost, AlienCost
		// and DarkMatterCost, and its timer under ResearchTimer.
		var cell = Ui("Cell", prefabs, typeof(Image), typeof(cellScript)).GetComponent<cellScript>();
		cell.tag = "research cell";
		cell.bgImage = cell.GetComponent<Image>();
		cell.lvl = Txt("Level", cell.transform);
		cell.tName = Txt("TopicName", cell.transform);
		cell.desc = Txt("Description", cell.transform);
		cell.neuObject = Ui("NeuCost", cell.transform);
		cell.cNeu = Txt("NeuCostText", cell.neuObject.transform);
		cell.alienObject = Ui("AlienCost", cell.transform);
		cell.alienImage = Ui("AlienIcon", cell.alienObject.transform, typeof(Image)).GetComponent<Image>();
		cell.cAlien = Txt("AlienCostText", cell.alienObject.transform);
		// Six icons: the five Colors sprites, then "alien any" at index 5.
		cell.alienIcons = Aliens().Append(Art("alien any")).ToArray();
		cell.dmObject = Ui("DarkMatterCost", cell.transform);
		cell.cDM = Txt("DarkMatterCostText", cell.dmObject.transform);
		cell.timerObject = Ui("ResearchTimer", cell.transform);
		cell.timeLeft = Txt("TimeLeft", cell.timerObject.transform);
		cell.timerFill = Ui("TimerFill", cell.timerObject.transform, typeof(Image)).GetComponent<RectTransform>();
		// The Research button calls ButtonBuy, and its Image and text are kept in the cell's
		// fields.
		var button = Btn("Research", cell.transform, cell.ButtonBuy);
		cell.btnImage = button.GetComponent<Image>();
		cell.buttonTxt = Txt("ResearchText", button.transform);
		cell.energyImage = Ui("EnergyIcon", button.transform, typeof(Image)).GetComponent<Image>();
		return cell.transform;
	}

	static void MenuAchievements() {
		var canvas = Canvas();
		var prefabs = Prefabs();
		var grid = Ui("Grid", canvas, typeof(achieveGrid)).GetComponent<achieveGrid>();
		// AchCell is a template under the inactive holder; its Lock and Trophy images carry the
		// sprites "lock" and "trophy".
		var cell = Ui("AchCell", prefabs, typeof(Image), typeof(achieveCell)).GetComponent<achieveCell>();
		cell.tName = Txt("AchName", cell.transform);
		cell.desc = Txt("AchDesc", cell.transform);
		cell.lockedImage = Ui("Lock", cell.transform, typeof(Image));
		cell.lockedImage.GetComponent<Image>().sprite = Art("lock");
		cell.trophyImage = Ui("Trophy", cell.transform, typeof(Image));
		cell.trophyImage.GetComponent<Image>().sprite = Art("trophy");
		grid.cellPrefab = cell.transform;
		Btn("Back", canvas, grid.ButtonBack);
		Music();
		MainCamera();
	}

	static void Toggle(Transform canvas, string name, UnityAction onClick, string pref, string off, string on) {
		// Icon and text both read the pref named pref. The sprite names come from its lower case,
		// so "Music" gives "music off" and "music on"; text0 is the off text and text1 the on
		// text.
		var b = Btn(name, canvas, onClick);
		var icon = Ui(name + "Icon", b.transform, typeof(Image), typeof(UI_toggle)).GetComponent<UI_toggle>();
		icon.prefName = pref;
		icon.mutedIcon = Art(pref.ToLower() + " off");
		icon.unmutedIcon = Art(pref.ToLower() + " on");
		var text = Ui(name + "Text", b.transform, typeof(Text), typeof(UI_textToggle)).GetComponent<UI_textToggle>();
		text.prefName = pref;
		text.text0 = off;
		text.text1 = on;
	}

	static void MenuOptions() {
		var canvas = Canvas();
		var menu = Go("Menu", null, typeof(AudioSource), typeof(menuOptions)).GetComponent<menuOptions>();
		menu.audioSource = menu.GetComponent<AudioSource>();
		menu.clickClip = Sound("click");
		Toggle(canvas, "Sound", menu.ButtonSoundToggle, "Sound", "Sound: Off", "Sound: On");
		// The button is named MusicToggle while its pref is Music; Music() below adds a separate
		// object named Music.
		Toggle(canvas, "MusicToggle", menu.ButtonMusicToggle, "Music", "Music: Off", "Music: On");
		Toggle(canvas, "Controls", menu.ButtonControlsToggle, "Controls", "Capture tap: capture only", "Capture tap: capture and deploy");
		Btn("Credits", canvas, menu.ButtonCredits);
		Btn("Back", canvas, menu.ButtonBack);
		Music();
		MainCamera();
	}

	static void Credits() {
		var canvas = Canvas();
		var credits = Go("Credits", null, typeof(creditsScript)).GetComponent<creditsScript>();
		// The six names stay null here. colors has six entries: the five color values, then white.
		credits.names = new string[6];
		credits.colors = new[] { Color.yellow, Color.green, new Color(0.39f, 0, 1), Color.red, new Color(0, 1, 1), Color.white };
		// The Message template sits in its own inactive holder.
		credits.UI_msg = Message(Prefabs());
		Btn("Back", canvas, credits.ButtonBack);
		Music();
		MainCamera();
	}

	static void SlideImage() {
		// A blank 200 by 200 texture named "grumpy".
		Go("Slider", null, typeof(SlideImageIn)).GetComponent<SlideImageIn>().grumpy = new Texture2D(200, 200) { name = "grumpy" };
		MainCamera();
	}

	static void MoveLocalCurve() {
		var curve = Go("Curve", null, typeof(MoveLocalCurveJS)).GetComponent<MoveLocalCurveJS>();
		// ContaingCube and LeanTweenLogo are empty objects with only a Transform.
		Go("ContaingCube", null);
		Go("LeanTweenLogo", null);
		var points = new[] { new Vector3(-3, 2, 0), new Vector3(3, 2, 0), new Vector3(3, -2, 0), new Vector3(0, -3, 0), new Vector3(-3, -2, 0) };
		// pt1 to pt5 are five top-level objects at these world positions, in order.
		var t = points.Select((p, i) => { var o = Go("pt" + (i + 1), null); o.transform.position = p; return o.transform; }).ToArray();
		(curve.pt1, curve.pt2, curve.pt3, curve.pt4, curve.pt5) = (t[0], t[1], t[2], t[3], t[4]);
		MainCamera(false);
	}

	static void RollABall() {
		var ball = Go("Ball", null, typeof(SphereCollider), typeof(RollABall)).GetComponent<RollABall>();
		ball.speed = 500;
		// The Follower camera is not tagged MainCamera, so Camera.main stays the Main Camera built
		// below.
		var follower = Go("Follower", null, typeof(Camera), typeof(FollowTransform));
		follower.GetComponent<FollowTransform>().targetTransform = ball.transform;
		MainCamera(false);
	}

	static void Label() {
		var label = Go("Label", null, typeof(ObjectLabel)).GetComponent<ObjectLabel>();
		label.GetComponent<GUIText>().text = "Label";
		label.isScrolling = true;
		MainCamera(false);
	}

	static void Oblique() {
		// The camera is perspective; if a script sets its projectionMatrix, Program.Show prints
		// it.
		var cam = MainCamera(false);
		var plane = Go("Plane", null);
		plane.transform.position = new Vector3(0, -1, 0);
		// The plane at y -1 is handed to ObliqueNear only after the component is added.
		cam.gameObject.AddComponent<ObliqueNear>().plane = plane.transform;
	}
}
