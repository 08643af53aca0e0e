/*
 * Plays Audios[index] once through this object's AudioSource.
 */
using UnityEngine;
using Game;

public class SkillAudioCtrl : MonoBehaviour
{
    public AudioClip[] Audios;

	public void PlayAudio(int index)
    {
        GetComponent<AudioSource>().PlayOneShot(Audios[index]);
    }
}
