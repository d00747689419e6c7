/*
 * Checks the boot sequence, the splash art choice and the main menu's buttons by driving the
 * example through Play.Run and searching its output. The boot test passes no scene, so the program
 * starts from its first scene. Order checks compare IndexOf positions of log lines such as scene
 * loads and ad messages.
 */
using System.Linq;
using Xunit;

/// <summary>The boot scenes and the main menu.</summary>
public class MenuTests
{
	[Fact]
	public void BootPlaysTheMovieThenTheSplashThenTheMenuAfterAboutFiveSeconds()
	{
		// At 4.5 s the menu is not loaded yet, so scriptObject is not found. At 5.5 s it is.
		string output = Play.Run("wait 4.5;show scriptObject;wait 1;show scriptObject");
		Assert.Contains("Movie: fighter.m4v plays full screen", output);
		int splash = output.IndexOf("Scene: loading Splash"), menu = output.IndexOf("Scene: loading MainMenu");
		Assert.True(splash > output.IndexOf("Movie:") && menu > splash);
		Assert.True(output.IndexOf("Nothing is named scriptObject") < menu && output.IndexOf("scriptObject: active True") > menu);
	}

	[Fact]
	public void SplashArtIsPickedByAspectInEachBand()
	{
		// Starts in Story, then loads Splash at three screen sizes with aspects of 1.5, about 1.67
		// and about 1.71.
		string output = Play.Run("screen 480 320;load Splash;wait 0.1;show splash_iPhone4;screen 800 480;load Splash;wait 0.1;show splash_iPhone5;"
			+ "screen 1024 600;load Splash;wait 0.1;show splash_iPad;show splash_iPhone5;show splash_iPhone4;wait 3;show splash_iPad", "Story");
		Assert.Contains("splash_iPhone4: active True", output);
		Assert.Contains("splash_iPhone5: active True", output);
		Assert.Contains("splash_iPad: active True", output);
		// Each load shows one splash, and the third is still shown after 3 s, making four. The
		// three checks for other splash objects print as not active.
		Assert.Equal(4, Play.Count(output, ": active True"));
		// After 3 s the splash material is fully opaque.
		Assert.Contains("material splash_iPad (Instance) RGBA(1.000, 1.000, 1.000, 1.000)", output);
	}

	[Fact]
	public void MenuStartsWithSavedOrInitialCashLockedTrucksSignInAndMusic()
	{
		// Empty prefs give the defaults: 500 cash, both trucks locked, sign-in and music on.
		string fresh = Play.Run("wait 0.1;show bgmusic;prefs", "MainMenu");
		Assert.Equal("500", Play.Last(fresh, "totalcash ="));
		Assert.Equal("\"yes\"", Play.Last(fresh, "playertruck_1locked ="));
		Assert.Equal("\"yes\"", Play.Last(fresh, "playertruck_2locked ="));
		Assert.Contains("Social: LocalPlayer signed in", fresh);
		Assert.Equal("True", Play.Last(fresh, "playing"));
		string saved = Play.Run("wait 0.1;prefs;show scriptObject", "MainMenu", Play.Ints(("totalcash", 2500)));
		Assert.Equal("2500", Play.Last(saved, "totalcash ="));
		// Saved cash is also copied into the InitialCashValue static.
		Assert.Equal("2500", Play.Last(saved, "static InitialCashValue"));
	}

	[Fact]
	public void MuteWaitsForTheClickSoundAndUnmuteRestoresSound()
	{
		string output = Play.Run("wait 0.1;tap btnSound;prefs;show btnSoundMute;wait 0.5;prefs;tap btnSoundMute;prefs;show btnSound", "MainMenu");
		string[] sound = System.Text.RegularExpressions.Regex.Matches(output, "GameSound = (\\d)").Select(m => m.Groups[1].Value).ToArray();
		// Right after the mute tap GameSound is still 1, and it becomes 0 only 0.5 s later. Unmute
		// sets it back to 1 at once.
		Assert.Equal(new[] { "1", "0", "1" }, sound);
		Assert.Contains("btnSoundMute: active True", output);
		Assert.Contains("btnSound: active True", output);
	}

	[Fact]
	public void CreditsBlockTheOtherButtonsUntilClosed()
	{
		// While credits are open, Play and More Games are tapped and must do nothing. Play is
		// tapped again after closing.
		string output = Play.Run("wait 0.1;tap btnInfo;wait 0.5;show Popup/popup_credits;tap btnPlay;tap btnMoreGames;wait 1;tap btnCreditClose;wait 0.5;show Popup/popup_credits;tap btnPlay;wait 0.5", "MainMenu");
		Assert.Contains("popup_credits: active True, tag Untagged, position (0.00", output);
		Assert.Contains("position (-30.00", output);
		// No ad appears before the scene load, so More Games was blocked while credits were open.
		Assert.DoesNotContain("Ad: StartApp ad shown", output.Substring(0, output.IndexOf("Scene: loading TruckSelection")));
		Assert.Equal(1, Play.Count(output, "Scene: loading TruckSelection"));
		// The popup had moved to x -30 before Play loaded the selection scene.
		Assert.True(output.IndexOf("position (-30.00") < output.IndexOf("Scene: loading TruckSelection"));
	}

	[Fact]
	public void SocialOkSendsThePopupAwayAndFreesTheMenu()
	{
		string output = Play.Run("wait 0.1;tap btnInfo;tap btnSocialOk;wait 0.5;show Popup/popup_social;tap btnPlay;wait 0.5", "MainMenu");
		// Ok moves the social popup to x -100, and Play then works.
		Assert.Contains("popup_social: active True, tag Untagged, position (-100.00", output);
		Assert.Contains("Scene: loading TruckSelection", output);
	}

	[Fact]
	public void MoreGamesCyclesThroughTheThreeAdTurns()
	{
		string output = Play.Run("wait 0.1;tap btnMoreGames;show scriptObject;tap btnMoreGames;tap btnMoreGames;tap btnMoreGames", "MainMenu");
		// Banner and "started" lines are dropped, along with the first remaining ad line.
		string ads = string.Join("|", output.Split('\n').Where(l => l.StartsWith("Ad:") && !l.Contains("banner") && !l.Contains("started")).Skip(1));
		// Four More Games taps cycle through three ad providers, and the fourth tap goes back to
		// the first.
		Assert.Equal("Ad: StartApp ad shown|Ad: AdMob interstitial requested|Ad: AdMob interstitial shown|Ad: RevMob fullscreen created"
			+ "|Ad: RevMob fullscreen shown|Ad: StartApp ad loaded|Ad: StartApp ad shown|Ad: AdMob interstitial requested", ads);
	}

	[Fact]
	public void LeaderboardAndPrivacyOpen()
	{
		string output = Play.Run("wait 0.1;tap btnGamecenter;tap btnpravicy", "MainMenu");
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: no scores", output);
		Assert.Contains("Application: open URL http://www.dranonix.com/privacypolicy.html", output);
	}

	[Fact]
	public void PlayShowsLoadingAndAsksForTruckSelectionWithTheMusicKept()
	{
		// The loading panel is up 0.05 s after Play, and the music keeps playing into the next
		// scene.
		string output = Play.Run("wait 0.1;tap btnPlay;wait 0.05;show MainMenu/LevelSelection;wait 0.1;show bgmusic", "MainMenu");
		Assert.Contains("LevelSelection: active True", output);
		Assert.Contains("Scene: loading TruckSelection", output);
		Assert.Equal("True", Play.Last(output, "playing"));
	}

	[Fact]
	public void AMissingSceneIsReportedAndEscapeQuits()
	{
		// Loading an unknown scene only logs an error. More Games still shows an ad afterwards.
		string output = Play.Run("wait 0.1;load Nowhere;tap btnMoreGames;key Escape;wait 0.1;show bgmusic", "MainMenu");
		Assert.Contains("Error: Level 'Nowhere' (-1) couldn't be loaded", output);
		Assert.Contains("Ad: StartApp ad shown", output);
		// Escape quits, so the later show command prints nothing.
		Assert.EndsWith("Application: quit\n", output);
	}
}
