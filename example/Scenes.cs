// The host's part: the scenes and prefabs that Unity's editor would hold, built in code with the
// names the scripts look up. Art is a blank placeholder: a Renderer with a white material.
using System;
using UnityEngine;

/// <summary>
/// Register must run before Host.Load, since scene indices follow the order of the AddScene calls:
/// Loading is 0, Menu 1, Tutorial 2, Stage1 3 and Stage2 4.
/// </summary>
public static class Scenes {
	public static void Register() {
		// Prefabs come first. AddPrefab pulls each one out of the world before any scene is built,
		// so no scene's Wake reaches them, and Resources.Load in Stage finds them.
		Prefabs();
		Host.AddScene("Loading", () => Make("Loading", null).AddComponent<Loading>());
		Host.AddScene("Menu", Menu);
		Host.AddScene("Tutorial", Tutorial);
		// Stage1 and Stage2 share one builder, so they differ only in name and index.
		Host.AddScene("Stage1", Stage);
		Host.AddScene("Stage2", Stage);
	}

	/// <summary>
	/// The new object is still at the origin when it gets its parent, so x, y and z end up relative
	/// to that parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The Renderer is what makes an object count in look output, which skips objects without an
	/// enabled one.
	/// </summary>
	static GameObject Shown(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f) {
		GameObject go = Make(name, parent, x, y, z);
		go.AddComponent<Renderer>();
		return go;
	}

	static TextMesh Text(string name, GameObject parent, string text, float x = 0f, float y = 0f, float z = 0f) {
		TextMesh mesh = Shown(name, parent, x, y, z).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>
	/// Any component will do, since only its GameObject gets the Collider.
	/// </summary>
	static void Box(Component on, float cx, float cy, float cz, float sx, float sy, float sz, bool trigger) {
		Collider box = on.gameObject.AddComponent<Collider>();
		box.center = new Vector3(cx, cy, cz);
		box.size = new Vector3(sx, sy, sz);
		box.isTrigger = trigger;
	}

	// Children in the order of the script's clip enum.
	static void Sounds(Component owner, Type clips) {
		foreach (string name in Enum.GetNames(clips)) Make(name, owner.gameObject).AddComponent<AudioSource>();
	}

	/// <summary>
	/// The solid box is 0.2 tall with its centre at 0.1, so the fish's bottom is level with its
	/// pivot.
	/// </summary>
	static GameObject Fish(string name, GameObject parent, bool red, float x, float z) {
		GameObject fish = Shown(name, parent, x, 0f, z);
		fish.AddComponent<Fish>().isRed = red;
		Box(fish.AddComponent<Rigidbody>(), 0f, 0.1f, 0f, 0.3f, 0.2f, 0.3f, false);
		Shown("Shadow", fish);
		return fish;
	}

	static void Prefabs() {
		// The box rests with the pivot 0.05 above the ice, so standing upright is never a fall.
		GameObject pen = Shown("Pen", null);
		pen.AddComponent<Pen>();
		PenEfx efx = pen.AddComponent<PenEfx>();
		efx.magnetTextureRed = new Texture();
		efx.magnetTextureBlue = new Texture();
		Box(pen.AddComponent<Rigidbody>(), 0f, 0.25f, 0f, 0.5f, 0.6f, 0.5f, false);
		GameObject body = Shown("Body", pen, 0f, 0.3f, 0f);
		Shown("WingL", body, -0.25f);
		Shown("WingR", body, 0.25f);
		Shown("FootL", pen, -0.1f);
		Shown("FootR", pen, 0.1f);
		// BallMid has a trigger box but no Renderer, so it never shows in look output.
		Box(Make("BallMid", pen, 0f, 0.3f, 0f).transform, 0f, 0f, 0f, 0.2f, 0.2f, 0.2f, true);
		Shown("Shadow", pen);
		// Capsule and Bubble start with their Renderers off, so they stay out of look output until
		// something enables them.
		Shown("Capsule", pen).renderer.enabled = false;
		Shown("Bubble", pen).renderer.enabled = false;
		foreach (string name in new string[] { "ParticleFish", "ParticleSparkle", "ParticleSplash", "ParticleBubble" }) {
			Make(name, pen).AddComponent<ParticleSystem>();
		}
		Text("FishCount", pen, "0", 0f, 1f, 0f);
		Host.AddPrefab(pen);

		GameObject se = Make("SE", null);
		Sounds(se.AddComponent<SE>(), typeof(SE.EClips));
		Host.AddPrefab(se);
		GameObject bgm = Make("BGM", null);
		Sounds(bgm.AddComponent<BGM>(), typeof(BGM.EClips));
		Host.AddPrefab(bgm);
		GameObject admob = Make("AdMob", null);
		admob.AddComponent<AdBannerObserver>();
		Host.AddPrefab(admob);

		// Stage asks Resources.Load for these two names.
		Host.AddPrefab(Fish("FishRed", null, true, 0f, 0f));
		Host.AddPrefab(Fish("FishBlue", null, false, 0f, 0f));
	}

	static void Hud() {
		HUD hud = Make("HUD", null).AddComponent<HUD>();
		hud.styleBackBtn = new GUIStyle { fixedWidth = 80f, fixedHeight = 80f };
		hud.styleBack = new GUIStyle();
		hud.styleBtn = new GUIStyle();
	}

	// The sea's top is at y -0.1, under the ice.
	static void Sea() {
		// The trigger box is 400 square around (10, 20), so it lies under all of the ice in both
		// the tutorial and the stage layout.
		Box(Shown("Sea", null, 10f, -3f, 20f).AddComponent<Sea>(), 0f, 0f, 0f, 400f, 5.8f, 400f, true);
	}

	static GameObject Ice() {
		GameObject ice = Shown("Ice", null);
		ice.tag = "floor";
		return ice;
	}

	// Buttons 0, 1 and 2 start the tutorial, Stage1 and Stage2.
	static void Menu() {
		GameObject menu = Make("CtrlMenu", null);
		menu.AddComponent<CtrlMenu>();
		// For i of 0, 1 and 2 the x is -3, 0 and 3, and each ring shares its button's spot.
		for (int i = 0; i < 3; ++i) Shown("SelButton" + i, menu, i * 3f - 3f, 1f).AddComponent<SelButton>();
		for (int i = 0; i < 3; ++i) Shown("SelRing" + i, menu, i * 3f - 3f, 1f).AddComponent<SelRing>();
		Shown("StartBox", menu, 0f, -2f).AddComponent<StartBox>();
		Shown("StartButton", menu, 0f, -2f).AddComponent<StartButton>();
		Sounds(Make("SEGUI", null).AddComponent<SEGUI>(), typeof(SEGUI.EClips));
		Hud();
	}

	static void Tutorial() {
		// The tutorial's ice spans x -4 to 4 and z -4 to 8, with its top at y 0 (centre -0.25 plus
		// half of 0.5).
		Box(Ice().transform, 0f, -0.25f, 2f, 8f, 0.5f, 12f, false);
		Sea();
		Shown("Finger", null, 0f, 1f, -1f);
		// The fish sits at world (0, 0, 1.5) under First, so GameObject.Find("First/FishRed")
		// reaches it.
		Fish("FishRed", Make("First", null, 0f, 0f, 1.5f), true, 0f, 0f);
		// A centre 0.5 up and a size of 1 make the trigger span y 0 to 1.
		Box(Shown("Jumper", null, 0f, 0f, 4f).AddComponent<Jumper>(), 0f, 0.5f, 0f, 1f, 1f, 1f, true);
		Text("Text", null, "");
		Hud();
		// This is built last, so Host.Load wakes CtrlTutorial after every other object of the
		// scene.
		Make("CtrlTutorial", null).AddComponent<CtrlTutorial>();
	}

	// The path runs from (0, 0, 0) to (0, 0, 40), then to (20, 0, 40), on an L of ice 6 wide.
	static void Stage() {
		GameObject ice = Ice();
		// The first box covers x -3 to 3 and z -3 to 43. The second covers x 3 to 23 and z 37 to
		// 43, so the two meet at the corner at z 40.
		Box(ice.transform, 0f, -0.25f, 20f, 6f, 0.5f, 46f, false);
		Box(ice.transform, 13f, -0.25f, 40f, 20f, 0.5f, 6f, false);
		Sea();
		GameObject directors = Make("Directors", null);
		// There is one Director at each key point of the path: the start, the corner and the end,
		// in idx order.
		Make("Director0", directors).AddComponent<Director>().idx = 0;
		Make("Director1", directors, 0f, 0f, 40f).AddComponent<Director>().idx = 1;
		Make("Director2", directors, 20f, 0f, 40f).AddComponent<Director>().idx = 2;
		Make("PathCtrl", null).AddComponent<PathCtrl>();
		Make("Main Camera", null).AddComponent<MCamera>();
		GameObject gui = Make("GUI Camera", null);
		gui.AddComponent<GuiCamera>();
		Text("text0", gui, "GOAL", 0f, 1f);
		Text("text1", gui, "FISH", 0f, 0.5f);
		Text("text2", gui, "0", 0f, 0f);
		Text("text3", gui, "STAGE CLEAR", 0f, -0.5f);
		Make("Fireworks0", gui, -1f).AddComponent<ParticleSystem>();
		Make("Fireworks1", gui, 1f).AddComponent<ParticleSystem>();
		Text("Text3D", null, "").gameObject.AddComponent<Text3D>();
		Make("InputCtrl", null).AddComponent<InputCtrl>();
		Hud();
		// Sixty fish, z 4 to 27.6 in steps of 0.4, all named FishRed. GameObject.Find("FishRed")
		// gives the one at z 4, because it is built first and the prefab is out of the world.
		for (int i = 0; i < 60; ++i) Fish("FishRed", null, true, 0f, 4f + 0.4f * i);
		Box(Shown("Jumper", null, 0f, 0f, 31f).AddComponent<Jumper>(), 0f, 0.5f, 0f, 1f, 1f, 1f, true);
		FishGen gen = Make("FishGen", null, 2.5f, 0.5f, 34f).AddComponent<FishGen>();
		// A yaw of 270 turns its forward to -x, so it faces across the path from x 2.5.
		gen.transform.eulerAngles = new Vector3(0f, 270f, 0f);
		// These loads depend on Prefabs having registered FishRed and FishBlue. An unknown name
		// would give null.
		gen.fishPrefabRed = (GameObject)Resources.Load("FishRed");
		gen.fishPrefabBlue = (GameObject)Resources.Load("FishBlue");
		Make("ParticleFishGen", gen.gameObject).AddComponent<ParticleSystem>();
		// The trigger spans z 37 to 43, the full width of the second leg, and y 0 to 2.
		Box(Shown("Goal", null, 19f, 0f, 40f).AddComponent<Goal>(), 0f, 1f, 0f, 1f, 2f, 6f, true);
		Make("CtrlStage", null).AddComponent<CtrlStage>();
	}
}
