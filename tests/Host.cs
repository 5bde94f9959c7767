using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host program, in a process of its own as the engine player runs it,
/// and gives back everything it printed.
/// </summary>
static class Host
{
	public static string NewData()
	{
		string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		return data;
	}

	/// <summary>A data folder holding a save that the game's own GameManager wrote.</summary>
	public static string Saved(Action<PlayerData> change)
	{
		string data = NewData();
		Application.persistentDataPath = data;
		GameManager manager = new GameManager();
		manager.SetPlayerData(7);
		change(manager.GetData());
		manager.Save();
		return data;
	}

	public static string Play(string scene, string data, params string[] input)
	{
		ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
		start.ArgumentList.Add(scene);
		start.ArgumentList.Add("--data");
		start.ArgumentList.Add(data);
		using (Process host = Process.Start(start))
		{
			host.StandardInput.Write(string.Join("\n", input) + "\n");
			host.StandardInput.Close();
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			return output;
		}
	}

	/// <summary>A data folder whose save has the tutorial passed.</summary>
	public static string Passed(Action<PlayerData> change = null)
	{
		return Saved(data =>
		{
			data.tutorialPassed = true;
			if (change != null) change(data);
		});
	}

	/// <summary>The saved data that the game left in the folder, read by its own GameManager.</summary>
	public static GameManager Load(string data)
	{
		Application.persistentDataPath = data;
		GameManager manager = new GameManager();
		manager.Load();
		return manager;
	}

	/// <summary>A value that the last "show" of the object printed: "active", "position", a member,
	/// or "Component.member".</summary>
	public static string Shown(string output, string name, string member)
	{
		string[] lines = output.Split('\n');
		int start = Array.FindLastIndex(lines, l => l.StartsWith(name + ": active="));
		Assert.True(start >= 0, "no show of " + name + " in:\n" + output);
		string component = member.Contains(".") ? "  " + member.Split('.')[0] + ":" : "";
		member = member.Contains(".") ? member.Split('.')[1] : member;
		for (int i = start; i < lines.Length && (i == start || lines[i].StartsWith("  ")); i++)
		{
			if (i > start && !lines[i].StartsWith(component)) continue;
			Match m = Regex.Match(lines[i], " " + member + @"=(.*?)(?= \w+=|\r?$)");
			if (m.Success) return m.Groups[1].Value;
		}
		throw new Xunit.Sdk.XunitException(member + " not shown for " + name + " in:\n" + output);
	}

	public static float X(string vector) { return Coordinate(vector, 0); }
	public static float Y(string vector) { return Coordinate(vector, 1); }

	static float Coordinate(string vector, int index)
	{
		return float.Parse(vector.Trim('(', ')').Split(',')[index], System.Globalization.CultureInfo.InvariantCulture);
	}

	public static int Count(string output, string text) { return Regex.Matches(output, Regex.Escape(text)).Count; }
}
