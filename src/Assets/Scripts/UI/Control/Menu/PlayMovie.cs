/*
 * Plays a movie through the mobile player while the loading root is hidden, pausing background
 * music and calling an optional completion callback when playback ends or is skipped. A press
 * shows the skip panel for three seconds, and a second press while it is visible stops the movie.
 * OnFinished unloads the player, restores the loading root and runs the callback at most once.
 */
using System;
using System.Collections;
using GameClient;
using UnityEngine;

namespace UI
{

    public class PlayMovie : MonoBehaviour
    {
        public MovieTextureCtrl movie;

        //手机视频使用插件
        public MediaPlayerCtrl mobileMovie;
        public UIWidget fatherWidght;
        public GameObject passPlane;

        public Action ActFinish;

        public void ShowMovie(Action onDone = null)
        {
            passPlane.SetActive(false);
            AudioController.Instance.PauseBKMusic();
            ActFinish = onDone;
            LoadRootController.instance.gameObject.SetActive(false);
            mobileMovie.gameObject.SetActive(true);

            //设置视频大小
            SetScale(mobileMovie.m_TargetMaterial.transform);

            mobileMovie.OnEnd = OnFinished;
            mobileMovie.Play();
        }

        private void SetScale(Transform target)
        {
            // Sets the width to the parent widget and keeps the aspect ratio: with scale 2x1 and
            // width 1000, h is 500 and the new scale is 1000x500.
            float h = fatherWidght.width / target.localScale.x;
            target.localScale = new Vector3(fatherWidght.width, h * target.localScale.y, 1);
        }


        private void Update()
        {
            if (Input.GetMouseButtonDown(0) || Singleton<JoystickInputController.JoystickController>.Ins.IsConfirmDown)
            {
                // A second press while the panel is visible skips the movie by stopping it and
                // then finishing, which also runs the callback.
                if (passPlane.activeSelf)
                {
                    mobileMovie.Stop();
                    OnFinished();
                }
                else
                {
                    StartCoroutine(ShowPass());
                }
            }
        }

        //显示跳过按钮
        private IEnumerator ShowPass()
        {
            passPlane.SetActive(true);
            yield return new WaitForSeconds(3);
            passPlane.SetActive(false);
        }

        //播放完成后回调
        private void OnFinished()
        {
            mobileMovie.UnLoad();

            LoadRootController.instance.gameObject.SetActive(true);

            if (ActFinish != null)
            {
                // Clearing ActFinish before the call means a re-entrant OnFinished cannot run the
                // same callback again, and a callback that starts a new movie keeps its new
                // ActFinish.
                var temp = ActFinish;
                ActFinish = null;
                temp();
            }
        }
    }
}
