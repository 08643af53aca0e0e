/*
 * Animates one dropped-item icon on the victory screen and shows its tooltip while pressed.
 * SetData stores the item and its start and end positions, and delays the start by 0.15 seconds
 * per index. Update then slides the icon in while fading it in and scaling it up. GotoFinalPos
 * later glides it in world space to a panel's height, reparents it under that panel and eases it
 * to finalPos in local space. The flags startTween, moveToPanel and finalStart mark these stages,
 * and each is cleared when its stage completes.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class VictoryGoodsItem : MonoBehaviour
    {
        public UILabel labName;
        public CommonItemIcon itemIcon;

        public UIWidget altarWidget;

        public Vector3 targetLocalPos;
        public Vector3 iniLocalPos;

        public Vector3 iniScale;

        public Vector3 v3Speed;
        public Vector3 v3Speed1;

        public Vector3 v3SpeedScale;
        public Vector3 v3SpeedScale1;

        private ItemData data;

        private bool startTween;

        /// <summary>
        /// Countdown until the slide-in starts; a negative value means none is pending.
        /// </summary>
        private float startTime = -1;

        private Vector3 finalPos = new Vector3();
        private Transform panelPos;
        private bool moveToPanel;
        private bool finalStart;
        private int index;
        public Transform pos;

        /// <summary>
        /// Pressing shows the item tip anchored at pos; releasing closes the dialog.
        /// </summary>
        private void OnPress(bool isButtonDown)
        {
            if (isButtonDown)
            {
                UIInfo.ShowTipInfoPos = pos;
                UIInfo.ShowTipItemData = data;
                DialogRootController.instance.ShowDialog(DialogType.ItemInfoTip);
            }
            else
            {
                DialogRootController.instance.CloseDialog();
            }
        }

        void Update()
        {
            if (startTime >= 0)
            {
                // Uses unscaled time, so the delay still passes when Time.timeScale is 0.
                startTime -= Time.unscaledDeltaTime;
                if (startTime < 0.0f)
                {
                    startTween = true;
                    altarWidget.alpha = 1;
                }
            }
            if (startTween)
            {
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, targetLocalPos, ref v3Speed, 0.1f);
                // asp is the share of the vertical distance covered, so iniLocalPos.y must differ
                // from targetLocalPos.y. It drives the alpha and a scale from iniScale up to one.
                float asp = (iniLocalPos.y - transform.localPosition.y) / (iniLocalPos.y - targetLocalPos.y);

                // Snapping to 1 at 99% ends the stage instead of waiting out SmoothDamp's slow
                // tail.
                if (asp >= 0.99f || moveToPanel || finalStart)
                {
                    asp = 1.0f;
                }

                altarWidget.alpha = asp;
                altarWidget.transform.localScale = iniScale + (Vector3.one - iniScale) * asp;

                if (asp > 0.95f && labName.gameObject.activeSelf == false)
                {
                    labName.gameObject.SetActive(true);
                }

                if (asp >= 1.0f)
                {
                    startTween = false;
                }
            }

            if (moveToPanel)
            {
                transform.position = Vector3.SmoothDamp(transform.position, panelPos.position, ref v3Speed1, 0.1f);
                transform.localScale = Vector3.SmoothDamp(transform.localScale, panelPos.localScale, ref v3SpeedScale1, 0.1f);
                // Only the vertical positions are compared, as absolute values, with a 0.003
                // tolerance.
                if ((Mathf.Abs(Mathf.Abs(transform.position.y) - Mathf.Abs(panelPos.position.y)) < 0.003f))
                {
                    // Reparenting under the panel lets the final move work in the panel's local
                    // space.
                    transform.parent = panelPos;
                    NGUITools.MarkParentAsChanged(gameObject);
                    transform.localPosition = Vector3.zero;
                    transform.localScale = Vector3.one;
                    moveToPanel = false;
                    finalStart = true;
                }
            }
            if (finalStart)
            {
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, finalPos, ref v3Speed, 0.1f);
                // Vector3 equality in Unity is approximate, so this stops once the icon is very
                // close to finalPos.
                if (transform.localPosition == finalPos)
                {
                    finalStart = false;
                }
            }
        }

        public void SetData(ItemData _data, int _amount, int _index, Vector3 _iniLocalPos, Vector3 _targetLocalPos)
        {
            iniLocalPos = _iniLocalPos;
            targetLocalPos = _targetLocalPos;

            SetItemData(_data, _amount);
            // Example: index 3 waits 0.45 seconds, while index 0 starts on the next Update.
            startTime = _index * 0.15f;

            altarWidget.alpha = 0;
        }

        public void GotoFinalPos(Transform _parent, Vector3 _finalPos)
        {

            // Setting parent keeps the world position, so the icon does not jump when it moves
            // under the panel's parent.
            transform.parent = _parent.parent;
            panelPos = _parent;
            NGUITools.MarkParentAsChanged(gameObject);



            finalPos = _finalPos;
            moveToPanel = true;
        }

        private void SetItemData(ItemData _data, int _amount = -1)
        {
            // Null data is ignored, and any earlier item stays in place.
            if (_data == null)
                return;

            data = _data;

            labName.text = data.Name;
            itemIcon.SetItemIconData(data, _amount);
        }
    }
}
