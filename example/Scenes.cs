// The example's scenes: each builds its objects, attaches the game's scripts and sets their
// inspector fields, as the Unity editor's scene files would. Art is a named material, sound a
// clip of a length.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Emptied by Build, filled by Button in creation order, and copied into a scene script's
	/// allColliders.
	/// </summary>
	static List<ObserverCollider> buttons;

	internal static bool Build(string name)
	{
		// A fresh list for every build keeps one scene's buttons out of the next scene's
		// allColliders. An unknown name returns false and builds nothing.
		buttons = new List<ObserverCollider>();
		switch (name)
		{
			case "Story": Story(); return true;
			case "Splash": Splash(); return true;
			case "MainMenu": MainMenu(); return true;
			case "TruckSelection": TruckSelection(); return true;
			case "ModelView": ModelView(); return true;
			case "GamePlay": GamePlay(); return true;
			default: return false;
		}
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position, so x, y and z are local to the parent.
		if (parent != null) go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null) go.tag = tag;
		// Setting activeSelf to false hides the object from the start, as with Splash art and the
		// upper road levels.
		go.activeSelf = active;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	static Renderer Paint(GameObject go, string material, float alpha = 1, bool enabled = true)
	{
		Renderer r = Add<Renderer>(go);
		// The material takes the given name and is white with the given alpha. Splash art passes
		// 0, so it starts fully transparent.
		r.material = new Material(material) { color = new Color(1, 1, 1, alpha) };
		r.enabled = enabled;
		return r;
	}

	static AudioSource Sound(string name, GameObject parent, float length = 0.5f, bool loop = false)
	{
		// The sound object and its clip share the name; length is in seconds, and looping is off
		// by default.
		AudioSource source = Add<AudioSource>(Obj(name, parent));
		source.clip = new AudioClip(name, length);
		source.loop = loop;
		return source;
	}

	static TextMesh Text(string name, GameObject parent, string text = "")
	{
		TextMesh mesh = Add<TextMesh>(Obj(name, parent));
		mesh.text = text;
		return mesh;
	}

	static Camera Cam(string name, GameObject parent = null, string tag = null, bool enabled = true)
	{
		// The tag is passed on to Obj, and the camera can start disabled.
		Camera camera = Add<Camera>(Obj(name, parent, tag: tag));
		camera.enabled = enabled;
		return camera;
	}

	/// <summary>A touchable button: a renderer, a collider and the ObserverCollider that the
	/// scene's script listens to.</summary>
	static GameObject Button(string name, GameObject parent, string tag = "tagButtonClickable", float x = 0, float y = 0)
	{
		GameObject go = Body(name, parent, x, y, tag: tag);
		// Each button's ObserverCollider is recorded, so scene scripts get every button without
		// listing them by hand.
		buttons.Add(Add<ObserverCollider>(go));
		return go;
	}

	/// <summary>A solid or trigger object that can be touched or hit: a renderer and a collider.</summary>
	static GameObject Body(string name, GameObject parent, float x = 0, float y = 0, float z = 0, string tag = null, bool trigger = false, bool active = true)
	{
		// The object is painted with a material of its own name; its collider is solid unless
		// trigger is true.
		GameObject go = Obj(name, parent, x, y, z, tag, active);
		Paint(go, name);
		Add<Collider>(go).isTrigger = trigger;
		return go;
	}

	static void Story()
	{
		Cam("Main Camera", tag: "MainCamera");
		Add<VideoPlay>(Obj("VideoPlay"));
	}

	static void Splash()
	{
		Cam("Main Camera", tag: "MainCamera");
		FadeSplash splash = Add<FadeSplash>(Obj("Splash"));
		// Each splash image is an inactive object painted with alpha 0.
		Transform Art(string name) { GameObject go = Obj(name, active: false); Paint(go, name, 0); return go.transform; }
		splash.trSplashiPad = Art("splash_iPad");
		splash.trSplashiPhone4 = Art("splash_iPhone4");
		splash.trSplashiPhone5 = Art("splash_iPhone5");
	}

	/// <summary>The loading screen: found while active, shown by enabling its renderer.</summary>
	static void Loading() { Paint(Obj("loading"), "loading", enabled: false); }

	static GameObject Popup(GameObject popups, string name, float x, float y = 0)
	{
		// A popup is painted with its own name and gets title and msg text children for its script
		// to fill.
		GameObject popup = Obj(name, popups, x, y);
		Paint(popup, name);
		Text("title", popup);
		Text("msg", popup);
		return popup;
	}

	static void MainMenu()
	{
		Cam("Main Camera", tag: "MainCamera");
		Loading();
		Sound("bgmusic", null, 60, true);
		GameObject sounds = Obj("sounds");
		Sound("buttonclick", sounds, 0.3f);
		Sound("swipe", sounds);
		GameObject popups = Obj("Popup");
		// In MainMenu the background renderer stays enabled.
		Paint(Obj("_transperantBg", popups), "transperantBg");
		GameObject credits = Popup(popups, "popup_credits", -30);
		Button("btnCreditClose", credits);
		GameObject social = Popup(popups, "popup_social", -100);
		Button("btnSocialOk", social);
		GameObject menu = Obj("LevelSelection", Obj("MainMenu"));
		Button("btnPlay", menu, "tagBtnColorChange");
		// The sound and mute buttons share x 20.
		GameObject sound = Button("btnSound", menu, "tagBtnColorChange", 20);
		GameObject mute = Button("btnSoundMute", menu, "tagBtnColorChange", 20);
		Button("btnInfo", menu, "tagBtnColorChange", 30);
		Button("btnMoreGames", menu, "tagBtnColorChange", -20);
		Button("btnGamecenter", menu, "tagBtnColorChange", -30);
		Button("btnpravicy", menu, "tagBtnColorChange", 0, -20);
		MainMenuUI ui = Add<MainMenuUI>(Obj("scriptObject"));
		// Copied after all nine MainMenu buttons exist, the credits and social ones included.
		ui.allColliders = buttons.ToArray();
		ui.goCreditPopup = credits;
		ui.goSocialPopup = social;
		ui.trSound = sound.transform;
		ui.trSoundMute = mute.transform;
	}

	/// <summary>Four wheels FL, FR, RL and RR under the truck, each turning about z while its
	/// RotateObject is enabled.</summary>
	static void Wheels(GameObject truck, bool turning)
	{
		foreach (string wheel in new[] { "FL", "FR", "RL", "RR" })
		{
			GameObject go = Obj(wheel, truck);
			Paint(go, "tyre");
			RotateObject rotate = Add<RotateObject>(go);
			rotate.rotaionAxis = "z";
			// All wheels in these scenes pass false, so each RotateObject starts disabled.
			rotate.enabled = turning;
		}
	}

	static void TruckSelection()
	{
		Cam("Main Camera", tag: "MainCamera");
		Cam("camGUI");
		Loading();
		Sound("buttonclick", Obj("sounds"), 0.3f);
		GameObject popups = Obj("Popup");
		Paint(Obj("_transperantBg", popups), "transperantBg", enabled: false);
		GameObject inApp = Popup(popups, "popup_inapp", 100);
		Button("btnOk", inApp);
		Button("btnCancel", inApp);
		GameObject[] trucks = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Trucks stand at x -10, 0 and 10, each with its button at the same x.
			trucks[i] = Obj("Truck" + (i + 1), null, (i - 1) * 10);
			Paint(trucks[i], "truck" + (i + 1));
			Wheels(trucks[i], false);
			Button("btnTruck" + (i + 1), null, "tagBtnColorChange", (i - 1) * 10);
		}
		Button("btnUnlocked_2000", null, "tagBtnColorChange", 0, -5);
		Button("btnUnlocked_3000", null, "tagBtnColorChange", 10, -5);
		TruckSelection selection = Add<TruckSelection>(Obj("scriptObject"));
		selection.tmTotalCash = Text("textCash", Obj("cash"));
		selection.trBackbtn = Button("btnBack", null, "tagBtnColorChange").transform;
		selection.trGobtn = Button("btnGo", null, "tagBtnColorChange").transform;
		selection.Truck1 = trucks[0];
		selection.Truck2 = trucks[1];
		selection.Truck3 = trucks[2];
		selection.goInAppPopup = inApp;
		// Holds every button of the scene: Ok, Cancel, the three truck buttons, the two unlock
		// buttons, Back and Go.
		selection.allColliders = buttons.ToArray();
	}

	static void ModelView()
	{
		Cam("Main Camera", tag: "MainCamera");
		GameObject truck = Obj("truckmodel");
		Paint(Obj("body", truck), "truckbody");
		Wheels(truck, false);
		// The three materials carry pure red, yellow and blue colours.
		Add<RotateModel>(truck).matColor = new[] { new Material("Red") { color = new Color(1, 0, 0) }, new Material("Yellow") { color = new Color(1, 1, 0) }, new Material("Blue") { color = new Color(0, 0, 1) } };
		GameObject effect = Obj("effectmodel", null, 5);
		Paint(effect, "effect");
		Add<test>(effect);
	}

	/// <summary>The prefabs that Resources.Load hands out, built once each.</summary>
	static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

	internal static Object Load(string path)
	{
		// Each exact path string is built at most once, and a null result is cached too. Prefab
		// lowers the path but this key does not, so differently capitalized paths build separate
		// objects.
		if (!prefabs.ContainsKey(path)) prefabs[path] = Engine.Prefab(() => Prefab(path));
		return prefabs[path];
	}

}
