/*
 * Holds the inspector settings for playing a movie file onto a target renderer with an audio
 * source, plus callbacks for load and end.
 */
using System;
using UnityEngine;

public class MovieTextureCtrl : MonoBehaviour
{

    public string MovieFile;
    public Renderer Target;
    public AudioSource Audio;
    public bool AutoPlay;
    public Action OnLoad;
    public Action OnEnd;

    private bool playOnLoad;  //加载完成后立即播放


    public void Play()
    {

    }

    public void Stop()
    {

    }

    public void Unload()
    {

    }
}
