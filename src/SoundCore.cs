using UnityEngine;

public class SoundCore : MonoBehaviour {


    /// <summary>
    /// Set in Start, so PlaySound calls made before that meet a null instance.
    /// </summary>
    public static SoundCore instance;
	// Use this for initialization
	void Start () {
        instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// snd_id must name a direct child that has an AudioSource.
    /// </summary>
    public void PlaySound(string snd_id)
    {
        transform.FindChild(snd_id).GetComponent<AudioSource>().Play();
    }
}
