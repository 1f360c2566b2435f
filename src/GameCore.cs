/*
 * Runs the game's screen fades and player respawning as a state machine keyed on the shared string
 * GlobalVars.gamestate. Start places the player and main camera at the start location and begins a
 * fade-in, and Update then checks the state every frame. Kill, GoDoor and GameOver only set a
 * state. The matching branch in Transitions moves the player or camera, or loads a scene, once the
 * overlay has fully darkened. Both fades share color_lerper and in_transition, so only one fade
 * runs at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameCore : MonoBehaviour {

    public static GameCore instance;
    public GameObject player;

    public Transform room_starting_point;
    public Transform camera_position;

    public Transform temp_location;

    public int score;

    public GameObject start_location;

    public Transform door_room_starting_point;
    public Transform door_camera_position;

    public bool sound_on = true;

    public int lives;

    //transition
    public GameObject transition_overlay;
    public Color color_dark;
    public Color color_normal;
    /// <summary>
    /// Fade progress from 0 to 1. Each fade resets it on its first frame and adds Time.deltaTime
    /// per frame, so a fade lasts about one second, roughly 60 frames at 60 fps.
    /// </summary>
    float color_lerper = 0f;

    /// <summary>
    /// Marks a fade in progress so color_lerper is reset only on the first frame of each fade.
    /// </summary>
    bool in_transition = false;
    public GameObject btn_through_door;

   

    void Awake () {
        GlobalVars.gamestate = "normal";
    }

	// Use this for initialization
	void Start () {
		instance = this;

        // Starts fully dark so the scene fades in from color_dark.
        transition_overlay.GetComponent<Image>().color = color_dark;
        GlobalVars.gamestate = "transition_to_normal";
        color_lerper = 0f;
        
        room_starting_point = start_location.transform.FindChild("Start").transform;
       camera_position = start_location.transform.FindChild("cam_pos").transform;

        player.transform.position = room_starting_point.position;
        GameObject.Find("Main Camera").transform.position = camera_position.position;
        appnextAndroid.showPopupInActivity("YOUR_APPNEXT_PLACEMENT_ID");
    }
	
	// Update is called once per frame
	void Update () {
        Transitions();
    }

    void Transitions(){
        // These are separate ifs, not else-if. When a dark fade finishes, its caller sets the next
        // state, which then runs from the next frame.
        if(GlobalVars.gamestate=="transition_to_normal"){
            TransitionNormal();
        }
        if(GlobalVars.gamestate == "transition_to_dark"){
            TransitionDark();
        }

        if(GlobalVars.gamestate == "kill_transition"){
            // During the fade the player waits at temp_location, where Kill put them. They are
            // moved back to room_starting_point only once the screen is dark.
            if(TransitionDark()) {
                GlobalVars.gamestate = "transition_to_normal";
                player.transform.position = room_starting_point.position;
            } 
        }

        if(GlobalVars.gamestate == "room_transition"){
                if(TransitionDark()){
                    GlobalVars.gamestate = "transition_to_normal";
                    // room_starting_point and camera_position already hold the door targets
                    // assigned by GoDoor.
                    player.transform.position = room_starting_point.position;
                    GameObject.Find("Main Camera").transform.position = camera_position.position;
                }
        }

        if(GlobalVars.gamestate=="gameover_transition"){
            if(TransitionDark()){
                Application.LoadLevel ("game_over");
            }
        }

		if(GlobalVars.gamestate == "win_transition"){
			if(TransitionDark()){
				Application.LoadLevel("final_scene");
			}
		}
    }

    bool TransitionNormal() {
        if (!in_transition) {
            transition_overlay.SetActive(true);
            in_transition = true;
            color_lerper = 0f;
        }

        transition_overlay.GetComponent<Image>().color = Color.Lerp(color_dark, color_normal, color_lerper);

        color_lerper += Time.deltaTime*1f;

        if (color_lerper >= 1f) {
            GlobalVars.gamestate = "normal";
            // The overlay is hidden only here. TransitionDark leaves it active and dark, so the
            // screen stays covered until the next fade-in or scene load.
            transition_overlay.SetActive(false);
            in_transition = false;
            return true;
        }
        return false;
    }
    bool TransitionDark() {
        if (!in_transition) {
            transition_overlay.SetActive(true);
            in_transition = true;
            color_lerper = 0f;
        }

        transition_overlay.GetComponent<Image>().color = Color.Lerp(color_normal, color_dark, color_lerper);

        color_lerper += Time.deltaTime*1f;

        if (color_lerper >= 1f) {
            // Callers that continue overwrite this state in the same frame. A plain
            // transition_to_dark fade stays in "normal" with the overlay dark.
            GlobalVars.gamestate = "normal";
            in_transition = false;
            return true;
        }
        return false;
    }



    public void ResetPlayerPrefs(){
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

    public void Kill() {

        SoundCore.instance.PlaySound("snd_die");
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // At 1 life the player still respawns and lives drops to 0. Only a kill at 0 lives ends
        // the game.
        if(lives>0){
            lives--;
            player.transform.position = temp_location.position;
            GlobalVars.gamestate = "kill_transition";
        }else{
            GameOver();
        }     
    }
    public void GameOver(){
        GlobalVars.gamestate = "gameover_transition";
    }

    public void ShowDoorButton(){
        btn_through_door.SetActive(true);
    }
    public void HideDoorButton(){
        btn_through_door.SetActive(false);
    }

    public void GoDoor() {
        // A null door target starts the win fade instead of a room change.
        if(door_room_starting_point != null){
            room_starting_point = door_room_starting_point;

            camera_position = door_camera_position;
            GlobalVars.gamestate = "room_transition";
        }else{
            GlobalVars.gamestate = "win_transition";
        }
    }
	private void OnFall(float value) {
		
		// Only a value above 15 kills. Exactly 15 does not.
		if (value > 15) {
			Kill();
		}
	}
}
