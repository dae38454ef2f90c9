/*
 * Plays clips through the AudioSource that RequireComponent adds to the same object, and keeps the
 * last instance to wake in a static field that any script can use. Effects play as overlapping
 * one-shots, while PlayLoop swaps in a looping clip until StopLoop.
 */
using UnityEngine;

// plays the game's sound effects and the spark loop

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioClip[] arrayOfCheerUps;
    public AudioClip[] arrayRandomSounds;
    public AudioClip spraySound;
    public AudioClip otherSound;
    public AudioClip whistle;
    public AudioClip sparkSound;

    void Awake()
    {
        instance = this;
    }

    public void PlayEffect(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }

    public void PlayLoop(AudioClip clip)
    {
        GetComponent<AudioSource>().clip = clip;
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();
    }

    public void StopLoop()
    {
        GetComponent<AudioSource>().Stop();
    }
}
