/*
 * Moves the portrait display camera to a fixed start point or to a given local position, and turns
 * the portrait holder to given world angles.
 */
using UnityEngine;

namespace UI
{
    public class PortraitShow : MonoBehaviour
    {
        public Camera portraitCamera; //展示架相机
        public Transform portraitPos;

        private Vector3 iniPos=new Vector3(0,2.2f,14);  //展示架相机的初始位置

        public void IniCameraPos()
        {
            portraitCamera.transform.localPosition = iniPos;
        }
        //设置展示架相机的位置
        public void SetCameraPos(Vector3 _pos)
        {
            portraitCamera.transform.localPosition = _pos;
        }

        public void SetPortraitAngle(Vector3 angle)
        {
            portraitPos.eulerAngles = angle;
        }
    }
}
