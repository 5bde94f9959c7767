using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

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
}
