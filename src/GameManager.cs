/*
 * Keeps the player's progress in one shared, lazily created instance. The first Manager call
 * builds it and loads PlayerData from a file under Application.persistentDataPath, or creates a
 * fresh list of levels. SetScore merges a run's result into the stored best values and unlocks the
 * following level when a third star is reached. It then saves and, if the player is signed in,
 * reports the summed best scores to the leaderboard. PlayerData and LevelData hold the settings
 * and per-level records that get serialized.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

public class GameManager {

	/// <summary>
	/// The shared instance, null until the first Manager call.
	/// </summary>
	static GameManager manager;
	PlayerData data;
	string levelBaseName = "Level";
	/// <summary>
	/// Number of levels expected; names are levelBaseName plus a 1-based index, from Level1 to
	/// Level7.
	/// </summary>
	int levelCount = 7;
	string optionsFileName = "options32.dat";

	public bool showFBMessage {
		get;set;
	}

		
	public string currentLevel {
		set;get;
	}
	
	void Awake(){
	}

	public GameManager(){
		showFBMessage = false;
	}
	
	/// <summary>
	/// Load runs only when the instance is first created; later calls return the same object.
	/// </summary>
	public static GameManager Manager() {
		if (manager == null) {
			manager = new GameManager();
			manager.Load();
			return manager;
		} else {
			return manager;
		}
	}

	/// <summary>
	/// Searches the list in order by name; returns null when no level has that name.
	/// </summary>
	public LevelData GetLevelData(string name){
		for(int i = 0; i < data.levels.Count; i++){
			LevelData ld = data.levels[i];
			if(ld.levelName == name){
				return ld;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the entry after currentLevel in list order; returns null when currentLevel is the
	/// last entry or is not found.
	/// </summary>
	public LevelData getNextLevel(){
		for(int i = 0; i < data.levels.Count; i++){
			LevelData ld = data.levels[i];
			if(ld.levelName == currentLevel){
				if(i + 1 < data.levels.Count && data.levels[i + 1] != null){
					return data.levels[i + 1];
				}
			}
		}
		return null;
	}
	
	public void SetScore(string level, int stars, int score, float time){
		
		
		Debug.Log("level: " + level + ", stars: " + stars + ", score: " + score + ", time: " + time);
		for(int i = 0; i < data.levels.Count; i++){
			
			LevelData ld = data.levels[i];
			if(ld.levelName == level){
				// Score, time and stars are each updated on their own, so one run can set a new
				// best time without a new best score.
				if(ld.bestScore < score){					
					ld.bestScore = score;
					Debug.Log(ld.levelName + ": score: " + ld.bestScore);
				}
				
				// A bestTime of 0 means no time has been recorded yet, so the first finish is
				// always accepted.
				if(ld.bestTime == 0 || time < ld.bestTime){
					ld.bestTime = time;
					Debug.Log(ld.levelName + ": time: " + ld.bestTime);
				}
				if(ld.stars < stars){
					ld.stars = stars;
					Debug.Log(ld.levelName + ": stars: " + ld.stars);
					// The next level is unlocked only on the run that raises stars to 3; a level
					// already at 3 never triggers the unlock again here.
					if(ld.stars == 3){
						if(i + 1 < data.levels.Count && data.levels[i + 1] != null){
							Debug.Log("Unlocking level: " + data.levels[i+1].levelName);
							data.levels[i + 1].unlocked = true;
						}
					}
				}
			}
		}
		Save();
		if(SocialController.isAuthenticated){
			// The leaderboard gets the sum of bestScore over all levels, not this run's score.
			Social.ReportScore(sumScore(), SocialController.leaderBoardId, delegate(bool success) {
				Debug.Log(success ? ("Reported score ("+sumScore()+") successfully") : "Failed to report score");
			});
		}
	}

	int sumScore(){
		int total = 0;
		for(int i = 0; i < data.levels.Count; i++){
			total += data.levels[i].bestScore;
		}
		return total;
	}

	public PlayerData GetData(){
		return data;
	}

	void OnGUI() {
		if (GUI.Button(new Rect(10,10,150,100), "Save")) {
			Save ();
		}
	}
	
	public void Save() {
		EasySerializer.SerializeObjectToFile(data, Application.persistentDataPath + "/" + optionsFileName);
	}

 
	public void Load() {
		if (File.Exists(Application.persistentDataPath + "/" + optionsFileName)) {
				data = (PlayerData)EasySerializer.DeserializeObjectFromFile(Application.persistentDataPath + "/" + optionsFileName);
		}
		// Also runs after a successful load, so a saved file with fewer levels than levelCount
		// gets extended.
		SetPlayerData(levelCount);
	}

	public void SetPlayerData(int levelCount){
		Debug.Log("InitPlayerData");
		if(data == null){
			PlayerData ndata = new PlayerData();
			// Only Level1 is created unlocked.
			for(int i = 1; i <= levelCount; i++){
				LevelData ld = new LevelData(levelBaseName + i);
				if(i == 1){
					ld = new LevelData(levelBaseName + i, true);
					Debug.Log("Level added: " + ld.levelName);		
				}
				ndata.levels.Add(ld);
			}
			data = ndata;
		}else if(levelCount > data.levels.Count){
			//Count levels
			//check if new levels had been added to the game
			for(int i = data.levels.Count + 1; i <= levelCount; i++){
				// Example: a saved list of 5 levels with levelCount 7 gains Level6 and Level7,
				// both locked.
				LevelData ld = new LevelData(levelBaseName + i);
				data.levels.Add(ld);
				Debug.Log("Level added: " + ld.levelName);
			}
		}
	}
}

[System.Serializable]
public class PlayerData {

	public bool tutorialPassed { get; set; }
	public bool playMusic { get; set; }
	public bool playSound { get; set; }
	public string leaderBoardId { get; set; }
	public int gameStartCount { get; set; }
	public bool showLogin { get; set; }

	/// <summary>
	/// Order matters: getNextLevel and the unlock in SetScore both use the next index.
	/// </summary>
	public List<LevelData> levels {get; set;}

	public PlayerData(){
		tutorialPassed = false;
		playMusic = true;
		playSound = true;
		showLogin = true;
		gameStartCount = 0;

		levels = new List<LevelData>{};
	}
}

[System.Serializable]
public class LevelData{
	public string levelName {get; set;}
	public bool unlocked { get; set; }
	public int stars { get; set; }
	public int bestScore { get; set; }
	public float bestTime { get; set; }

	public LevelData(){
		unlocked = false;
		stars = 0;
		bestScore = 0;
		bestTime = 0;

	}

	public LevelData(string name){
		levelName = name;
		unlocked = false;
		stars = 0;
		bestScore = 0;
		bestTime = 0;

	}

	public LevelData(string name, bool unlcok){
		levelName = name;
		unlocked = unlcok;
		stars = 0;
		bestScore = 0;
		bestTime = 0;
		
	}
}
