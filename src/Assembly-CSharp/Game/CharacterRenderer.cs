/*
 * Drives a character's hurt feedback and highlight look. Public calls swap the main renderer's
 * material sets between selected, player and normal display. HurtBlink briefly shows the blink
 * materials and restarts a timer that Update uses to offset the body transform along local Z by a
 * curve.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace Game
{
    public class CharacterRenderer : CharacterCom
    {
        public float ShakeFactor = 1;

        [Tooltip("缩放点，用于缩放英雄")] public Transform bodyScale;
        #region 受击动画
        public AnimationCurve hurtAnimCurve;
        /// <summary>
        /// Starts at infinity so Update does nothing until Blink resets it to 0.
        /// </summary>
        float _hurtAnimTimer = float.PositiveInfinity;
        public float hurtAnimTime = 0.1f;
        Vector3 _originBodyPos;
        #endregion

        public CharacterShadow shadow;

        #region 纸片效果
        public Transform[] weapons;
        #endregion

        #region 闪烁效果
        public Renderer mainRenderer;

        [SerializeField]
        Material[] normalMat;

        [SerializeField]
        Material[] playerMat;

        [SerializeField]
        Material[] selectedMat;

        [SerializeField]
        Material[] _hurtBlinkMat;

        #endregion
        protected override void Awake()
        {
            base.Awake();
            // Captured once so each hurt offset is applied to the rest position instead of adding
            // up from frame to frame.
            _originBodyPos = bodyScale.localPosition;
        }
        public void Select(bool selected)
        {
            if (selected)
            {
                mainRenderer.materials = selectedMat;
            }
            else
            {
                mainRenderer.materials = normalMat;
            }
        }
        /// <summary>
        /// 英雄
        /// </summary>
        public void SetAsPlayer()
        {
            if (playerMat != null)
                mainRenderer.materials = playerMat;
        }

        public void SetAsNormal()
        {
            mainRenderer.materials = normalMat;
        }

        void SetAsBlink()
        {
            if (_hurtBlinkMat != null && _hurtBlinkMat.Length > 0)
                mainRenderer.materials = _hurtBlinkMat;
            else
                gameObject.LogError("hurt blink materail is null or length =0");
        }

        public void HurtBlink(float damage,CharacterCom murderer,bool magic,bool critical,Dictionary<string,object> args)
        {
            // The camera shakes only when the attacker's state object is the controlled hero's, so
            // only for hits dealt by the hero the player controls.
            if(murderer.characterState == Hero.currentControledHero.characterState)
            {
                ThinksquirrelSoftware.Utilities.CameraShake.Shake(3, new Vector3(1, 1, 1), new Vector3(0, 0, 0), 0.02f, 50, 0.5f, 1, true, null);
            }
         
            StopCoroutine(Blink(damage,murderer,magic,critical,args));
            // Restores the normal set first, so each flash starts from normal materials.
            SetAsNormal();
            StartCoroutine(Blink(damage,murderer,magic,critical,args));
        }

        IEnumerator Blink(float damage, CharacterCom murderer, bool magic, bool critical, Dictionary<string, object> args)
        {
            SetAsBlink();
            _hurtAnimTimer = 0;
            // The blink materials stay on for 0.05 s, then normalMat is restored, even if
            // playerMat or selectedMat was shown before.
            yield return new WaitForSeconds(0.05f);
            SetAsNormal();
        }
       
        private void Update()
        {
            if(_hurtAnimTimer<hurtAnimTime)
            {
                _hurtAnimTimer += Time.deltaTime;
                // With hurtAnimTime 0.1 and a 0.02 s frame, the first frame evaluates the curve at
                // 0.2. The timer grows before p is computed, so the last evaluated p can pass 1.
                // Once the timer reaches hurtAnimTime, the Z offset keeps that last value.
                float p = _hurtAnimTimer / hurtAnimTime;
                bodyScale.SetLocalPositionZ(_originBodyPos.z + hurtAnimCurve.Evaluate(p));

            }
        }
    }
}
