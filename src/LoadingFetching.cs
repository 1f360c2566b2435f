/*
 * Scene navigation and external links for UI buttons: loads scenes while showing a loading label,
 * treats the Escape key as back or quit, opens rating and sharing pages, and saves preferences
 * before quitting. GlobalVars.previous_scene carries the last scene name between loads so a back
 * action can return to it.
 */
using System;
using UnityEngine;

public class LoadingFetching : MonoBehaviour
{
    public bool process_back_button;
    public bool back_to_prev;
    public string scene_to_go_back;
    public bool back_to_exit;
    public string android_rate_url;
    public string ios_rate_url;
    public string twitter_text1;
    public string twitter_text2;

    private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
    private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
    private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
    private const string TWEET_LANGUAGE = "en";


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Escape only acts when process_back_button is set; back_to_exit then picks quitting over
        // going back.
        if (process_back_button && Input.GetKeyDown(KeyCode.Escape))
        {
            if (back_to_exit)
                Application.Quit();
            else
                LoadPreviousScene();
        }
    }

    public void LoadScene(string scene)
    {
        // Placing txt_loading at its anchor point puts the loading label on screen before the load
        // starts.
        GameObject.Find("txt_loading").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        // Time scale is reset to 1 so a scene left while paused does not open frozen.
        Time.timeScale = 1;
        // The current scene name is recorded before loading so LoadPreviousScene can return to it.
        GlobalVars.previous_scene = Application.loadedLevelName;
        Application.LoadLevel(scene);
    }

    public void LoadSelectedTrack()
    {
        GameObject.Find("txt_loading").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        String track;
        // The track name saved in PlayerPrefs chooses the scene; with no saved key, game_scene is
        // loaded.
        if (PlayerPrefs.HasKey("track"))
        {
            track = PlayerPrefs.GetString("track");
        }
        else
        {
            track = "game_scene";
        }

        Time.timeScale = 1;
        GlobalVars.previous_scene = Application.loadedLevelName;
        Application.LoadLevel(track);
    }

    public void LoadPreviousScene()
    {
        GameObject.Find("txt_loading").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        Time.timeScale = 1;
        // previous_scene is not updated here, so back_to_prev returns to whatever the last forward
        // load recorded.
        if (back_to_prev)
            Application.LoadLevel(GlobalVars.previous_scene);
        else
        {
            Application.LoadLevel(scene_to_go_back);
        }
    }

    public void FetchUrl(string url)
    {
        Application.OpenURL(url);
    }

    public void RateApp()
    {
        Application.OpenURL(android_rate_url);
    }

    public void ShareToFacebook()
    {

        Application.OpenURL(FACEBOOK_URL +
                 "?app_id=" + FACEBOOK_APP_ID +
                 "&link=" + WWW.EscapeURL("http://play.google.com/store/apps/details?id=com.velnevio.policehighwaychase3d") +
                 "&name=" + WWW.EscapeURL("Police Highway Chase 3D") +
                 "&caption=" + WWW.EscapeURL("Check this out!") +
                 "&description=" + WWW.EscapeURL("I am playing Police Highway Chase 3D, and I have just eliminated criminals! Click here to get this game and see if you can do better!") +
                 "&redirect_uri=" + WWW.EscapeURL("http://www.facebook.com/"));
    }

    public void ShareToTwitter()
    {
        // The tweet text is the score placed between the two configured texts, URL-escaped into
        // the intent address.
        Application.OpenURL(TWITTER_ADDRESS +
                            "?text=" + WWW.EscapeURL(twitter_text1 + " " + GameCore.instance.score.ToString() + " " + twitter_text2) +
                            "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
    }

    public void ShareIntent()
    {
    }

    public void AppQuit()
    {
        // Preferences are saved explicitly before quitting.
        PlayerPrefs.Save();
        Application.Quit();
    }
}
