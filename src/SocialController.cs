/*
 * Connects to Google Play Games through Unity's Social API. Start enables debug logging and
 * activates PlayGamesPlatform as the Social backend. LogIn authenticates the user, and
 * ProcessAuthentication records the outcome in the static isAuthenticated; on success it also
 * loads the leaderboard scores and logs them. AddScore reports a score to leaderBoardId and stores
 * a result message in status. Because these results arrive through callbacks, the fields can
 * change after the calling method has already returned.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

using GooglePlayGames;

public class SocialController : MonoBehaviour {
	public static string leaderBoardId = "YOUR_LEADERBOARD_ID";
	private GUIStyle largeFont;
	public static bool isAuthenticated;
	private string msg ="Hello World!";
	private string status="stat";
	private static Action<IScore[]> dm;
	// Use this for initialization
	void Start () {
		largeFont = new GUIStyle();
		largeFont.fontSize = 32;
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		status = "Play Platform enabled";
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI () {
	}

	void LogIn() {
		// authenticate user:
		Social.localUser.Authenticate((bool success) => {
		    ProcessAuthentication(success);
		});
	}

	void ShowLeaderboard() {
		status = "Trying to show leaderboard";
		Social.ShowLeaderboardUI();
	}

	void AddScore(int score) {
		Social.ReportScore(score, leaderBoardId, (bool success) => {
		    // This local status shadows the field, and the next line copies it into the field.
		    string status = success ? "Reported score (" + score + ") successfully" : "Failed to report score";
		    this.status = status;
		    Debug.Log(status);
		});
	}

	void ProcessAuthentication(bool success) {
		if (success) {
		    Debug.Log(Social.localUser.userName + "is authenticated, checking achievements...");
		    status = Social.localUser.userName + "is authenticated, checking achievements...";
		    isAuthenticated = true;
		    msg = Social.localUser.userName;
		    Social.LoadScores(leaderBoardId, (IScore[] scores) => {
		        // An empty result logs "No scores loaded" instead of a listing.
		        if (scores.Length > 0) {
		            Debug.Log("Got " + scores.Length + " scores");
		            string myScores = "Leaderboard:\n";
		            foreach (IScore score in scores)
		                myScores += "\t" + score.userID + " "
		                    + score.formattedValue + " " + score.date + "\n";
		            Debug.Log(myScores);
		        }
		        else
		            Debug.Log("No scores loaded");
		    });
		}
		else {
		    Debug.Log("Failed to authenticate");
		    status = "Failed to authenticate";
		    isAuthenticated = false;
		}
	}
}
