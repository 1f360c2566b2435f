using UnityEngine;

public class PickMeUp : MonoBehaviour {

    public string item_name;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The pickup is destroyed whatever item_name is. PlayerInventory only acts on "key".
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "Player")
        {
            FindObjectOfType<PlayerInventory>().PickUp(item_name);
            Destroy(gameObject);
        }

    }
}
