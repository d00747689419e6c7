/*
 * Drives the GamePlay scene through Play.Run, mostly by starting in GamePlay directly and
 * sometimes through TruckSelection, then checks what the shows and prefs dumps printed. Each test
 * seeds a PlayerPrefs file, gives timed commands, and reads the output with Play.Last, Play.All
 * and Play.Count. Many checks take matches by position, so they depend on the order of the show
 * commands. For example, the first TextMesh text is the right ammo counter because it is shown
 * before the left one.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The GamePlay scene: the truck, the HUD, spawning, pickups, firing, pause and the shop.</summary>
public class GamePlayTests
{
	/// <summary>
	/// Prefs lines in the same key, type and value layout that Play.Ints writes. Marking both truck
	/// locks "no" lets every truck be chosen.
	/// </summary>
	const string Unlocked = "playertruck_1locked\tstring\tno\nplayertruck_2locked\tstring\tno\n";
	/// <summary>
	/// Prints the distance counter. Several tests read it twice to tell whether the game clock is
	/// running.
	/// </summary>
	const string Distance = "show GUI/top_right_dist/textDistance_val";


	[Theory]
	[InlineData(1, "[Weapon_Primary]", "False", "False", "100")]
	[InlineData(2, "[Weapon_Primary, Weapon_Secondary]", "True", "False", "30")]
	[InlineData(3, "[Weapon_Primary, Weapon_Secondary]", "False", "True", "7")]
	public void EachTruckStartsWithItsWeaponsAmmoAndLife(int truck, string weapons, string missiles, string rockets, string leftAmmo)
	{
		// Truck 1 is the one selected at start, so only trucks 2 and 3 need a tap and a second for
		// the swap before Go.
		string choose = truck > 1 ? "tap btnTruck" + truck + ";wait 1;" : "";
		string output = Play.Run("wait 1.5;" + choose + "tap btnGo;wait 5;show playertruck;show Main Camera;show GUI/textAmmos_right;show GUI/textAmmos_left;"
			+ "show btnBulletRight;show btnMissileLeft;show btnRocketLeft;show playertruck/Weapon_Primary", "TruckSelection", Unlocked + Play.Ints(("rockets", 7)));
		Assert.Contains("playertruck: active True, tag Player", output);
		// Play.Last stops at the first comma, so a two-weapon list comes back as
		// "[Weapon_Primary". The expected tail is added back before comparing. A one-weapon list
		// such as "[Weapon_Primary]" comes back whole.
		Assert.Equal(weapons, Play.Last(output, "listOfWeapons").Split(';')[0] + (weapons.Contains(",") ? ", Weapon_Secondary]" : ""));
		// Every truck starts with 5 lives and a speed of 80.
		Assert.Equal("5", Play.Last(output, "static cntPlayerLife"));
		Assert.Equal("80", Play.Last(output, "static carInitialSpeed"));
		Assert.Contains("Camera: enabled True", output);
		Assert.Equal("\"100\"", Play.All(output, "TextMesh: text (\"\\d*\")")[0]);
		// The left counter is active only for trucks 2 and 3.
		Assert.Equal(truck > 1 ? "True" : "False", Regex.Match(output, "textAmmos_left: active (\\w+)").Groups[1].Value);
		Assert.Equal("\"" + (truck > 1 ? leftAmmo : "0") + "\"", Play.All(output, "TextMesh: text (\"\\d*\")")[1]);
		Assert.Contains("btnBulletRight: active True", output);
		Assert.Contains("btnMissileLeft: active " + missiles, output);
		Assert.Contains("btnRocketLeft: active " + rockets, output);
		Assert.Equal("sentrygun", Play.Last(output, "guntype"));
	}

	/// <summary>
	/// Reads the distance at 5 s and 7 s. It then tilts the device, and later presses the arrow
	/// keys while the device is held level.
	/// </summary>
	[Fact]
	public void DrivingGrowsTheDistanceSteersWithinTheRoadAndMovesPatchesAhead()
	{
		string output = Play.Run("wait 5;" + Distance + ";show track_jungle;wait 2;" + Distance + ";show track_jungle;tilt 0.3 0 -0.9;wait 0.2;show playertruck;wait 3;show playertruck;"
			+ "tilt 0 0 -1;key LeftArrow;wait 0.1;show playertruck;key RightArrow;wait 0.1;show playertruck", "GamePlay");
		string[] distances = Play.All(output, "text \"([\\d.]+)\"");
		// Over the 2 s wait the shown distance grows by 0.075 to 0.1.
		Assert.InRange(float.Parse(distances[1]) - float.Parse(distances[0]), 0.075f, 0.1f);
		// Between the two looks, the road patch at z 0 has been moved to z -2080.
		Assert.Equal(new[] { "0.00", "-2080.00" }, Play.All(output, "track_jungle: active True, tag Untagged, position \\(0.00, 0.00, ([-\\d.]+)\\)"));
		string[] x = Play.All(output, "playertruck: active True, tag Player, position \\(([-\\d.]+),");
		// The first truck reading, taken 0.2 s into the tilt, is dropped. After 3 s of tilt x is
		// -6.50, after LeftArrow it is 4.00, and after RightArrow it is -4.00.
		Assert.Equal(new[] { "-6.50", "4.00", "-4.00" }, x.Skip(1));
		Assert.Contains("rotation (0.00, 12.6", output);
	}

	[Fact]
	public void RoadSpawnsObstaclesThenAnEnemyCashEveryTwoSecondsAndAmmoWhenLow()
	{
		// Seeds 10 bullets so the ammo check counts as low. Looks are taken at 5.2 s, 10.2 s and
		// 15.2 s, with a last look at 17.2 s.
		string output = Play.Run("wait 5.2;show obstacle_a;show obstacle_b;show _cashCollectibles;wait 5;show obstacle_a;show obstacle_b;show policecar_a;show policecar_b;show armoredcar;show rockettruck;"
			+ "wait 5;show policecar_a;show policecar_b;show armoredcar;show rockettruck;show _cashCollectibles;wait 2;show ammo_bullet_SG(Clone)", "GamePlay", Play.Ints(("bullets", 10)));
		string[] obstacles = Play.All(output, "obstacle_\\w: active (\\w+)");
		// At 5.2 s exactly one of the two obstacles is on the road, and by 10.2 s both are.
		Assert.Equal(1, obstacles.Take(2).Count(a => a == "True"));
		Assert.Equal(new[] { "True", "True" }, obstacles.Skip(2));
		string[] enemies = Play.All(output, "(?:policecar_\\w|armoredcar|rockettruck): active (\\w+)");
		// No enemy is out at 10.2 s, and exactly one of the four is out at 15.2 s.
		Assert.Equal(0, enemies.Take(4).Count(a => a == "True"));
		Assert.Equal(1, enemies.Skip(4).Count(a => a == "True"));
		string[] cash = Play.All(output, "children ((?:cash. ?)+)");
		// Children are listed with a + or - mark, so counting + gives the active cash pieces.
		// There are none at 5.2 s and five at 15.2 s.
		Assert.Equal(0, cash[0].Count(c => c == '+'));
		Assert.Equal(5, cash[1].Count(c => c == '+'));
		Assert.Contains("ammo_bullet_SG(Clone): active True, tag tagAmmos", output);
	}

	[Fact]
	public void DifficultyMarkersCycleLowMidHigh()
	{
		// Hits the markers in the order mid, high, low, and expects the log lines in that same
		// order.
		string output = Play.Run("wait 5;show middiff(Clone);hit playertruck middiff(Clone);hit playertruck highdiff(Clone);hit playertruck lowdiff(Clone)", "GamePlay");
		Assert.Contains("middiff(Clone): active True, tag Untagged, position (0.00, 0.00, -803.00)", output);
		Assert.Equal(new[] { "mid", "high", "low" }, Play.All(output, "(\\w+) difficulty start"));
	}

	[Fact]
	public void CoinIconPulsesTowardTwoAndBack()
	{
		string output = Play.Run("wait 0.3;show GUI/top_left_cash/coinicon;wait 0.2;show GUI/top_left_cash/coinicon;wait 0.3;show GUI/top_left_cash/coinicon", "GamePlay");
		float[] scales = Play.All(output, "coinicon: .*scale \\(([\\d.]+)").Select(float.Parse).ToArray();
		// Scales read at 0.3 s, 0.5 s and 0.8 s must rise above 1 and peak at most at 2, then fall
		// back. The failure message lists all three.
		Assert.True(1 < scales[0] && scales[0] < scales[1] && scales[1] <= 2 && scales[2] < scales[1], string.Join(" ", scales));
	}

	[Fact]
	public void CashAmmoAndJumboPickupsAddPointsRoundsAndALife()
	{
		// Starts with 100 cash and 10 bullets. After losing a life and picking up the jumbo power,
		// the life count is read again.
		string output = Play.Run("wait 7;hit playertruck cash;prefs;show GUI/top_left_cash/textCash_val;send scriptObject AddWeaponsCollectiblePrimary;hit playertruck ammo_bullet_SG(Clone);"
			+ "show GUI/textAmmos_right;show cylinder15(Clone);send playertruck DecreasePlayerLife 1;send scriptObject AddPowerCollectibles;hit playertruck power_jumbo;show playertruck;show jumbo(Clone)",
			"GamePlay", Play.Ints(("bullets", 10), ("totalcash", 100)));
		// The cash pickup adds 20, so the saved total goes from 100 to 120 while the HUD cash
		// shows 20.
		Assert.Equal("120", Play.Last(output, "totalcash ="));
		Assert.Contains("text \"20\"", output);
		// The second TextMesh, the right ammo counter, shows the ammo pickup raising 10 bullets to
		// 20.
		Assert.Equal("\"20\"", Play.All(output, "TextMesh: text (\"\\d+\")")[1]);
		Assert.Contains("cylinder15(Clone): active True", output);
		// One life is taken and the jumbo pickup gives it back, so the count is at 5 again.
		Assert.Equal("5", Play.Last(output, "static cntPlayerLife"));
		Assert.Contains("jumbo(Clone): active True", output);
	}

	[Fact]
	public void StormSpeedsUpAndWidensTheViewThenBlinksOutAndHollowSwapsMaterialsBack()
	{
		// Gives two power collectibles, then hits the storm. Readings follow 1 s later, then 12 s
		// after that, and again after hollow and 13 s more.
		string output = Play.Run("wait 5;send scriptObject AddPowerCollectibles;send scriptObject AddPowerCollectibles;hit playertruck power_strom;wait 1;show Main Camera;show playertruck;"
			+ "show Directional_light;wait 12;show playertruck/body;show playertruck;wait 4;hit playertruck power_hollow;show playertruck/body;show playertruck/FL;wait 13;show playertruck/body", "GamePlay");
		// Speed is 150 during the storm and back at 80 once it is blinking out.
		Assert.Equal(new[] { "150", "80" }, Play.All(output, "static carInitialSpeed (\\d+)"));
		Assert.Equal("101", Play.Last(output, "fieldOfView"));
		Assert.Contains("lightflicker: enabled True", output);
		Assert.Equal(new[] { "running", "blinking" }, Play.All(output, "static stromstatus (\\w+)"));
		// Only body materials are kept. They go from truckbody0 to hollowbody, then to a
		// truckbody0 instance once hollow ends.
		Assert.Equal(new[] { "truckbody0", "hollowbody", "truckbody0 (Instance)" }, Play.All(output, "material ([\\w ()]+) RGBA").Where(m => m.Contains("body")));
		Assert.Contains("material hollowtyre", output);
	}

	[Fact]
	public void FiringShootsABurstFromThePoolAndPromptsReloadWhenLow()
	{
		// Starts with 21 bullets. A tap fires a burst, and 21 minus 4 leaves 17. Dropping to 17
		// shows the reload button at x 18 with its blink tween running.
		string output = Play.Run("wait 5;tap btnBulletRight;wait 0.7;show _bullets;wait 0.3;show GUI/textAmmos_right;prefs;show GUI/btnAddRightAmmo;show GUI/btnAddRightAmmo/blink", "GamePlay", Play.Ints(("bullets", 21)));
		Assert.Contains("text \"17\"", output);
		Assert.Equal("17", Play.Last(output, "bullets ="));
		// Four pool bullets are active, one per round fired.
		Assert.Equal(4, Play.Count(output, "playerbullet+"));
		Assert.Contains("btnAddRightAmmo: active True, tag tagButtonClickable, position (18.00", output);
		Assert.Contains("  iTween: enabled True; isRunning True", output);
		// With one bullet left, the burst fires only that one and stops at 0.
		string last = Play.Run("wait 5;tap btnBulletRight;wait 0.7;show _bullets;prefs", "GamePlay", Play.Ints(("bullets", 1)));
		Assert.Equal(1, Play.Count(last, "playerbullet+"));
		Assert.Equal("0", Play.Last(last, "bullets ="));
	}

	[Fact]
	public void PauseStopsTheGameAndResumeGoesOn()
	{
		// Pauses, reads the distance 2 s apart, then resumes and reads it again.
		string output = Play.Run("wait 5;tap btnPause;wait 1;" + Distance + ";wait 2;" + Distance + ";show Popup/popup_pause;tap btnResume;wait 1;" + Distance + ";show Popup/popup_pause", "GamePlay");
		string[] distances = Play.All(output, "text \"([\\d.]+)\"");
		// While paused, the distance does not move.
		Assert.Equal(distances[0], distances[1]);
		Assert.True(float.Parse(distances[2]) > float.Parse(distances[1]));
		// The pause popup sits at y 6 while open and moves to y 50 after resume.
		Assert.Equal(new[] { "6.00", "50.00" }, Play.All(output, "popup_pause: active True, tag Untagged, position \\(0.00, ([\\d.]+)"));
	}

	[Fact]
	public void PausePopupRestartsOrGoesToTheMenu()
	{
		// Restarts from the pause popup, then later leaves to the menu from it.
		string output = Play.Run("wait 5;tap btnPause;wait 1;tap btnRestart;wait 1;" + Distance + ";wait 5;tap btnPause;wait 1;tap btnMainMenu;wait 1", "GamePlay");
		// The first load of GamePlay and the restart make two loads.
		Assert.Equal(2, Play.Count(output, "Scene: loading GamePlay"));
		Assert.Contains("text \"0.00\"", output);
		// The menu load is the last output before the first ad line.
		Assert.EndsWith("Scene: loading MainMenu", output.Substring(0, output.IndexOf("Ad:")).Trim());
	}

	[Fact]
	public void AmmoShopSellsWithEnoughCashOnlyAndClosingResumes()
	{
		// Starts with 500 cash. The 200-bullet buy succeeds, the 400 buy fails with 300 left, and
		// the distance is then read with the shop open and after closing it.
		string output = Play.Run("wait 5;tap btnAddRightAmmo;tap btn200_bullets;tap btnOk;wait 0.5;show GUI/textAmmos_right;prefs;tap btnAddRightAmmo;tap btn400_bullets;"
			+ "show Popup/popup_inapp/msg;tap btnOk;wait 0.5;show GUI/textAmmos_right;prefs;tap btnAddRightAmmo;wait 0.5;" + Distance + ";wait 1;" + Distance
			+ ";tap btnClose_bullets;wait 1;" + Distance, "GamePlay", Play.Ints(("totalcash", 500)));
		// The first two numeric texts are the right ammo counter after each attempt. The failed
		// buy leaves it at 200.
		Assert.Equal(new[] { "200", "200" }, Play.All(output, "text \"(\\d+)\"").Take(2));
		// Cash is 500 minus 200, and it stays 300 after the refused 400 buy.
		Assert.Equal(new[] { "300", "300" }, Play.All(output, "totalcash = (\\d+)"));
		Assert.Contains("You don't have", output);
		// Skips the two ammo readings to get the three distance readings.
		string[] distances = Play.All(output, "text \"([\\d.]+)\"").Skip(2).ToArray();
		Assert.Equal(distances[0], distances[1]);
		Assert.True(float.Parse(distances[2]) > float.Parse(distances[1]));
	}
}
