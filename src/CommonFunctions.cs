/*
 * Static helpers shared across scenes: an in-memory string table of truck settings whose lock
 * flags are mirrored to PlayerPrefs, a reachability check, and Android ad calls. getPlayerData
 * loads the lock flags into the table, and savePlayerData or changeGameDictionary write them back.
 * initAds creates the RevMob session that showTurnAds later uses as it rotates through three ad
 * steps with the static AdTurn counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonFunctions : MonoBehaviour
{
	/// <summary>
	/// The load and save loops walk keys playertruck_0 up to playertruck_{totalPlayerTrucks-1}, so
	/// this count must match the entries in gameDictionary.
	/// </summary>
	public static int totalPlayerTrucks = 3;
	public static int AdTurn = 0;

	static readonly Dictionary<string, string> REVMOB_APP_IDS = new Dictionary<string, string>() {
		{ "Android", "YOUR_REVMOB_APP_ID" }
	};

	static RevMob revmob;
	static RevMobFullscreen revmobVideo;

	static string AdMobId = "YOUR_ADMOB_BANNER_ID";
	static string AdMobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";



	// Leaderboards
	public static string highScoreId    = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Every value is a string keyed by playertruck_ plus index plus field name, so callers parse
	/// numbers themselves, e.g. playertruck_1unlockvalue gives "2000".
	/// </summary>
	private static Dictionary<string, string> gameDictionary = new Dictionary<string, string>(){
		{"playertruck_0name", "Criminal - Centerville"},
		{"playertruck_0resistance", "5"},
		{"playertruck_0locked", "no"},
		{"playertruck_0weapon1", "RCSG013"},
		{"playertruck_0weapon2", "null"},
		{"playertruck_0ammos1", "100"},
		{"playertruck_0ammos2", "20"},
		{"playertruck_0unlockvalue", "0"},
		
		
		{"playertruck_1name", "Criminal - Hudson"},
		{"playertruck_1resistance", "5"},
		{"playertruck_1locked", "yes"},
		{"playertruck_1weapon1", "RHSG014"},
		{"playertruck_1weapon2", "RKML014"},
		{"playertruck_1ammos1", "100"},
		{"playertruck_1ammos2", "30"},
		{"playertruck_1unlockvalue", "2000"},

		
		{"playertruck_2name", "Criminal - Kingston"},
		{"playertruck_2resistance", "5"},
		{"playertruck_2locked", "yes"},
		{"playertruck_2weapon1", "RKSG015"},
		{"playertruck_2weapon2", "RKRL015"},
		{"playertruck_2ammos1", "100"},
		{"playertruck_2ammos2", "20"},
		{"playertruck_2unlockvalue", "3000"},
	};

	public static void getPlayerData() {
		for(int i=0;i<CommonFunctions.totalPlayerTrucks;i++) {
			// Remove does not throw on a missing key, so Remove then Add acts as an overwrite, and
			// the PlayerPrefs value replaces the built-in lock flag.
			gameDictionary.Remove ("playertruck_" + i + "locked");
			gameDictionary.Add ("playertruck_" + i + "locked", PlayerPrefs.GetString("playertruck_" + i + "locked"));
		}
	}

	public static int getLevelNumber(string levelName, int len)
	{
		// Parses the text after the first len characters, e.g. "Level12" with len 5 gives 12;
		// throws if that tail is not an integer.
		return int.Parse(levelName.Substring(len));
	}

	public static string getGameDictionaryData(string levelKey)
	{
		// The indexer throws KeyNotFoundException for an unknown key.
		return gameDictionary[levelKey];
	}

	public static void changeGameDictionary(string key, string val)
	{
		gameDictionary.Remove(key);
		gameDictionary.Add(key, val);
		// Writing through to PlayerPrefs lets the change survive the next getPlayerData call.
		PlayerPrefs.SetString(key, val);
	}

	public static void savePlayerData() {
		for(int i=0;i<CommonFunctions.totalPlayerTrucks;i++) {
			PlayerPrefs.SetString ("playertruck_" + i + "locked", gameDictionary["playertruck_" + i + "locked"]);
		}
	}

	public static void ShowLoading(GameObject goLoading, GameObject goToHide) {
		goLoading.SetActiveRecursively(true);
		goLoading.GetComponent<Renderer>().enabled = true;
		if(goToHide) {
			goToHide.SetActiveRecursively(false);
		}

	}

	public static bool CheckInternetConnection() {
		bool inetFlag = false;
		
		if( Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			inetFlag = true;
		}
		
		return inetFlag;
	}

	public static void initAds() {
		if (!CheckInternetConnection()) return;

		if( Application.platform == RuntimePlatform.Android )
		{
			StartApp.StartAppWrapper.loadAd();
			// Initialize RevMob Full Screen Ad Before An Actual Show
			revmob = RevMob.Start(REVMOB_APP_IDS);
		}
	}

	public static void showBannerAds() {
		if (!CheckInternetConnection()) return;

		if( Application.platform == RuntimePlatform.Android )
		{
			AdMobAndroid.createBanner(AdMobId, AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
		}
	}

	public static void HideBannerAds() {
		if (!CheckInternetConnection()) return;
		AdMobAndroid.destroyBanner();
	}

	public static void showTurnAds() {
		if (!CheckInternetConnection()) return;

		if( Application.platform == RuntimePlatform.Android ) {
			// Each call shows the ad prepared by the previous call and prepares the next: turn 0
			// shows StartApp and requests an AdMob interstitial, turn 1 displays that interstitial
			// and creates a RevMob fullscreen, turn 2 shows it and reloads StartApp, then the
			// cycle restarts.
			if (AdTurn == 0) {
				AdTurn = 1;
				StartApp.StartAppWrapper.showAd();
				AdMobAndroid.requestInterstital(AdMobInterstitialId);
			}
			else if(AdTurn == 1) {
				AdTurn = 2;
				AdMobAndroid.displayInterstital();
				revmob.CreateFullscreen();
			}
			else if(AdTurn == 2) {
				AdTurn = 0;
				revmob.ShowFullscreen();
				StartApp.StartAppWrapper.loadAd();
			}
		}
	}
}
