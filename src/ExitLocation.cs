/*
 * When the player enters this trigger, it hands its room start and camera targets to GameCore and
 * sets the shared game state to room_transition.
 */
using UnityEngine;

public class ExitLocation : MonoBehaviour
{

    public Transform room_starting_point;
    public Transform camera_position;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            GameCore.instance.room_starting_point = room_starting_point;
            GameCore.instance.camera_position = camera_position;
            GlobalVars.gamestate = "room_transition";
        }
    }
}
