/*
 * Plays clips from Sounds by index through the AudioSource on the Sounds object; indices at or
 * beyond the array length are ignored.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {

    public AudioClip[] Sounds;

	AudioSource player;
	void Start () {
        player = GameObject.Find("Sounds").GetComponent<AudioSource>();
	}
	
	void Update () {
	
	}

    public void PlaySound(int SoundId)
    {
        if (SoundId < Sounds.Length)
        {
            player.PlayOneShot(Sounds[SoundId]);
        }
    }
}
