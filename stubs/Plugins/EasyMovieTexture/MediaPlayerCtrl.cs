// Stand-in for EasyMovieTexture's MediaPlayerCtrl: a movie player that keeps its state and fires OnEnd; it decodes and shows nothing.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public delegate void VideoEnd();

    enum MEDIAPLAYER_STATE { NOT_READY, PLAYING, STOPPED, END }

    public GameObject m_TargetMaterial;
    // stand-in only: the movie's length in seconds (no media is read)
    public float m_fLength;
    public VideoEnd OnEnd;

    MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    float position;

    public void Play()
    {
        if (state != MEDIAPLAYER_STATE.PLAYING) position = 0f;
        state = MEDIAPLAYER_STATE.PLAYING;
    }

    public void Stop()
    {
        if (state == MEDIAPLAYER_STATE.NOT_READY) return;
        state = MEDIAPLAYER_STATE.STOPPED;
        position = 0f;
    }

    public void UnLoad()
    {
        state = MEDIAPLAYER_STATE.NOT_READY;
        position = 0f;
    }

    void Update()
    {
        if (state != MEDIAPLAYER_STATE.PLAYING) return;
        position += Time.deltaTime;
        if (position >= m_fLength)
        {
            state = MEDIAPLAYER_STATE.END;
            if (OnEnd != null) OnEnd();
        }
    }
}
