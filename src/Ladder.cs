/*
 * Lets the player climb: entering the trigger makes the body kinematic, sets the climbing flag and
 * snaps the player to the ladder's x, and leaving restores both.
 */
using UnityEngine;

public class Ladder : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){

		// The climbing check keeps a repeated enter from re-snapping a player who is already on
		// the ladder.
		if(other.gameObject.tag == "Player" 
		   && !other.gameObject.GetComponent<PlatformerCharacter2D>().m_climb){
			other.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
			other.gameObject.GetComponent<PlatformerCharacter2D>().m_climb = true;
			other.gameObject.transform.position = 
				new Vector3(gameObject.transform.position.x, other.gameObject.transform.position.y,other.gameObject.transform.position.z);
		}

	}

	void OnTriggerExit2D(Collider2D other){

		if(other.gameObject.tag == "Player" ){
			other.gameObject.GetComponent<PlatformerCharacter2D>().m_climb = false;
			other.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
		}
		
	}
}
