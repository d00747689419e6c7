// The GamePlay scene and the prefabs that its scripts load with Resources.Load.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Creates a child object called name under parent that holds a ParticleEmitter. The emitter is
	/// placed but idle unless emit is passed true, as the flames, the opening blast and the player
	/// explosion are.
	/// </summary>
	static ParticleEmitter Emitter(string name, GameObject parent, bool emit = false)
	{
		ParticleEmitter emitter = Add<ParticleEmitter>(Obj(name, parent));
		emitter.emit = emit;
		return emitter;
	}

	/// <summary>
	/// Adds an AutoDestroy with its delay in seconds and whether the object belongs to a pool. The
	/// pooled shots, blasts and shells below pass true; the effect prefabs pass false.
	/// </summary>
	static AutoDestroy Timed(GameObject go, float time, bool fromPool)
	{
		AutoDestroy destroy = Add<AutoDestroy>(go);
		destroy.time = time;
		destroy.isFromPool = fromPool;
		return destroy;
	}

	/// <summary>Pooled projectiles: playerBullet with a rigidbody, back to the pool after a second.</summary>
	static void Projectiles(string parent, string name, playerBullet.bulletType type, int count, bool withCamera)
	{
		GameObject pool = Obj(parent);
		for (int i = 0; i < count; i++)
		{
			// Body already gives each shot a renderer, with a material of the same name, and a
			// solid collider. The rigidbody, the playerBullet and the timer are added on top.
			GameObject shot = Body(name, pool);
			Add<Rigidbody>(shot);
			Add<playerBullet>(shot).bullettype = type;
			Timed(shot, 1, true);
			// Only the rocket and missile pools pass withCamera, so their shots carry a disabled
			// child camera named Camera.
			if (withCamera) Cam("Camera", shot, enabled: false);
		}
	}

	static MachineGun Gun(string name, GameObject parent, MachineGun.GunType type, bool player, float z)
	{
		// The gun sits at local (0, 1, z) and its shoot point at (0, 0, z) under the gun. For the
		// player's z of -3, the point ends at (0, 1, -6) relative to the truck; for an enemy's z
		// of 3, at (0, 1, 6).
		GameObject go = Obj(name, parent, 0, 1, z);
		MachineGun gun = Add<MachineGun>(go);
		gun.guntype = type;
		gun.isPlayerBullet = player;
		gun.roundsPerShot = 1;
		// A single transform serves as both the primary and the secondary shoot point.
		gun.PrimaryShootPoint = gun.SecondaryShootPoint = Obj("shootpoint_gun", go, 0, 0, z).transform;
		gun.muzzleFlash = Paint(Obj("muzzle_flash", go), "muzzle_flash", enabled: false);
		Add<AudioSource>(go).clip = new AudioClip("gunshot", 0.1f);
		return gun;
	}

	/// <summary>
	/// Maps the two-letter code taken from a truck's weapon entry to a gun type. A code missing
	/// here makes the lookup in PlayerTruck throw KeyNotFoundException.
	/// </summary>
	static readonly Dictionary<string, MachineGun.GunType> gunTypes = new Dictionary<string, MachineGun.GunType>
	{
		{ "MG", MachineGun.GunType.machinegun }, { "TG", MachineGun.GunType.turretgun }, { "SG", MachineGun.GunType.sentrygun },
		{ "GL", MachineGun.GunType.grenadelauncher }, { "RL", MachineGun.GunType.rocketlauncher }, { "ML", MachineGun.GunType.missilelauncher },
	};

	/// <summary>Truck N of CommonFunctions' table, with the guns of its weapon entries.</summary>
	static GameObject PlayerTruck(int n)
	{
		// The root carries the truck number in its name, as in 2_playertruck, and the Player tag.
		// It also holds the rigidbody and the carscript.
		GameObject truck = Body(n + "_playertruck", null, tag: "Player");
		Add<Rigidbody>(truck);
		GameObject body = Obj("body", truck);
		Paint(body, "truckbody" + n);
		Emitter("FX_Water", body);
		Wheels(truck, false);
		carscript car = Add<carscript>(truck);
		car.trPlayerTruck = truck.transform;
		car.cameraShot = new GameObject[0];
		car.matHollowbody = new Material("hollowbody");
		car.matHollowtyre = new Material("hollowtyre");
		List<GameObject> weapons = new List<GameObject>();
		foreach (string slot in new[] { "1", "2" })
		{
			// Each slot reads its own key: for truck 2, slot 1 reads playertruck_2weapon1. The
			// text null marks an empty slot, so a truck ends with zero, one or two guns.
			string entry = CommonFunctions.getGameDictionaryData("playertruck_" + n + "weapon" + slot);
			if (entry == "null") continue;
			// Characters 2 and 3 of the entry pick the type: an entry whose third and fourth
			// characters are RL yields a rocket launcher. Slot 1 becomes Weapon_Primary and slot 2
			// Weapon_Secondary.
			MachineGun gun = Gun(slot == "1" ? "Weapon_Primary" : "Weapon_Secondary", truck, gunTypes[entry.Substring(2, 2)], true, -3);
			gun.lagBetweenShots = 0.5f;
			if (slot == "1")
			{
				// Only the primary gun ejects shells, from its own shoot point. The shell
				// rigidbody sits on the object that Engine.Prefab returns for Obj("shell").
				gun.ejectPoint = gun.PrimaryShootPoint;
				gun.shell = Add<Rigidbody>(Engine.Prefab(() => Obj("shell")));
			}
			weapons.Add(gun.gameObject);
		}
		// The array keeps slot order and skips empty slots. With slot 1 empty, the secondary gun
		// lands at index 0.
		car.listOfWeapons = weapons.ToArray();
		return truck;
	}

	/// <summary>
	/// Builds a painted object with objectPosition. The storm version gets a trigger child carrying
	/// stormeffect and no timer; the others get an unpooled AutoDestroy of 2 seconds.
	/// </summary>
	static GameObject Follower(string name, bool withStormCollider = false)
	{
		GameObject go = Obj(name);
		Paint(go, name);
		Add<objectPosition>(go);
		if (withStormCollider) Add<stormeffect>(Body("stormeffectcoll", go, trigger: true));
		else Timed(go, 2, false);
		return go;
	}

	static GameObject Prefab(string path)
	{
		// The path is lowered first, so any capitalization of a known path matches the cases
		// below.
		string key = path.ToLowerInvariant();
		// The prefix prefabs/playertrucks/ is 21 characters long, so Substring(21, 1) is the one
		// character right after it: Prefabs/PlayerTrucks/3_PlayerTruck gives truck 3. Only one
		// digit is read, and a non-digit there makes int.Parse throw FormatException.
		if (key.StartsWith("prefabs/playertrucks/")) return PlayerTruck(int.Parse(key.Substring(21, 1)));
		switch (key)
		{
			case "prefabs/effects/explosions/fireafterexplosion":
				GameObject fire = Obj("fireafterexplosion");
				Emitter("flames", fire, true);
				Timed(fire, 2, false);
				return fire;
			case "prefabs/effects/power/stormeffect": return Follower("stormeffect", true);
			case "prefabs/effects/power/jumbo": return Follower("jumbo");
			case "prefabs/effects/power/cylinder15": return Follower("cylinder15");
			// Obstacles and ammo pickups are bare trigger bodies; the ammo ones also carry the
			// tagAmmos tag.
			case "prefabs/obstacles/lowdiff": return Body("lowdiff", null, trigger: true);
			case "prefabs/obstacles/middiff": return Body("middiff", null, trigger: true);
			case "prefabs/obstacles/highdiff": return Body("highdiff", null, trigger: true);
			case "prefabs/power/ammo_bullet_sg": return Body("ammo_bullet_SG", null, tag: "tagAmmos", trigger: true);
			case "prefabs/power/ammo_missile": return Body("ammo_missile", null, tag: "tagAmmos", trigger: true);
			case "prefabs/power/ammo_rocket": return Body("ammo_rocket", null, tag: "tagAmmos", trigger: true);
			// An unknown path gives null, which Load caches like any other result.
			default: return null;
		}
	}

	/// <summary>A road patch with its ground and, for the first three, the road levels; a level
	/// object stays active and shows or hides its pieces.</summary>
	static GameObject Track(string name, string ground, int index, bool levels)
	{
		// Patches are spaced 520 units apart along negative z: index 0 at 0, 1 at -520, 2 at
		// -1040, 3 at -1560.
		GameObject track = Obj(name, null, 0, 0, -520 * index);
		// Only the patch with index 3 puts its ground under an extra child named 0; the others
		// hold the ground directly.
		GameObject holder = index == 3 ? Obj("0", track) : track;
		// Every patch's ground uses the grassground material, whatever the ground object is
		// called.
		Paint(Obj(ground, holder), "grassground");
		if (levels)
			for (int level = 1; level <= 3; level++)
				Paint(Obj("roadpiece", Obj("Level" + level, track), active: level == 1), "road" + level);
		return track;
	}

	static GameObject Enemy(string name, GameObject explosion, bool adjascent, params MachineGun.GunType[] guns)
	{
		// Enemies stand at local z 100 as trigger bodies. FreezeAll keeps physics from moving or
		// turning the rigidbody.
		GameObject enemy = Body(name, null, 0, 0, 100, trigger: true);
		Add<Rigidbody>(enemy).constraints = RigidbodyConstraints.FreezeAll;
		// A spin about y at speed 200 is set up but starts disabled.
		RotateObject spin = Add<RotateObject>(enemy);
		spin.rotaionAxis = "y";
		spin.rotationSpeed = 200;
		spin.enabled = false;
		Add<removeobjects>(enemy).isFromPool = true;
		Add<AudioSource>(enemy).clip = new AudioClip("enemyexplosion", 1);
		// One gun per requested type, in argument order, each named after the enum member, as in
		// EnemyGun_turretgun. The guns sit at z 3 and are not marked as the player's.
		GameObject[] weapons = guns.Select(type => Gun("EnemyGun_" + type, enemy, type, false, 3).gameObject).ToArray();
		GameObject range = Body("weaponrange", enemy, trigger: true);
		// The range trigger reports to the first gun. An enemy built with no gun types would make
		// weapons[0] throw IndexOutOfRangeException.
		Add<weaponrange>(range).msgObject = weapons[0];
		policecar car = Add<policecar>(enemy);
		car.weaponList = weapons;
		car.explosion = explosion;
		car.cameraShot = new GameObject[0];
		car.hasAdjascent = adjascent;
		// Only enemies marked adjascent get a door and a hood. Each is a solid body whose position
		// and rotation are frozen and whose RotateObject starts disabled.
		if (adjascent)
			foreach (string part in new[] { "door", "hood" })
			{
				GameObject piece = Body(part, enemy);
				Add<Rigidbody>(piece).constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
				Add<RotateObject>(piece).enabled = false;
				Add<AdjascentObject>(piece).ForceDirection = Vector3.up;
				Add<AutoDestruct>(piece);
			}
		return enemy;
	}

	static GameObject Popups(GameObject popups, string ammo)
	{
		// For bullets this builds popup_bullets at x 100 with btn100_bullets, btn200_bullets,
		// btn400_bullets, btn500_bullets and btnClose_bullets. All five are added to the scene's
		// button list.
		GameObject popup = Popup(popups, "popup_" + ammo, 100);
		foreach (int price in new[] { 100, 200, 400, 500 }) Button("btn" + price + "_" + ammo, popup);
		Button("btnClose_" + ammo, popup);
		return popup;
	}

	static Transform FireButton(string name, GameObject gui)
	{
		// Fire buttons take the colour-change tag instead of the default clickable tag, and each
		// carries an icon child.
		GameObject button = Button(name, gui, "tagBtnColorChange");
		Paint(Obj("icon", button), "icon");
		return button.transform;
	}

	static void GamePlay()
	{
		// The track builder, the gameplay UI and AddTruck share one object.
		GameObject script = Obj("scriptObject");
		createtrack track = Add<createtrack>(script);
		GameplayUI ui = Add<GameplayUI>(script);
		Add<AddTruck>(script);

		// The main camera starts 7 up and 3 back with Smoothfollow. The opening-shot camera sits
		// at (10, 3, -40) with ObjectLookAt.
		Camera main = Cam("Main Camera", tag: "MainCamera");
		main.transform.position = new Vector3(0, 7, -3);
		Add<Smoothfollow>(main.gameObject);
		Camera opening = Cam("startingscenario_cam");
		opening.transform.position = new Vector3(10, 3, -40);
		Add<ObjectLookAt>(opening.gameObject);
		// The opening explosion emits from the start, at z -30.
		Emitter("BasicExplosion", Obj("startingscenario", null, 0, 0, -30), true);
		GameObject light = Obj("Directional_light");
		Add<Light>(light);
		lightflicker flicker = Add<lightflicker>(light);
		// The flicker starts disabled and holds a 2 second thunder clip.
		flicker.enabled = false;
		flicker.auThunder = Sound("thunder", light, 2);
		Emitter("explosion", Obj("playerexplosion"), true);
		Paint(Obj("power1"), "power1");
		Paint(Obj("achievement_box"), "achievement_box");
		Loading();

		GameObject sounds = Obj("sounds");
		// The three background tracks are 60 second looping clips; the effect sounds below are
		// half-second one-shots.
		foreach (string name in new[] { "snd_bg1", "snd_bg2", "snd_bg3" }) Sound(name, sounds, 60, true);
		foreach (string name in new[] { "snd_btnclick", "snd_collect_ammo", "snd_collect_coin", "snd_collect_jumbo", "snd_collect_nitro", "snd_military_alarm",
			"snd_military_CoverMe", "snd_military_DoOrLeft", "snd_military_GetDown", "snd_military_GoGoGo", "snd_military_letsfight",
			"snd_military_TargetAngage", "snd_military_TheyEverywhere" })
			Sound(name, sounds, 0.5f);

		// The HUD, the game-over panel and the popups.
		GameObject gui = Obj("GUI");
		Cam("camGUI", gui);
		// The cash and distance read-outs sit at x -28 and 28, y 17.7, under GUI.
		Text("textCash_val", Obj("top_left_cash", gui, -28, 17.7f));
		Text("textDistance_val", Obj("top_right_dist", gui, 28, 17.7f));
		GameObject bar = Obj("bar_green", Obj("top_center_lifebar", gui, 0, 18));
		Paint(bar, "lifebar");
		// The green bar is stretched fivefold along x only.
		bar.transform.localScale = new Vector3(5, 1, 1);
		Text("textAmmos_right", gui);
		Text("textAmmos_left", gui);
		// The two reload buttons sit at x 50 and -50, each with a blink child painted reload.
		foreach ((string name, float x) in new[] { ("btnAddRightAmmo", 50f), ("btnAddLeftAmmo", -50f) })
			Paint(Obj("blink", Button(name, gui, "tagButtonClickable", x)), "reload");
		ui.trBulletRight = FireButton("btnBulletRight", gui);
		ui.trBulletLeft = FireButton("btnBulletLeft", gui);
		ui.trGrnadeLeft = FireButton("btnGrenadeLeft", gui);
		ui.trRocketLeft = FireButton("btnRocketLeft", gui);
		ui.trMissileLeft = FireButton("btnMissileLeft", gui);
		ui.trPause = Button("btnPause", gui, "tagBtnColorChange").transform;
		// btnCamera is a plain object with no collider or ObserverCollider, so it is not in
		// allColliders and a tap on it finds no collider.
		ui.trCamerabtn = Obj("btnCamera", gui).transform;
		GameObject over = Obj("GameOver", gui);
		Text("textDistance", Obj("distance", over));
		Text("textCash", Obj("cash", over));
		Button("btnMainMenuGameOver", over);
		Button("btnRestartGameOver", over);

		GameObject popups = Obj("Popup");
		// In this scene the darkening background starts with its renderer disabled.
		Paint(Obj("_transperantBg", popups), "transperantBg", enabled: false);
		// The pause popup sits at (0, 50), the ammo and in-app popups at x 100, and the social
		// popup at x -100.
		GameObject pause = Obj("popup_pause", popups, 0, 50);
		Paint(pause, "popup_pause");
		foreach (string name in new[] { "btnResume", "btnMainMenu", "btnRestart" }) Button(name, pause);
		ui.goPopupbullets = Popups(popups, "bullets");
		ui.goPopupgrenades = Popups(popups, "grenades");
		ui.goPopuprockets = Popups(popups, "rockets");
		ui.goPopupmissiles = Popups(popups, "missiles");
		ui.goPopupInApp = Popup(popups, "popup_inapp", 100);
		Button("btnOk", ui.goPopupInApp);
		Button("btnCancel", ui.goPopupInApp);
		ui.goSocialPopup = Popup(popups, "popup_social", -100);
		Button("btnSocialOk", ui.goSocialPopup);
		ui.goPopupPause = pause;
		ui.matMGBullet = new Material("MGbullet");
		ui.matTGBullet = new Material("TGbullet");
		ui.matSGBullet = new Material("SGbullet");
		ui.matGlowOn = new Material("glowon");
		ui.matGlowOff = new Material("glowoff");
		ui.matBtnWhite = new Material("btnwhite");
		ui.matBtnBlack = new Material("btnblack");
		// The array is copied here, and no button is made after this line in GamePlay or
		// GamePlayRoadside, so it holds every button of the scene.
		ui.allColliders = buttons.ToArray();

		// The road: four patches, the bridge start that changes the environment, and the wall.
		track.trackPatch = new[] { Track("track_jungle", "ground", 0, true), Track("track_jungle1", "ground1", 1, true),
			Track("track_jungle2", "ground2", 2, true), Track("track_jungle3", "ground3", 3, false) };
		// The bridge start is a trigger at z -400 tagged tagBridgeStart.
		GameObject bridge = Body("bridgestart", null, 0, 0, -400, "tagBridgeStart", true);
		ChangeRoadEnv env = Add<ChangeRoadEnv>(bridge);
		// Rain and snow are built at the scene root, not emitting; ChangeRoadEnv holds them with
		// three ground materials.
		env.rain = Emitter("rain", null).gameObject;
		env.snow = Emitter("snow", null).gameObject;
		env.matGroundJungle = new Material("grassground");
		env.matGroundSnow = new Material("snowground");
		env.matGroundDry = new Material("dryground");
		GameObject wall = Obj("wall");
		Paint(wall, "wall");
		Add<WallSmoothfollow>(wall);

		// The pools that createtrack fills from these parents' children.
		GameObject cash = Obj("_cashCollectibles");
		for (int i = 0; i < 10; i++) Body("cash", cash, tag: "tagCash", trigger: true);
		GameObject powers = Obj("_powerItems");
		Body("power_strom", powers, tag: "tagPowers", trigger: true);
		Body("power_hollow", powers, tag: "tagPowers", trigger: true);
		// power_jumbo gets its own parent, _powerLife, apart from the other two powers.
		Body("power_jumbo", Obj("_powerLife"), tag: "tagPowers", trigger: true);
		// The pools hold 30 bullets and 5 each of grenades, rockets and missiles.
		Projectiles("_bullets", "bullet", playerBullet.bulletType.player_bullet, 30, false);
		Projectiles("_grenades", "grenade", playerBullet.bulletType.player_grenade, 5, false);
		Projectiles("_rockets", "rocket", playerBullet.bulletType.player_rocket, 5, true);
		Projectiles("_missiles", "missile", playerBullet.bulletType.player_missile, 5, true);
		GameObject explosions = Obj("_explosions");
		for (int i = 0; i < 10; i++)
		{
			GameObject blast = Obj("explosion", explosions);
			Emitter("sparks", blast);
			// Each blast goes back to its pool after 1 second and is flagged isExplosion; its
			// sparks emitter stays idle.
			Timed(blast, 1, true).isExplosion = true;
		}
		GameObject shells = Obj("_bulletShell");
		for (int i = 0; i < 10; i++)
		{
			GameObject shell = Obj("shell", shells);
			Add<Rigidbody>(shell);
			// Shells go back to the pool after half a second.
			Timed(shell, 0.5f, true);
		}
		// One small-explosion object is made here. It is shared by all four enemies and handed on
		// to the roadside rocket and bullet.
		GameObject smallExplosion = Engine.Prefab(() => Obj("smallexplosion"));
		// Only armoredcar gets the door and hood. policecar_b lists the grenade launcher first, so
		// its range trigger reports to that gun.
		track.arrEnemiesLevel4 = new[] { Enemy("policecar_a", smallExplosion, false, MachineGun.GunType.machinegun),
			Enemy("policecar_b", smallExplosion, false, MachineGun.GunType.grenadelauncher, MachineGun.GunType.turretgun),
			Enemy("rockettruck", smallExplosion, false, MachineGun.GunType.rocketlauncher),
			Enemy("armoredcar", smallExplosion, true, MachineGun.GunType.missilelauncher) };
		// Both obstacles are solid bodies at z 100 tagged tagObstacles; removeobjects is marked
		// for pooled use.
		GameObject[] obstacles = { Body("obstacle_a", null, 0, 0, 100, "tagObstacles"), Body("obstacle_b", null, 0, 0, 100, "tagObstacles") };
		foreach (GameObject obstacle in obstacles) Add<removeobjects>(obstacle).isFromPool = true;
		Add<obstacles_number>(obstacles[0]);
		// The second obstacle moves along x at speed 5; only the first gets obstacles_number.
		obstaclesMove move = Add<obstaclesMove>(obstacles[1]);
		move.speed = 5;
		move.MoveDirection = "x";
		track.arrObstaclesLevel3 = obstacles;
		// The roadside comes last because it looks up GUI/top_left_cash, which exists only once
		// the HUD above is built.
		GamePlayRoadside(smallExplosion);
	}

	/// <summary>What stands by the road: a chopper with its trigger, a sentry and a turret, traffic
	/// and props.</summary>
	static void GamePlayRoadside(GameObject explosion)
	{
		GameObject chopper = Obj("chopper", null, 8, 0, -600);
		Paint(chopper, "chopper");
		Chopper blades = Add<Chopper>(chopper);
		// The chopper holds a 3 second looping sound and a disabled child camera as its first
		// shot.
		blades.chopperSound = Sound("chopper_sound", chopper, 3, true);
		blades.firstShot = Cam("Camera", chopper, enabled: false).gameObject;
		// The trigger at z -500 carries startachopper, whose msgObject is the chopper at (8, 0,
		// -600).
		Add<startachopper>(Body("startachopper", null, 0, 0, -500, trigger: true)).msgObject = chopper;

		GameObject rocket = Engine.Prefab(() => Body("sentryrocket", null));
		// The rigidbody is added after the prefab is made; the launcher loop reads it back with
		// GetComponent.
		Add<Rigidbody>(rocket);
		Add<Rocket>(rocket).explosion = explosion;
		GameObject bullet = Engine.Prefab(() => Body("sentrybullet", null));
		Add<Rigidbody>(bullet);
		Add<sentryBullets>(bullet).explosion = explosion;
		// The sentry at x -9 fires the rockets and the turret at x 9 fires the bullets. Both stand
		// at z -900, turned 180 degrees about y.
		foreach ((string name, GameObject projectile, float x) in new[] { ("sentry", rocket, -9f), ("turret", bullet, 9f) })
		{
			GameObject gun = Body(name, null, x, 0, -900);
			gun.transform.rotation = Quaternion.Euler(0, 180, 0);
			Add<SentryGun>(gun);
			RocketLauncher launcher = Add<RocketLauncher>(gun);
			launcher.projectile = projectile.GetComponent<Rigidbody>();
			launcher.reloadTime = 2;
			// Both reload in 2; the sentry holds 100 rounds, the turret 2.
			launcher.ammoCount = name == "sentry" ? 100 : 2;
			// Only the sentry gets a shoot_point sound child, at local (0, 2, 1).
			if (name == "sentry") Sound("shoot_point", gun, 0.5f).transform.localPosition = new Vector3(0, 2, 1);
		}

		Add<TrafficCar>(Body("trafficcar", null, 3, 0, -200));
		// The prop at (-9, 0, -300) holds a crash clip, a disabled RotateObject, a DamageReceiver
		// with a half-second detonation delay and an idle fire emitter.
		GameObject prop = Body("prop", null, -9, 0, -300);
		Add<Rigidbody>(prop);
		Add<AudioSource>(prop).clip = new AudioClip("crash", 1);
		Add<RotateObject>(prop).enabled = false;
		Add<DamageReceiver>(prop).detonationDelay = 0.5f;
		Emitter("fire", prop);
		// The points object sits at (0, 2, -20) with speed 2 and destroy time 1.
		Points_Number points = Add<Points_Number>(Obj("points", null, 0, 2, -20));
		points.speed = 2;
		points.destroyTime = 1;
		objectshake shake = Add<objectshake>(Obj("flag", null, 7, 0, -100));
		// The flag shakes within -0.1 to 0.1.
		shake.minRange = -0.1f;
		shake.maxRange = 0.1f;
		Add<ZoomInZoomOut>(Obj("halo"));
		// The coin icon is parented under the cash read-out built in GamePlay and scales up to 2
		// on x and y at speed 0.5.
		zoominzoomout zoom = Add<zoominzoomout>(Obj("coinicon", Engine.Find("GUI/top_left_cash", false)));
		zoom.MaxScaleX = zoom.MaxScaleY = 2;
		zoom.speed = 0.5f;
	}
}
