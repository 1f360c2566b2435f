/*
 * Builds the level in the host's scene one object at a time: Make creates a named object at a
 * position, offset from a parent when one is given, and Box adds a rectangular collider. The
 * constructor then fills the scripts' fields directly, including a non-public one through
 * SetField. The public fields hand the built objects and components to the caller. The caller
 * moves time forward with Step or StepUntil, each of which runs SceneHost.Step once per frame.
 * Awake and Start only run on the first of those frames, so nothing has happened when the
 * constructor returns.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game scene as the engine would load it: the scripts' objects under the names they look up, their
/// fields wired. Room one holds the start, a key, the door to room two, a ladder, a patrolling enemy, an
/// exit and a locked door; room two, from x 100, holds a checkpoint. Placeholders stand for the art.
/// </summary>
public class Level
{
    /// <summary>
    /// The character's ground mask is built from this: 1 &lt;&lt; 8 = 256. Only the Ground object
    /// is put on layer 8, so a layer-mask check with that mask finds nothing else.
    /// </summary>
    public const int GroundLayer = 8;

    public GameObject camera, start, camPos, room2Start, room2Cam, overlay, btnDoor, tempLocation, player;
    public GameObject key, door, enemy, checkpoint, loading;
    public GameCore gameCore;
    public MyInput input;
    public PlatformerCharacter2D character;
    public Rigidbody2D body;
    public PlayerInventory inventory;
    public LoadingFetching menu;

    public Level()
    {
        // This must run before any object is made: every GameObject constructor adds itself to the
        // host's list, and NewScene clears that list. It also sets loadedLevelName to
        // "game_scene", which callers compare against to see that a level load happened.
        SceneHost.NewScene("game_scene");
        camera = Make("Main Camera", 0, 0);

        GameObject startLocation = Make("StartLocation", 0, 0);
        // Start and cam_pos are children of StartLocation, which sits at the origin, so they end
        // up at (0, 0.5) and (0, 2) and move with it.
        start = Make("Start", 0, 0.5f, startLocation);
        camPos = Make("cam_pos", 0, 2, startLocation);
        room2Start = Make("room2_start", 100, 0.5f);
        room2Cam = Make("room2_cam", 100, 2);
        tempLocation = Make("temp_location", -50, 50);
        overlay = Make("transition_overlay", 0, 0);
        overlay.AddComponent<Image>();
        btnDoor = Make("btn_through_door", 0, 0);
        btnDoor.SetActive(false);

        player = Make("Player", 0, 0);
        player.tag = "Player";
        body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<Collider2D>();
        character = player.AddComponent<PlatformerCharacter2D>();
        // The field is set by name through reflection, non-public too. The cast turns 256 into a
        // LayerMask.
        SceneHost.SetField(character, "m_WhatIsGround", (LayerMask)(1 << GroundLayer));
        player.AddComponent<Platformer2DUserControl>();
        inventory = player.AddComponent<PlayerInventory>();
        player.AddComponent<PlayerCollisions>();
        Make("GroundCheck", 0, -0.5f, player);
        Make("CeilingCheck", 0, 0.5f, player);
        GameObject sensor = Make("LadderSensor", 0, -0.8f, player);
        sensor.AddComponent<LadderSensor>();
        Box(sensor, 0.5f, 0.5f, true);
        // The Player object also has its own default 1 by 1 solid collider, added above. The
        // sensor is a trigger, so the host sends it enter and exit messages against the ground and
        // the solid boxes.
        Box(Make("PlayerCollider", 0, 0, player), 1, 1, false);

        GameObject core = Make("GameCore", 0, 0);
        gameCore = core.AddComponent<GameCore>();
        gameCore.player = player;
        gameCore.start_location = startLocation;
        gameCore.temp_location = tempLocation.transform;
        gameCore.transition_overlay = overlay;
        gameCore.btn_through_door = btnDoor;
        gameCore.lives = 3;
        gameCore.color_dark = new Color(0, 0, 0, 1);
        gameCore.color_normal = new Color(0, 0, 0, 0);

        GameObject sounds = Make("SoundCore", 0, 0);
        sounds.AddComponent<SoundCore>();
        foreach (string sound in new[] { "snd_jump", "snd_die", "snd_pickup" })
            Make(sound, 0, 0, sounds).AddComponent<AudioSource>();

        foreach (string icon in new[] { "img_lives1", "img_lives2", "img_lives3", "img_key" })
            Make(icon, 0, 0);
        Make("GameInfo", 0, 0).AddComponent<GameInfo>();
        input = Make("TouchControls", 0, 0).AddComponent<MyInput>();
        input.SetH(0);
        input.SetV(0);
        input.SetButtonJump(false);

        GameObject ground = Make("Ground", 50, -0.5f);
        ground.layer = GroundLayer;
        // Centred at x 50 and 160 wide, the ground runs from x -30 to 130 and from y -1 to 0, so
        // it spans room one and room two (x 100 to 110).
        Box(ground, 160, 1, false);

        key = Make("key", 3, 0.5f);
        Box(key, 0.5f, 0.5f, true);
        key.AddComponent<PickMeUp>().item_name = "key";

        door = Make("door", 6, 0.5f);
        Box(door, 1, 1, true);
        door.AddComponent<SpriteRenderer>();
        Door doorScript = door.AddComponent<Door>();
        // Its targets are room two's start and camera points. With the key, touching it spends the
        // key, swaps in this sprite and shows the door button.
        doorScript.door_open = true;
        doorScript.opened_door = new Sprite { name = "opened_door" };
        doorScript.room_starting_point = room2Start.transform;
        doorScript.camera_position = room2Cam.transform;

        GameObject lockedDoor = Make("locked_door", -18, 0.5f);
        Box(lockedDoor, 1, 1, true);
        // This door has no targets. With the key, touching it removes it and spends the key.
        lockedDoor.AddComponent<Door>().destroy_door = true;

        GameObject ladder = Make("ladder", -4, 2);
        // A 1 by 4 box centred at (-4, 2) covers y 0 to 4. Its child ladder_top sits at (-4, 4).
        Box(ladder, 1, 4, true);
        ladder.AddComponent<Ladder>();
        GameObject ladderTop = Make("ladder_top", 0, 2, ladder);
        ladderTop.tag = "Ladder";
        Box(ladderTop, 1, 1, true);

        enemy = Make("Enemy", -9, 0.5f);
        enemy.tag = "Enemy";
        Box(enemy, 1, 1, true);
        // The two turn_collider trigger boxes below sit 2.5 either side of the enemy's start at x
        // -9.
        enemy.AddComponent<Enemy>().v_speed = new Vector3(2, 0, 0);
        Box(Make("turn_collider", -11.5f, 0.5f), 1, 1, true);
        Box(Make("turn_collider", -6.5f, 0.5f), 1, 1, true);

        GameObject exit = Make("exit", -14, 0.5f);
        Box(exit, 1, 1, true);
        ExitLocation exitScript = exit.AddComponent<ExitLocation>();
        // It takes the player to the same room-two points as the door.
        exitScript.room_starting_point = room2Start.transform;
        exitScript.camera_position = room2Cam.transform;

        checkpoint = Make("checkpoint", 110, 0.5f);
        Box(checkpoint, 1, 1, true);
        LocationStart checkpointScript = checkpoint.AddComponent<LocationStart>();
        checkpointScript.room_starting_point = Make("checkpoint_start", 110, 0.5f).transform;
        checkpointScript.camera_position = Make("checkpoint_cam", 110, 2).transform;

        loading = Make("txt_loading", 0, 0);
        loading.AddComponent<RectTransform>().anchoredPosition = new Vector2(0, -1000);
        menu = loading.AddComponent<LoadingFetching>();
        menu.process_back_button = true;
        menu.back_to_prev = true;
        menu.scene_to_go_back = "title";
        menu.android_rate_url = "market://details?id=game";
        menu.twitter_text1 = "I scored";
        menu.twitter_text2 = "points!";
    }

    /// <summary>Runs frames until done holds, at most max; returns how many ran.</summary>
    public int StepUntil(Func<bool> done, int max = 500)
    {
        int frames = 0;
        while (!done() && frames < max)
        {
            SceneHost.Step();
            frames++;
        }
        return frames;
    }

    public void Step(int frames)
    {
        for (int i = 0; i < frames; i++) SceneHost.Step();
    }

    /// <summary>
    /// The parent is set before the position: position is a world position here, stored as an
    /// offset from the parent so the child follows it. For example, LadderSensor under the player
    /// at the origin lands at (0, -0.8).
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.position = (parent == null ? new Vector3() : parent.transform.position) + new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The box is centred on the object's own position, with no offset, and is width by height.
    /// </summary>
    static void Box(GameObject go, float width, float height, bool trigger)
    {
        Collider2D box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }
}
