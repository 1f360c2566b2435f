using UnityEngine;

public class Door : MonoBehaviour {

    public bool destroy_door;
    public bool door_open;
    private bool door_opened;

    public Transform room_starting_point;
    public Transform camera_position;

    public Sprite opened_door;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Entering a closed door with the key spends it: destroy_door removes this door, and door_open swaps in the
    /// opened sprite. Once opened, each later entry hands this door's room and camera targets to
    /// GameCore.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.tag == "Player" && FindObjectOfType<PlayerInventory>().has_key)
        {
            if (destroy_door)
            {
                FindObjectOfType<PlayerInventory>().has_key = false;
                Destroy(gameObject);
            }
            if (door_open && !door_opened)
            {
                FindObjectOfType<PlayerInventory>().has_key = false;
                door_opened = true;
                GetComponent<SpriteRenderer>().sprite = opened_door;
                GameCore.instance.ShowDoorButton();
            }

        }


        // This check runs after the key branch, so the entry that opens the door also passes its
        // targets.
        if (other.gameObject.tag == "Player")
        {
            if(door_opened)
            {
                GameCore.instance.ShowDoorButton();
                GameCore.instance.door_room_starting_point = room_starting_point;
                GameCore.instance.door_camera_position = camera_position;
            }
        }

    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && door_open)
        {
            GameCore.instance.HideDoorButton();
        }
    }
}
