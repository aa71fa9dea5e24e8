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
		Engine.Register("splash", Splash);
		Engine.Register("menuLoad", MenuLoad);
		Engine.Register("menuMain", MenuMain);
	}

	static readonly string[] Colors = { "Yellow", "Green", "Purple", "Red", "Blue" };

	static GameObject Go(string name, Transform parent, params Type[] types) {
		var o = new GameObject(name, types);
		if (parent != null) o.transform.SetParent(parent, false);
		return o;
	}

	static GameObject Ui(string name, Transform parent, params Type[] types) => Go(name, parent, types.Prepend(typeof(RectTransform)).ToArray());

	static Text Txt(string name, Transform parent, string text = "") {
		var t = Ui(name, parent, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	static Button Btn(string name, Transform parent, UnityAction onClick, bool disable = false) {
		var b = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
		b.onClick.AddListener(onClick);
		if (disable) b.gameObject.AddComponent<UI_buttonDisable>();
		return b;
	}

	static Transform Canvas(string tag = "Primary Canvas") {
		var c = Ui("Canvas", null, typeof(Canvas));
		c.tag = tag;
		c.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		return c.transform;
	}

	static Camera MainCamera(bool orthographic = true) {
		var cam = Go("Main Camera", null, typeof(Camera)).GetComponent<Camera>();
		cam.tag = "MainCamera";
		cam.orthographic = orthographic;
		cam.transform.position = new Vector3(0, 0, -10);
		return cam;
	}

	static Transform Prefabs(Transform parent = null) {
		var p = Go("prefabs", parent);
		p.SetActive(false);
		return p.transform;
	}

	static Sprite Art(string name) => new Sprite { name = name };
	static AudioClip Sound(string name) => new AudioClip { name = name };
	static Sprite[] Aliens() => Colors.Select(c => Art("alien " + c)).ToArray();

	static AudioSource Music() {
		var m = Go("Music", null, typeof(AudioSource), typeof(musicScript));
		return m.GetComponent<AudioSource>();
	}

	static UI_PopUpBox PopUp(Transform canvas) {
		var box = Ui("PopUp", canvas, typeof(Image), typeof(UI_PopUpBox)).GetComponent<UI_PopUpBox>();
		box.theText = Txt("PopUpText", box.transform);
		box.arrow = Ui("Arrow", box.transform, typeof(Image)).GetComponent<RectTransform>();
		Btn("Close", box.transform, box.HidePopUp);
		box.gameObject.SetActive(false);
		return box;
	}

	static Transform Message(Transform prefabs) {
		var m = Ui("Message", prefabs, typeof(Text), typeof(UI_textMsg));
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
		for (int i = 0; i < 5; i++) {
			Ui(Colors[i], canvas, typeof(Text), typeof(UI_color)).GetComponent<UI_color>().color = i;
			var p = Ui(Colors[i] + "Shifts", canvas, typeof(Text), typeof(UI_colorPrestige)).GetComponent<UI_colorPrestige>();
			p.color = i;
			p.txt = p.GetComponent<Text>();
		}
	}

	static void Splash() {
		var save = Go("Save", null, typeof(saveScript)).GetComponent<saveScript>();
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
			int slot = i;
			var b = Btn("Slot" + (i + 1), canvas, () => menu.ButtonLoad(slot));
			b.gameObject.AddComponent<Text>();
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
		foreach (var r in menu.UI_rescue) r.SetActive(false);
		menu.UI_timer = Ui("Refuel", canvas);
		Ui("RefuelTimer", menu.UI_timer.transform, typeof(Text), typeof(UI_timer));
		Btn("Reset", menu.UI_timer.transform, menu.ButtonResetTimer, true);
		menu.UI_btnAd = Btn("Ad", menu.UI_timer.transform, menu.ButtonWatchAd, true).gameObject;
		menu.UI_btnNoCon = Txt("NoConnection", menu.UI_timer.transform, "No connection").gameObject;
		menu.UI_timer.SetActive(false);
		Btn("Colonize", canvas, menu.ButtonColonize, true);
		Btn("Achievements", canvas, menu.ButtonAchieve, true);
		Btn("Options", canvas, menu.ButtonOptions, true);
		Btn("LogOut", canvas, menu.ButtonLogOut, true);
		Btn("UnlockAll", canvas, menu.ButtonUnlockAll, true);
		menu.loadingScreen = Txt("Loading", canvas, "Loading...").gameObject;
		menu.loadingScreen.SetActive(false);
		menu.UI_popup = PopUp(canvas).transform;
		Music();
		MainCamera();
	}
}
