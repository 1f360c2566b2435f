using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The game's start: builds the level as the engine would, then plays it frame by frame as the player and
// the UI would, printing each change the game makes.
Level level = new Level();
Func<string>[] watched =
{
    () => "gamestate " + GlobalVars.gamestate,
    () => "lives " + level.gameCore.lives,
    () => "has_key " + level.inventory.has_key,
    () => "door button " + (level.btnDoor.activeSelf ? "shown" : "hidden"),
    () => "camera " + level.camera.transform.position,
};
string[] seen = new string[watched.Length];
int frame = 0;

// The camera moves at each room change: the player's position is printed with it.
void Until(Func<bool> done)
{
    do
    {
        SceneHost.Step();
        frame++;
        for (int i = 0; i < watched.Length; i++)
        {
            string now = watched[i]();
            if (now != seen[i])
                Console.WriteLine($"frame {frame}: {now}" + (i == watched.Length - 1 ? ", player " + level.player.transform.position : ""));
            seen[i] = now;
        }
    } while (!done() && frame < 1000);
}

Until(() => GlobalVars.gamestate == "normal");
Console.WriteLine("touch: right");
level.input.SetH(1);
Until(() => level.btnDoor.activeSelf);
level.input.SetH(0);
Console.WriteLine("touch: door button");
level.gameCore.GoDoor();
Until(() => GlobalVars.gamestate == "normal");
