/*
 * Drives the truck over the bridge start three times, at 20 s, 110 s and 210 s, and each time
 * shows the grounds, the snow, the three level objects and the bridge. The road's look should
 * change on each pass. Matches are read in output order, so each expected array lists the three
 * passes one after another.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The bridge start changes the road's environment once per change distance.</summary>
public class RoadEnvTests
{
	[Fact]
	public void EachBridgeAfterTheChangeDistanceCyclesGroundWeatherAndLevel()
	{
		const string pass = "hit playertruck bridgestart;leave playertruck bridgestart;show ground;show ground1;show ground2;show ground3;show snow;"
			+ "show track_jungle/Level1;show track_jungle/Level2;show track_jungle1/Level3;show bridgestart;";
		string output = Play.Run("wait 20;" + pass + "wait 90;" + pass + "wait 100;" + pass, "GamePlay");
		string[] grounds = Regex.Matches(output, "material (\\w+ground)").Select(m => m.Groups[1].Value).ToArray();
		// The four grounds share one material per pass: grass, then snow, then dry.
		Assert.Equal(Enumerable.Repeat("grassground", 4).Concat(Enumerable.Repeat("snowground", 4)).Concat(Enumerable.Repeat("dryground", 4)), grounds);
		// Snow is emitted only on the second pass.
		Assert.Equal(new[] { "False", "True", "False" }, Regex.Matches(output, "emit (\\w+)").Select(m => m.Groups[1].Value));
		// Level n shows its pieces on pass n, and the other two levels are hidden.
		Assert.Equal(new[] { "roadpiece+", "roadpiece-", "roadpiece-", "roadpiece-", "roadpiece+", "roadpiece-", "roadpiece-", "roadpiece-", "roadpiece+" },
			Regex.Matches(output, "children (\\S+)").Select(m => m.Groups[1].Value));
		// The bridge start's collider is off after every pass.
		Assert.Equal(new[] { "False", "False", "False" }, Regex.Matches(output, "Collider: enabled (\\w+)").Select(m => m.Groups[1].Value));
		Assert.Equal(new[] { "1", "0", "0" }, Regex.Matches(output, "static statucChangeEnv (\\d)").Select(m => m.Groups[1].Value));
	}
}
