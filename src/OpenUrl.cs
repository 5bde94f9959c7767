/*
 * Turns this object into a clickable 2D button whose action depends on mode: open a URL, open a
 * store page for androidAppID, or send LogIn to GameManager and show the leaderboard.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour
{
    public enum Mode
    {
        Url = 0,
        LeaderBoard = 1,
        RateApp = 2
    }

    public Mode mode;
    public string url;
    public string androidAppID = "com.pritevia.Uturn";
    private GameObject SocialControllerObject;
    // Use this for initialization
    void Start()
    {
        SocialControllerObject = GameObject.Find("GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        CheckClick();
    }

    void CheckClick()
    {
        // If left mouse button pressed
        if (Input.GetMouseButtonDown(0))
        {
            // A zero-direction ray returns the 2D collider under the clicked world point. The
            // click counts only when that collider's name equals this object's name.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            // "this.transform" is the transform of this script's game object.
            if (hit.collider != null && hit.collider.name == transform.name)
            {
                Debug.Log("button clicked: " + transform.name + " collider: " + hit.collider.name);
                if (mode == Mode.Url)
                {
                    // Only a null url is skipped; an empty string is still passed on.
                    if (url != null)
                    {
                        Application.OpenURL(url);
                    }
                }
                else if (mode == Mode.RateApp)
                {
                    Application.OpenURL("market://details?id=" + androidAppID);
                }
                else if (mode == Mode.LeaderBoard)
                {
                    SocialControllerObject.SendMessage("LogIn");
                    Social.ShowLeaderboardUI();
                }
            }
        }
    }
}
