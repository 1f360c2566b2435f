/*
 * Checks the menu's scene loading, back and quit keys, link and share URLs, and HelperTools
 * formatting and shuffling. Each test builds a Level, drives it through menu calls or Step, and
 * reads results from static state such as Application.loadedLevelName, Application.openedURL and
 * GlobalVars.previous_scene. Tests set those statics first wherever an earlier value could satisfy
 * an assert.
 */
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LoadSceneShowsLoadingRestoresTimeAndRecordsThisScene()
    {
        Level level = new Level();
        // Zeroing the time scale first proves that LoadScene restores it to 1.
        Time.timeScale = 0;
        level.menu.LoadScene("title");
        Assert.Equal(Vector2.zero, level.loading.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(1, Time.timeScale);
        // The scene being left is recorded as previous, not the target scene.
        Assert.Equal("game_scene", GlobalVars.previous_scene);
        Assert.Equal("title", Application.loadedLevelName);
    }

    [Fact]
    public void LoadSelectedTrackLoadsTheSavedTrackUntilThePrefsAreReset()
    {
        Level level = new Level();
        level.Step(1);
        PlayerPrefs.SetString("track", "track_2");
        level.menu.LoadSelectedTrack();
        Assert.Equal("track_2", Application.loadedLevelName);
        // With the prefs cleared there is no saved track, so loading falls back to game_scene.
        level.gameCore.ResetPlayerPrefs();
        level.menu.LoadSelectedTrack();
        Assert.Equal("game_scene", Application.loadedLevelName);
    }

    [Fact]
    public void LoadPreviousSceneGoesToThePreviousOrTheConfiguredScene()
    {
        Level level = new Level();
        GlobalVars.previous_scene = "menu";
        level.menu.LoadPreviousScene();
        Assert.Equal("menu", Application.loadedLevelName);
        // With back_to_prev off, previous_scene is ignored and the configured scene, title, loads.
        level.menu.back_to_prev = false;
        level.menu.LoadPreviousScene();
        Assert.Equal("title", Application.loadedLevelName);
    }

    [Fact]
    public void EscapeGoesBackOrQuitsAndAppQuitQuits()
    {
        Level level = new Level();
        Application.quitAsked = false;
        GlobalVars.previous_scene = "menu";
        // Escape in keysDown is a one-frame press, so one Step handles it. With back_to_exit off
        // it goes back rather than quitting.
        Input.keysDown.Add(KeyCode.Escape);
        level.Step(1);
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.False(Application.quitAsked);

        level.menu.back_to_exit = true;
        Input.keysDown.Add(KeyCode.Escape);
        level.Step(1);
        Assert.True(Application.quitAsked);

        Application.quitAsked = false;
        level.menu.AppQuit();
        Assert.True(Application.quitAsked);
    }

    [Fact]
    public void LinksAndSharingOpenTheirEscapedUrls()
    {
        Level level = new Level();
        level.Step(1);
        level.menu.FetchUrl("http://example.com/page");
        Assert.Equal("http://example.com/page", Application.openedURL);
        level.menu.RateApp();
        Assert.Equal("market://details?id=game", Application.openedURL);

        level.menu.ShareToFacebook();
        Assert.StartsWith("http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=http", Application.openedURL);
        // No spaces in the URL shows that the share text was escaped.
        Assert.DoesNotContain(" ", Application.openedURL);
        Assert.Equal("Check this out!", Query(Application.openedURL)["caption"]);
        Assert.Equal("http://www.facebook.com/", Query(Application.openedURL)["redirect_uri"]);

        level.gameCore.score = 42;
        level.menu.ShareToTwitter();
        Assert.StartsWith("http://twitter.com/intent/tweet?text=", Application.openedURL);
        Assert.Equal("I scored 42 points!", Query(Application.openedURL)["text"]);
        Assert.Equal("en", Query(Application.openedURL)["lang"]);
    }

    /// <summary>
    /// Takes the text after the first '?', splits pairs on '&amp;' and '=', and URL-decodes each
    /// value so asserts compare plain text.
    /// </summary>
    static System.Collections.Generic.Dictionary<string, string> Query(string url)
    {
        return url.Split('?', 2)[1].Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => WebUtility.UrlDecode(p[1]));
    }

    [Fact]
    public void TheThreeTimeFormats()
    {
        // 125.7 s is 2 min 5 s with the fraction dropped. 65.25 s is 1 min, 5 s and 25 hundredths.
        // Zero shows dashes.
        Assert.Equal("02:05", HelperTools.timeString(125.7f));
        Assert.Equal("01:05:25", HelperTools.timeString2(65.25f));
        Assert.Equal("--:--:--", HelperTools.timeString2(0));
        Assert.Equal("3", HelperTools.timeString3(63.5f));
        Assert.Equal("go", HelperTools.timeString3(60));
    }

    [Fact]
    public void IsOnListMatchesExactly()
    {
        Assert.True(HelperTools.IsOnList("b", new[] { "a", "b" }));
        // Matching is case-sensitive.
        Assert.False(HelperTools.IsOnList("B", new[] { "a", "b" }));
    }

    [Fact]
    public void BothShufflesKeepEveryElement()
    {
        int[] numbers = Enumerable.Range(0, 20).ToArray();
        HelperTools.RandomizeIntArray(numbers);
        // Sorting back to 0..19 proves no value was lost or duplicated.
        Assert.Equal(Enumerable.Range(0, 20), numbers.OrderBy(n => n));

        Sprite[] sprites = Enumerable.Range(0, 20).Select(_ => new Sprite()).ToArray();
        // The shuffle runs on a copy, and set equality against the originals checks that each
        // sprite survives, whatever the order.
        Object[] shuffled = sprites.ToArray();
        HelperTools.RandomizeBuiltinArray(shuffled);
        Assert.True(new System.Collections.Generic.HashSet<Object>(sprites).SetEquals(shuffled));
    }
}
