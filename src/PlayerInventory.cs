/*
 * Tracks whether the player holds a key; only a picked-up item named key changes it.
 */
using UnityEngine;

public class PlayerInventory : MonoBehaviour {

    public bool has_key;

    public void PickUp(string item_name)
    {

        if(item_name == "key")
        {

            SoundCore.instance.PlaySound("snd_pickup");
            has_key = true;

        }


    }
}
