/*
 * Runs the game from scripted command strings through Play.Run, in the GamePlay or TruckSelection
 * scene, and checks the printed output with regular expressions. Each script waits, sends
 * messages, reports a hit between two named objects, taps buttons, and prints objects or the
 * stored prefs with show and prefs. The assertions then pick values out of that text, such as
 * cntPlayerLife, enemiesdestroyed, velocities and materials. Most tests start from the Enemies
 * prefix and add Fire or Storm. TruckZ reads the truck's road position, so that objects which
 * follow it can be checked against it.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Enemies, their guns, hits and game over, and the other scripts of the road.</summary>
public class EnemyTests
{
	/// <summary>Past the opening, with all four pooled enemies handed out on the road.</summary>
	const string Enemies = "wait 5;send scriptObject AddEnemy;send scriptObject AddEnemy;send scriptObject AddEnemy;send scriptObject AddEnemy;";
	const string Fire = "tap btnBulletRight;wait 0.1;";
	/// <summary>
	/// Two pickup rounds; tests follow this with a hit from power_strom or power_hollow to start
	/// that power.
	/// </summary>
	const string Storm = "send scriptObject AddPowerCollectibles;send scriptObject AddPowerCollectibles;";


	[Fact]
	public void EnemyRoundsCostTheTruckLivesExceptWhileAPowerRuns()
	{
		string output = Play.Run(Enemies + "hit playertruck policecar_a/weaponrange;hit playertruck policecar_b/weaponrange;wait 0.3;show _bullets;"
			+ "hit playertruck enemybullet;show playertruck;show GUI/top_center_lifebar/bar_green;hit playertruck enemygrenade;show playertruck;show GUI/top_center_lifebar/bar_green;"
			+ Storm + "hit playertruck power_strom;hit playertruck rockettruck/weaponrange;wait 0.3;hit playertruck enemyrocket;show playertruck;"
			+ "wait 3;show policecar_a/EnemyGun_machinegun", "GamePlay");
		Assert.Contains("enemybullet+", output);
		// One life goes per bullet and three per grenade, so 5 becomes 4 and then 1; the rocket
		// that lands while the storm power runs still leaves 1.
		Assert.Equal(new[] { "4", "1", "1" }, Play.All(output, "static cntPlayerLife (-?\\d+)"));
		// The green bar's scale tracks the lives, and its local x moves half a unit left per lost
		// life: 4 lives give scale 4 and x -0.5, and 1 life gives scale 1 and x -2.
		Assert.Equal(new[] { "4.00", "1.00" }, Play.All(output, "bar_green: .*scale \\(([\\d.]+)"));
		Assert.Equal(new[] { "-0.50", "-2.00" }, Play.All(output, "bar_green: .*local \\(([-\\d.]+)"));
		Assert.Equal("16", Play.Last(output, "bulletsLeft"));
		// Without a running power, the same rocket takes the truck down to 0.
		string rocket = Play.Run(Enemies + "hit playertruck rockettruck/weaponrange;wait 0.3;hit playertruck enemyrocket;show playertruck", "GamePlay");
		Assert.Equal("0", Play.Last(rocket, "static cntPlayerLife"));
	}

	[Fact]
	public void GameOverExplodesShowsThePanelSavesReportsAndOffersRestartAndMenu()
	{
		// The seeded longestfight of 0.01 is written in the tab-separated key, type, value layout
		// that PlayerPrefs reads. It is small enough for this fight's distance to replace it.
		string output = Play.Run(Enemies + "hit playertruck startachopper;wait 3.2;show chopper;show chopper/chopper_sound;hit playertruck armoredcar/weaponrange;wait 0.3;hit playertruck enemymissile;show playertruck;"
			+ "show playerexplosion;wait 2.5;show GUI/GameOver;show GUI/GameOver/distance/textDistance;show GUI/top_right_dist/textDistance_val;show fireafterexplosion(Clone);"
			+ "prefs;show chopper/chopper_sound;wait 2.5;show fireafterexplosion(Clone);tap btnRestartGameOver;wait 0.5", "GamePlay", "longestfight\tfloat\t0.01\n");
		// The missile leaves the life count below zero.
		Assert.Equal("-5", Play.Last(output, "static cntPlayerLife"));
		Assert.Contains("chopper: active True, tag Untagged, position (8.00, 4.00", output);
		// The chopper's sound plays after startachopper and has stopped by the later show after
		// game over.
		Assert.Equal(new[] { "True", "False" }, Play.All(output, "clip chopper_sound, playing (\\w+)"));
		Assert.Contains("playerexplosion: active True", output);
		Assert.Contains("GameOver: active True", output);
		// The panel's distance and the top-right distance must match each other and the saved
		// longestfight.
		string[] distances = Play.All(output, "text \"([\\d.]+)\"");
		Assert.Equal(distances[0], distances[1]);
		Assert.Equal(distances[0], Play.Last(output, "longestfight ="));
		// The reported score is the distance with its point removed, so 12.34 would be reported as
		// 1234.
		Assert.Contains("Social: score " + int.Parse(distances[0].Replace(".", "")) + " reported", output);
		Assert.Contains("Ad: StartApp ad shown", output);
		// The fire clone is present 2.5 seconds after the panel shows and gone 2.5 seconds later.
		Assert.Contains("fireafterexplosion(Clone): active True", output);
		Assert.Contains("Nothing is named fireafterexplosion(Clone)", output);
		// The run's own start gives one GamePlay load and the restart button gives the second.
		Assert.Equal(2, Play.Count(output, "Scene: loading GamePlay"));
		string menu = Play.Run(Enemies + "hit playertruck armoredcar/weaponrange;wait 0.3;hit playertruck enemymissile;wait 2.5;tap btnMainMenuGameOver;wait 0.5", "GamePlay");
		Assert.Contains("Scene: loading MainMenu", menu);
	}

	[Fact]
	public void PlayerRoundsDetonateAnEnemyOnceAtZeroResistance()
	{
		// Three playerbullet hits wreck policecar_a. The first prefs comes after two hits and has
		// no enemiesdestroyed yet, and the fourth hit adds nothing. The count therefore reads 1,
		// then 2 after the armored car's three hits.
		string output = Play.Run(Enemies + "hit playertruck policecar_a/weaponrange;" + Fire + "hit policecar_a playerbullet;hit policecar_a playerbullet;wait 0.5;prefs;"
			+ "hit policecar_a playerbullet;wait 0.5;hit policecar_a playerbullet;wait 0.5;prefs;show policecar_a;show _explosions;wait 1.5;show _bullets;"
			+ Fire + "hit armoredcar playerbullet;hit armoredcar playerbullet;hit armoredcar playerbullet;wait 0.5;show armoredcar;show armoredcar/door;prefs", "GamePlay");
		Assert.Equal(new[] { "1", "2" }, Play.All(output, "enemiesdestroyed = (\\d+)"));
		// A wrecked enemy is darkened to 0.22, loses its collider, is thrown up at 80 and is spun
		// by RotateObject at 200.
		Assert.Contains("material policecar_a (Instance) RGBA(0.220, 0.220, 0.220", output);
		Assert.Contains("Collider: enabled False", output);
		Assert.Contains("velocity (0.00, 80.00, 0.00), constraints None", output);
		Assert.Contains("RotateObject: enabled True; rotationSpeed 200", output);
		Assert.Contains("explosion+", output);
		// The pattern takes the children line printed under _bullets; 1.5 seconds after the wreck,
		// it must hold no enemy round.
		Assert.DoesNotContain("enemybullet+", Regex.Match(output, "_bullets: .*\n  children (.*)").Groups[1].Value);
		// For the armored car, a velocity of 20 upward is printed, its door darkens, and a frozen
		// body keeps x 0 and y 0.
		Assert.Contains("velocity (0.00, 20.00, 0.00), constraints None", output);
		Assert.Contains("material door (Instance) RGBA(0.220", output);
		Assert.Contains("armoredcar: active True, tag Untagged, position (0.00, 0.00, -", output);
		Assert.Contains("velocity (0.00, 0.00, 0.00), constraints FreezeAll", output);
		// Truck 2 is chosen in TruckSelection, with playertruck_1locked seeded as no. Its left
		// missile wrecks policecar_b with a single hit.
		string missile = Play.Run("wait 1.5;tap btnTruck2;wait 1;tap btnGo;" + Enemies + "tap btnMissileLeft;wait 0.1;hit policecar_b playermissile;wait 0.5;prefs",
			"TruckSelection", "playertruck_1locked\tstring\tno\n");
		Assert.Equal("1", Play.Last(missile, "enemiesdestroyed ="));
	}

	[Fact]
	public void RammingCostsALifeAndDestroysTheEnemyButNotWhileHollow()
	{
		// Ramming policecar_a costs one of five lives and wrecks it. Under power_hollow, ramming
		// policecar_b changes neither count, so both reads give 4 lives and 1 wreck.
		string output = Play.Run(Enemies + "hit playertruck policecar_a;wait 0.3;show playertruck;prefs;" + Storm
			+ "hit playertruck power_hollow;hit playertruck policecar_b;wait 0.3;show playertruck;prefs", "GamePlay");
		Assert.Equal(new[] { "4", "4" }, Play.All(output, "static cntPlayerLife (\\d+)"));
		Assert.Equal(new[] { "1", "1" }, Play.All(output, "enemiesdestroyed = (\\d+)"));
		Assert.Contains("static isTruckCrashed True", output);
	}

	[Fact]
	public void PooledObjectsComeBackWholeAndTimedObjectsEndAsTheirCodeSays()
	{
		// Three hits wreck policecar_a, then the script checks its explosion, the door timed out
		// after 0.5 seconds, and the car's pooled return after 12 seconds. The car is then handed
		// out again and must take three hits anew.
		string output = Play.Run(Enemies + Fire + "hit policecar_a playerbullet;hit policecar_a playerbullet;hit policecar_a playerbullet;wait 0.5;show _explosions;wait 1.5;show _explosions;"
			+ "send armoredcar/door DestroyTimed 0.5;show armoredcar/door;wait 1;show armoredcar/door;wait 12;show policecar_a;"
			+ "send scriptObject AddEnemy;send scriptObject AddEnemy;send scriptObject AddEnemy;send scriptObject AddEnemy;show policecar_a;" + Fire
			+ "hit policecar_a playerbullet;hit policecar_a playerbullet;wait 0.5;prefs;hit policecar_a playerbullet;wait 0.5;prefs", "GamePlay");
		// Counts the + marks in each explosion children list: one active explosion 0.5 seconds
		// after the wreck, and none 1.5 seconds later.
		Assert.Equal(new[] { 1, 0 }, Play.All(output, "children ((?:explosion. ?)+)").Select(c => c.Count(x => x == '+')));
		// Half a second after DestroyTimed, the door's renderer is off, and a second later the
		// door is gone.
		Assert.Contains("Renderer: enabled False, material door", output);
		Assert.Contains("Nothing is named armoredcar/door", output);
		Assert.Contains("policecar_a: active False", output);
		// The lazy match runs from the reissued car's header to its Collider line, so the white
		// material must be its own and not the earlier darkened one.
		Assert.Contains("material policecar_a (Instance) RGBA(1.000, 1.000, 1.000", Regex.Match(output, "policecar_a: active True(.*\n)+?  Collider").Value);
		Assert.Contains("Collider: enabled True", Regex.Match(output, "policecar_a: active True(.*\n){4}").Value);
		// Two hits on the reissued car leave the count at 1 and the third brings it to 2, so its
		// resistance was restored.
		Assert.Equal(new[] { "1", "2" }, Play.All(output, "enemiesdestroyed = (\\d+)"));
		// Here the car is reissued while its explosion still shows. The explosion must keep its
		// place and not move to the car's new position.
		string reused = Play.Run(Enemies + "wait 10;" + Fire + "hit policecar_a playerbullet;hit policecar_a playerbullet;hit policecar_a playerbullet;wait 0.3;show explosion;wait 0.45;"
			+ "send scriptObject AddEnemy;send scriptObject AddEnemy;send scriptObject AddEnemy;send scriptObject AddEnemy;wait 0.1;show explosion;show policecar_a", "GamePlay");
		string[] blast = Play.All(reused, "explosion: active True, tag Untagged, position (\\(.*?\\))");
		Assert.Equal(blast[0], blast[1]);
		Assert.NotEqual(blast[0], Play.All(reused, "policecar_a: active True, tag Untagged, position (\\(.*?\\))").Single());
	}

	[Fact]
	public void DamageReceiverDetonatesOnce()
	{
		// Each ApplyDamage sends 60. The first leaves the fire off, and the second lights it and
		// detonates the prop. A third, sent after the prop has gone off, leaves the same upward
		// velocity of 40, so the prop detonates only once.
		string output = Play.Run("wait 1;send prop ApplyDamage 60;show prop/fire;send prop ApplyDamage 60;show prop/fire;wait 0.6;show prop;show fire;send prop ApplyDamage 60;wait 1;show prop", "GamePlay");
		Assert.Equal(new[] { "False", "True", "False" }, Play.All(output, "emit (\\w+)"));
		Assert.Equal(new[] { "(0.00, 40.00, 0.00)", "(0.00, 40.00, 0.00)" }, Play.All(output, "velocity (\\(.*?\\))"));
		Assert.Contains("material prop (Instance) RGBA(0.585, 0.585, 0.585", output);
		Assert.Contains("RotateObject: enabled True", output);
		Assert.Contains("clip crash, playing True", output);
		// The fire stays where the prop was, and its local x matches the world x.
		Assert.Contains("fire: active True, tag Untagged, position (-9.00, 0.00, -300.00), local (-9.00", output);
	}

	[Fact]
	public void SentryFiresForwardOnlyWithinRangeAndItsRoundsExplodeAndHandTheViewBack()
	{
		string output = Play.Run("wait 0.1;show sentry;wait 10;show sentry;wait 2.5;show sentry;show sentryrocket(Clone);hit sentryrocket(Clone) playertruck;show smallexplosion(Clone);show Camera;show Main Camera;"
			+ "show playertruck;hit sentrybullet(Clone) trafficcar;show trafficcar;wait 30;show turret", "GamePlay");
		// The sentry keeps its 100 rounds at the start and after 10 seconds, has fired one by 12.5
		// seconds, and the last reading, after 30 more seconds, is 0.
		Assert.Equal(new[] { "100", "100", "99", "0" }, Play.All(output, "ammoCount (\\d+)"));
		// Takes the three velocity numbers of the Rigidbody printed just above the Rocket
		// component; Skip(1) drops the whole match.
		float[] velocity = Regex.Match(output, "velocity \\(([-\\d.]+), ([-\\d.]+), ([-\\d.]+)\\), constraints None\n  Rocket:").Groups.Values.Skip(1).Select(g => float.Parse(g.Value)).ToArray();
		// A speed near 10 whose z part exceeds 9 means the rocket flies mostly along +z.
		Assert.InRange(System.MathF.Sqrt(velocity.Sum(v => v * v)), 9.9f, 10.1f);
		Assert.True(velocity[2] > 9, "the rocket flies along the sentry's forward, toward the truck");
		Assert.Contains("smallexplosion(Clone): active True, tag Untagged, position (", output);
		// The middle coordinate, the height, must be 0.70.
		Assert.Contains(", 0.70, ", Regex.Match(output, "smallexplosion\\(Clone\\): .*").Value);
		// The window is a Camera header plus its next two lines, where the camera component must
		// be disabled.
		Assert.Contains("Camera: enabled False", Regex.Match(output, "Camera: active .*\n.*\n.*").Value);
		// The last printed carInitialSpeed must be 50.
		Assert.Equal("50", Play.Last(output, "static carInitialSpeed"));
		Assert.Contains("trafficcar: active False", output);
	}

	[Fact]
	public void StormColliderPassesDamageOnAndFollowersKeepTheirPlaces()
	{
		// Only one AddEnemy is sent after the opening. The storm collider's hits on all four enemy
		// names must still find receivers, and one wreck is counted; the truck keeps its 5 lives.
		string output = Play.Run("wait 5;" + Storm + "hit playertruck power_strom;send scriptObject AddEnemy;hit stormeffect/stormeffectcoll policecar_a;"
			+ "hit stormeffect/stormeffectcoll policecar_b;hit stormeffect/stormeffectcoll armoredcar;hit stormeffect/stormeffectcoll rockettruck;wait 0.5;prefs;"
			+ "show playertruck;show stormeffect", "GamePlay");
		Assert.Equal("1", Play.Last(output, "enemiesdestroyed ="));
		Assert.Equal("5", Play.Last(output, "static cntPlayerLife"));
		Assert.DoesNotContain("no receiver", output);
		// The storm effect sits at the truck's road z.
		Assert.Contains("stormeffect: active True, tag Untagged, position (0.00, 0.00, " + TruckZ(output).ToString("0.00"), output);
		string followers = Play.Run("wait 1;show startingscenario_cam;wait 5;show playertruck;show Main Camera;show wall", "GamePlay");
		// Captures the second rotation number, the yaw, of the opening camera, which must lie
		// between 200 and 240 one second in.
		float yaw = float.Parse(Regex.Match(followers, "startingscenario_cam: .*rotation \\([\\d.]+, ([\\d.]+)").Groups[1].Value);
		Assert.InRange(yaw, 200, 240);
		float z = TruckZ(followers);
		// The main camera sits at y 7 and at a z 12 greater than the truck's, turned to 180 with
		// an 18 degree tilt. The wall sits at a z 300 less than the truck's.
		Assert.Contains("Main Camera: active True, tag MainCamera, position (0.00, 7.00, " + (z + 12).ToString("0.00"), followers);
		Assert.Contains("rotation (18.00, 180.00, 0.00)", followers);
		Assert.Contains("wall: active True, tag Untagged, position (0.00, 0.00, " + (z - 300).ToString("0.00"), followers);
	}

	static float TruckZ(string output)
	{
		// Reads the truck's z from the first show line whose x is 0.00; its y may be any
		// non-negative number.
		return float.Parse(Regex.Match(output, "playertruck: active True, tag Player, position \\(0.00, [\\d.]+, ([-\\d.]+)\\)").Groups[1].Value);
	}
}
