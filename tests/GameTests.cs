/*
 * Builds a fresh Level in each test and drives it frame by frame, checking what the game's scripts
 * did after each move. Play.Ready waits out the opening fade. Play.Put teleports an object, and
 * the next frame's physics pass turns the new overlap into trigger messages. Static state lives
 * outside the scene: GlobalVars.gamestate, AudioSource.played (cleared by NewScene) and
 * appnextAndroid.lastPlacement (reset by hand). That is why the tests run one at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene and the scripts' statics are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>A fresh level after its fade in, the player standing at the start.</summary>
    public static Level Ready()
    {
        Level level = new Level();
        // One frame has to run before waiting. gamestate is static and is usually still "normal"
        // from the previous test, so without this frame StepUntil could return at once, before
        // Start has begun the fade.
        level.Step(1);
        level.StepUntil(() => GlobalVars.gamestate == "normal");
        return level;
    }

    public static void Put(GameObject go, float x, float y)
    {
        // This sets the world position directly and gives no velocity. The overlap only counts
        // once a Step runs the host's trigger pass.
        go.transform.position = new Vector3(x, y, 0);
    }
}

public class GameTests
{
    [Fact]
    public void LevelStartPlacesPlayerAndCameraAsksForTheAdAndFadesIn()
    {
        // The placement is a static that outlives a test, so it is cleared to make the assert see
        // only this level's request.
        appnextAndroid.lastPlacement = null;
        Level level = new Level();
        level.Step(1);
        Assert.Equal(level.start.transform.position, level.player.transform.position);
        Assert.Equal(level.camPos.transform.position, level.camera.transform.position);
        Assert.Equal("YOUR_APPNEXT_PLACEMENT_ID", appnextAndroid.lastPlacement);
        Assert.Equal("transition_to_normal", GlobalVars.gamestate);
        Assert.Equal(1, level.overlay.GetComponent<Image>().color.a);
        level.Step(25);
        // The overlay starts fully dark at alpha 1. About 25 frames later it is near half, and it
        // finishes within 20 to 30 more. That is roughly 50 frames, or 1 second at 0.02 s per
        // frame.
        Assert.InRange(level.overlay.GetComponent<Image>().color.a, 0.4f, 0.6f);
        Assert.InRange(level.StepUntil(() => GlobalVars.gamestate == "normal"), 20, 30);
        Assert.False(level.overlay.activeSelf);
    }

    [Fact]
    public void TouchingAnEnemyCostsALifeAndRespawnsAtTheRoomStartInTheDark()
    {
        Level level = Play.Ready();
        // The enemy's 1 by 1 box sits at y 0.5. Putting the player's 1 by 1 box on the same x and
        // y overlaps it, so one frame delivers the trigger contact.
        Play.Put(level.player, level.enemy.transform.position.x, 0.5f);
        level.Step(1);
        // Find skips destroyed and inactive objects, so null here means the enemy was removed.
        Assert.Null(GameObject.Find("Enemy"));
        Assert.Contains("snd_die", AudioSource.played);
        Assert.Equal(2, level.gameCore.lives);
        Assert.Equal("kill_transition", GlobalVars.gamestate);
        Assert.Equal(level.tempLocation.transform.position, level.player.transform.position);
        // Losing one life of three hides the third icon and leaves the second.
        Assert.Null(GameObject.Find("img_lives3"));
        Assert.NotNull(GameObject.Find("img_lives2"));

        level.StepUntil(() => GlobalVars.gamestate != "kill_transition");
        Assert.Equal("transition_to_normal", GlobalVars.gamestate);
        Assert.Equal(level.start.transform.position, level.player.transform.position);
        level.StepUntil(() => GlobalVars.gamestate == "normal");
        Assert.False(level.overlay.activeSelf);
    }

    [Fact]
    public void DeathWithNoLivesLeftFadesOutToGameOver()
    {
        Level level = Play.Ready();
        // Kill is called directly with no lives left, with no contact needed.
        level.gameCore.lives = 0;
        level.gameCore.Kill();
        Assert.Equal("gameover_transition", GlobalVars.gamestate);
        // The lower bound of 100 frames stops a failing wait early instead of running the default
        // 500.
        level.StepUntil(() => Application.loadedLevelName != "game_scene", 100);
        Assert.Equal("game_over", Application.loadedLevelName);
        Assert.Null(GameObject.Find("img_lives1"));
    }

    /// <summary>The key is held, sounds and shows on the HUD; another item only vanishes.</summary>
    [Theory]
    [InlineData("key", true)]
    [InlineData("coin", false)]
    public void AnItemIsPickedUpAndOnlyTheKeyIsHeld(string item, bool held)
    {
        Level level = Play.Ready();
        level.key.GetComponent<PickMeUp>().item_name = item;
        Play.Put(level.player, 3, 0.5f);
        level.Step(1);
        Assert.Equal(held, level.inventory.has_key);
        Assert.Equal(held, AudioSource.played.Contains("snd_pickup"));
        Assert.Null(GameObject.Find("key"));
        // GameObject.Find sees active objects only, so this checks that the key icon is shown just
        // when the key is held.
        Assert.Equal(held, GameObject.Find("img_key") != null);
    }

    [Fact]
    public void DoorsWithoutTheKeyDoNothing()
    {
        Level level = Play.Ready();
        Play.Put(level.player, 6, 0.5f);
        level.Step(1);
        Play.Put(level.player, -18, 0.5f);
        level.Step(1);
        Assert.False(level.btnDoor.activeSelf);
        Assert.Null(level.door.GetComponent<SpriteRenderer>().sprite);
        // Touching a door without the key never hands its targets to the game core.
        Assert.Null(level.gameCore.door_room_starting_point);
        Assert.NotNull(GameObject.Find("locked_door"));
    }

    [Fact]
    public void ADestroyDoorSpendsTheKeyAndIsGone()
    {
        Level level = Play.Ready();
        level.inventory.has_key = true;
        Play.Put(level.player, -18, 0.5f);
        level.Step(1);
        Assert.Null(GameObject.Find("locked_door"));
        Assert.False(level.inventory.has_key);
    }

    [Fact]
    public void AnOpenDoorSpendsTheKeyShowsTheButtonAndHandsOnItsTargets()
    {
        Level level = Play.Ready();
        level.inventory.has_key = true;
        Play.Put(level.player, 6, 0.5f);
        level.Step(1);
        Assert.False(level.inventory.has_key);
        Assert.Equal("opened_door", level.door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(level.btnDoor.activeSelf);
        Assert.Same(level.room2Start.transform, level.gameCore.door_room_starting_point);
        Assert.Same(level.room2Cam.transform, level.gameCore.door_camera_position);

        // At x 0 the player's 1 by 1 box no longer overlaps the door's at x 6, because overlap
        // needs a gap under 1. The exit message then hides the button.
        Play.Put(level.player, 0, 0.5f);
        level.Step(1);
        Assert.False(level.btnDoor.activeSelf);

        // Walking back through the opened door keeps a key picked up since.
        level.inventory.has_key = true;
        Play.Put(level.player, 6, 0.5f);
        level.Step(1);
        Assert.True(level.inventory.has_key);
        Assert.True(level.btnDoor.activeSelf);
    }

    [Fact]
    public void GoingThroughADoorMovesPlayerAndCameraAtFullDark()
    {
        Level level = Play.Ready();
        level.inventory.has_key = true;
        Play.Put(level.player, 6, 0.5f);
        level.Step(1);
        // This stands in for pressing the door button, and uses the targets the open door just
        // handed over.
        level.gameCore.GoDoor();
        Assert.Equal("room_transition", GlobalVars.gamestate);
        level.StepUntil(() => GlobalVars.gamestate != "room_transition");
        Assert.Equal("transition_to_normal", GlobalVars.gamestate);
        Assert.Equal(level.room2Start.transform.position, level.player.transform.position);
        Assert.Equal(level.room2Cam.transform.position, level.camera.transform.position);
        level.StepUntil(() => GlobalVars.gamestate == "normal");
        Assert.False(level.overlay.activeSelf);
    }

    [Fact]
    public void ADoorWithoutTargetsWinsTheGame()
    {
        Level level = Play.Ready();
        // No door was touched, so the game core has no door targets. That sends it to the win fade
        // and then to final_scene.
        level.gameCore.GoDoor();
        Assert.Equal("win_transition", GlobalVars.gamestate);
        level.StepUntil(() => Application.loadedLevelName != "game_scene", 100);
        Assert.Equal("final_scene", Application.loadedLevelName);
    }

    [Fact]
    public void ARoomExitMovesPlayerAndCameraThroughTheFade()
    {
        Level level = Play.Ready();
        Play.Put(level.player, -14, 0.5f);
        level.Step(1);
        Assert.Equal("room_transition", GlobalVars.gamestate);
        // The camera is still at the start when the fade begins. It moves only once the transition
        // reaches the dark.
        Assert.Equal(level.camPos.transform.position, level.camera.transform.position);
        level.StepUntil(() => GlobalVars.gamestate != "room_transition");
        Assert.Equal(level.room2Start.transform.position, level.player.transform.position);
        Assert.Equal(level.room2Cam.transform.position, level.camera.transform.position);
    }

    [Fact]
    public void ACheckpointMovesTheCameraAtOnceAndBecomesTheRespawnPoint()
    {
        Level level = Play.Ready();
        LocationStart checkpoint = level.checkpoint.GetComponent<LocationStart>();
        Play.Put(level.player, 110, 0.5f);
        level.Step(1);
        Assert.Equal("normal", GlobalVars.gamestate);
        // A checkpoint moves the camera in the same frame, with no fade and no change of
        // gamestate.
        Assert.Equal(checkpoint.camera_position.position, level.camera.transform.position);

        // Dying after the checkpoint respawns the player at the checkpoint's start point, not at
        // the level's start.
        level.gameCore.Kill();
        level.StepUntil(() => GlobalVars.gamestate != "kill_transition");
        Assert.Equal(checkpoint.room_starting_point.position, level.player.transform.position);
    }
}
