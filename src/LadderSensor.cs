using UnityEngine;

public class LadderSensor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Tells the character a ladder lies below, which lets pressing down start a descent.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){

		if(other.tag == "Ladder"){
			FindObjectOfType<PlatformerCharacter2D>().ladder_below = true;
		}

	}

	void OnTriggerExit2D(Collider2D other){
		if(other.tag == "Ladder"){
			FindObjectOfType<PlatformerCharacter2D>().ladder_below = false;
		}
	}
}
