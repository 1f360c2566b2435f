using UnityEngine;

public class Enemy : MonoBehaviour {

	public Vector3 v_speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		transform.Translate(v_speed*Time.deltaTime);
	}

	/// <summary>
	/// Hitting a turn_collider reverses both velocity and x scale, so the sprite keeps facing its
	/// direction of travel.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){

		if(other.name == "turn_collider"){
			v_speed *= -1;
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y,transform.localScale.z);
		}

	}

}
