/*
 * Keeps the HUD icons in step with game state: Start finds them by object name, and each frame
 * hides life icons as GameCore's lives fall and shows the key icon only while the inventory holds
 * a key.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour
{
    private GameObject img_lives1;
    private GameObject img_lives2;
    private GameObject img_lives3;
    private GameObject img_key;

    void Start()
    {
        img_lives1 = GameObject.Find("img_lives1");
        img_lives2 = GameObject.Find("img_lives2");
        img_lives3 = GameObject.Find("img_lives3");
        img_key = GameObject.Find("img_key");
    }

    void Update()
    {

        // Check lives
        if (GameCore.instance.lives < 3 && img_lives3.activeSelf)
            img_lives3.SetActive(false);

        if (GameCore.instance.lives < 2 && img_lives2.activeSelf)
            img_lives2.SetActive(false);

        // Icons are only ever hidden here, so a later rise in lives does not reactivate them.
        if (GameCore.instance.lives < 1 && img_lives1.activeSelf)
            img_lives1.SetActive(false);

        if (FindObjectOfType<PlayerInventory>().has_key)
        {
            img_key.SetActive(true);
        }

        else
        {
            img_key.SetActive(false);
        }


    }

}
