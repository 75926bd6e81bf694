/*
 * Plays one random death clip on start and destroys the object after deadTime seconds; DeadSounds
 * must not be empty.
 */
using UnityEngine;

public class TerroristDead : MonoBehaviour {
    AudioSource Audios;
    public float deadTime=3.0f;
    public AudioClip[] DeadSounds;
    void Start()
    {
        Audios = GetComponent<AudioSource>();
        Audios.PlayOneShot(DeadSounds[Random.Range(0, DeadSounds.Length)]);
        Destroy(this.gameObject, deadTime);
    }
}
