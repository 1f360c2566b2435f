using UnityEngine;

public class PlayerCollisions : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The enemy is destroyed before GameCore.instance.Kill is called.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
	
		if(other.tag == "Enemy"){
			Destroy(other.gameObject);
			GameCore.instance.Kill();
		}

	}
}
