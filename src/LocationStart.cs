using UnityEngine;

public class LocationStart : MonoBehaviour {

    public Transform room_starting_point;
    public Transform camera_position;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Matches the collider by name, not tag. It moves the camera immediately, without going
	/// through room_transition.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){

		if(other.name == "PlayerCollider")
		{
            print("room enter");
			GameCore.instance.room_starting_point = room_starting_point;
            GameObject.Find("Main Camera").transform.position = camera_position.position;
	
		}

	}
}
