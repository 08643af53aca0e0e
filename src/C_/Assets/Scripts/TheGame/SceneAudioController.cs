/*
 * Enabled scene audio sources register in a static list. FadeOutAll starts a fade on each of them,
 * lowering the volume by 0.1 ten times at 0.1-second steps, so a source at full volume goes silent
 * after about one second.
 */
using UnityEngine;
using System.Collections;
using XPlugin;
using System.Collections.Generic;

public class SceneAudioController : MonoBehaviour
{
    public static List<SceneAudioController> sceneAudios = new List<SceneAudioController>();
    private AudioSource _audio;
    void Start()
    {
        _audio = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        sceneAudios.Add(this);
    }

    void OnDisable()
    {
        sceneAudios.Remove(this);
    }

    public void FadeOut()
    {
        StartCoroutine(FadeOutCoroutine());
    }

    public static void FadeOutAll()
    {
        foreach (var audio in sceneAudios)
        {
            audio.FadeOut();
        }
    }

    /// <summary>
    /// A source that starts below full volume reaches zero sooner, because AudioSource clamps
    /// volume at 0.
    /// </summary>
    IEnumerator FadeOutCoroutine()
    {
        for (int i = 0; i < 10; i++)
        {
            _audio.volume -= 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
