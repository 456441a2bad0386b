using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the README starts it (Program.Main in its own process), on a data folder of the test's own,
/// feeding the device's commands and returning what the player saw.</summary>
public sealed class Play : System.IDisposable
{
	public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));

	public string Run(string commands, string language = "English")
	{
		var start = new ProcessStartInfo("dotnet", "exec \"" + typeof(Program).Assembly.Location + "\"")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
			WorkingDirectory = Path.GetDirectoryName(typeof(Program).Assembly.Location),
		};
		start.Environment["GAME_DATA"] = Data;
		start.Environment["GAME_LANGUAGE"] = language;
		using (Process p = Process.Start(start))
		{
			p.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
			p.StandardInput.Close();
			var err = p.StandardError.ReadToEndAsync();
			string output = p.StandardOutput.ReadToEnd();
			Assert.True(p.WaitForExit(120000), "the game did not stop");
			Assert.True(p.ExitCode == 0, output + err.Result);
			return output;
		}
	}

	/// <summary>The Easy Save profile file (named after the player's UUID).</summary>
	string Profile { get { return Path.Combine(Data, JsonDocument.Parse(File.ReadAllText(Path.Combine(Data, "PlayerPrefs.json"))).RootElement.GetProperty("UUID").GetString()); } }

	/// <summary>A value that Easy Save wrote in the profile file.</summary>
	public JsonElement Saved(string tag) { return JsonDocument.Parse(File.ReadAllText(Profile)).RootElement.GetProperty(tag); }

	/// <summary>Changes a saved value between runs (one entry of a saved map when key is given), as earlier play would have.</summary>
	public void Edit(string tag, object value, string key = null)
	{
		JsonObject all = JsonNode.Parse(File.ReadAllText(Profile)).AsObject();
		JsonNode v = JsonSerializer.SerializeToNode(value);
		if (key == null) all[tag] = v; else all[tag][key] = v;
		File.WriteAllText(Profile, all.ToJsonString());
	}

	/// <summary>The text of one `show` (the last one), line by line.</summary>
	public static string[] LastShow(string output)
	{
		int at = output.LastIndexOf("== ", System.StringComparison.Ordinal);
		return output.Substring(at).Split('\n').Select(l => l.TrimEnd()).ToArray();
	}

	/// <summary>The world position that `show` printed for the first object of that name.</summary>
	public static float[] Position(string[] show, string name)
	{
		string line = show.First(l => l.TrimStart().StartsWith(name + " @"));
		return line.Substring(line.IndexOf('@') + 1).Split(' ')[0].Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
	}

	/// <summary>A click lasts a frame, so the waits before this click and the routes' `click fight` are a frame short: the
	/// played levels run on the frames they were played on.</summary>
	public const string ToTheMap = "wait 0.97;click StartBtn;wait 15;";

	/// <summary>A profile (made by a first start) whose LevelUnlock is set, as if the levels before were won.</summary>
	public static Play Unlocked(int levelUnlock)
	{
		Play play = new Play();
		play.Run("wait 1");
		play.Edit("Global.LevelUnlock", levelUnlock);
		return play;
	}

	/// <summary>The title, the map and the typed commands in this process (stepped once as a run starts), on this play's data folder; then the test acts.</summary>
	public void InProcess(string commands, System.Action act)
	{
		string was = Settings.DataFolder;
		try
		{
			Settings.DataFolder = Data;
			Engine.Output = TextWriter.Null;
			Engine.Reset();
			Program.Register();
			Engine.LoadNow("index");
			Engine.Step();
			foreach (string c in (ToTheMap + commands).Split(';')) Device.Execute(c);
			act();
		}
		finally { Engine.Quit(); Engine.Reset(); Settings.DataFolder = was; Engine.Output = System.Console.Out; }
	}

	/// <summary>A played run that ends on Victor (its last `show`): the money it shows is saved, LevelUnlock is as given, and
	/// closeBtn has led back to the map. Returns that show.</summary>
	public string[] Victory(string seen, int levelUnlock)
	{
		string[] show = LastShow(seen);
		Assert.Contains(show, l => l.StartsWith("Victor(Clone)"));
		int money = int.Parse(show.First(l => l.Contains("Money @")).Split('\'')[1]);
		Assert.True(money > 0);
		Assert.Equal(money, Saved("Global.Coins").GetInt32());
		Assert.Equal(levelUnlock, Saved("Global.LevelUnlock").GetInt32());
		Assert.EndsWith("-- scene upgrade", seen.Trim().Split('\n').Last(l => l.StartsWith("-- scene")));
		return show;
	}

	public void Dispose() { if (Directory.Exists(Data)) Directory.Delete(Data, true); }
}
