using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Runs the example as a player would: a scene, commands on standard input, and a
/// PlayerPrefs file of its own that starts empty unless the test fills it.</summary>
static class Play
{
	public static string Run(string commands, string scene = null, string prefs = null)
	{
		string dir = Directory.CreateTempSubdirectory("game").FullName;
		string prefsFile = Path.Combine(dir, "playerprefs.txt");
		if (prefs != null) File.WriteAllText(prefsFile, prefs);
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = dir };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		if (scene != null) start.ArgumentList.Add(scene);
		start.Environment["PLAYERPREFS_FILE"] = prefsFile;
		using Process process = Process.Start(start);
		process.StandardInput.Write(commands.Replace(";", "\n") + "\n");
		process.StandardInput.Close();
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		Directory.Delete(dir, true);
		Assert.DoesNotContain("Exception in", output);
		return output;
	}

	/// <summary>A PlayerPrefs file with these int entries.</summary>
	public static string Ints(params (string key, int value)[] entries)
	{
		return string.Concat(entries.Select(e => e.key + "\tint\t" + e.value + "\n"));
	}

	/// <summary>The text after "what " on the last line of the output that holds it.</summary>
	public static string Last(string output, string what)
	{
		Match m = Regex.Matches(output, Regex.Escape(what) + " ?([^;,\n]*)").LastOrDefault();
		Assert.True(m != null, "no " + what + " in:\n" + output);
		return m.Groups[1].Value.Trim();
	}

	/// <summary>The first group of every match of the pattern.</summary>
	public static string[] All(string output, string pattern)
	{
		return Regex.Matches(output, pattern).Select(m => m.Groups[1].Value).ToArray();
	}

	public static int Count(string output, string what) { return Regex.Matches(output, Regex.Escape(what)).Count; }
}
