/*
 * Checks that EasySerializer reads back what it wrote, and that GameManager.Load upgrades a save
 * listing fewer levels than the game has.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void SerializerReadsBackWhatItWrote()
	{
		// A fresh folder for each run keeps the saves of different tests apart.
		string file = Path.Combine(Host.NewData(), "example.dat");
		ExampleObjectISerializable example = new ExampleObjectISerializable { m_text_1 = "first", m_text_2 = "second" };
		EasySerializer.SerializeObjectToFile(example, file);
		ExampleObjectISerializable read = (ExampleObjectISerializable)EasySerializer.DeserializeObjectFromFile(file);
		Assert.Equal(("first", "second"), (read.m_text_1, read.m_text_2));

		PlayerData data = new PlayerData { tutorialPassed = true, gameStartCount = 4 };
		data.levels.Add(new LevelData("Level1", true) { stars = 2, bestScore = 900, bestTime = 31.5f });
		EasySerializer.SerializeObjectToFile(data, file);
		PlayerData back = (PlayerData)EasySerializer.DeserializeObjectFromFile(file);
		Assert.True(back.tutorialPassed);
		Assert.Equal(4, back.gameStartCount);
		LevelData level = Assert.Single(back.levels);
		Assert.Equal(("Level1", true, 2, 900, 31.5f), (level.levelName, level.unlocked, level.stars, level.bestScore, level.bestTime));
	}

	[Fact]
	public void LoadingAnOlderSaveAppendsTheLevelsAddedSince()
	{
		string data = Host.NewData();
		PlayerData old = new PlayerData();
		old.levels.Add(new LevelData("Level1", true) { stars = 3 });
		old.levels.Add(new LevelData("Level2", true));
		// The save is written under the name that GameManager.Load reads from persistentDataPath.
		EasySerializer.SerializeObjectToFile(old, Path.Combine(data, "options32.dat"));

		// persistentDataPath must be set before the manager loads.
		Application.persistentDataPath = data;
		GameManager manager = new GameManager();
		manager.Load();

		// Saved levels keep their place and values, and the five missing levels are appended after
		// them, with Level3 still locked.
		Assert.Equal(new[] { "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7" },
			manager.GetData().levels.ConvertAll(l => l.levelName));
		Assert.Equal(3, manager.GetLevelData("Level1").stars);
		Assert.True(manager.GetLevelData("Level2").unlocked);
		Assert.False(manager.GetLevelData("Level3").unlocked);
	}
}
