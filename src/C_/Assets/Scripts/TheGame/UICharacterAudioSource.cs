/*
 * Gives static access to the AudioSource of the last instance to wake. Play stops the current
 * sound first so UI character clips don't overlap.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class UICharacterAudioSource : MonoBehaviour
{
    public static UICharacterAudioSource ins;

    void Awake()
    {
        ins = this;
    }

    public static void Play(AudioClip clip)
    {
        Stop();
        ins.GetComponent<AudioSource>().PlayOneShot(clip);

    }

    public static void Stop()
    {
        ins.GetComponent<AudioSource>().Stop();
    }
}
