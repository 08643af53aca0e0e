/*
 * Displays a hero model in the character screen and turns it around the Y axis while the pointer
 * is pressed and dragged. ShowSingleHero records the requested hero. ShowHero then either reuses a
 * cached model or loads one asynchronously, parents it under characterShow.characterPos and sets
 * the camera. If a UI effect is playing when the component is enabled, display waits for the
 * effect's onDone. Closing the character menu with no dialog open sets needReset, so the next
 * OnDisable destroys every cached model.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;
using GameClient;
using XLua;

namespace UI
{
    public class CharacterRotate : MonoBehaviour
    {
        public CharacterShow characterShow;
        public GameObject goLoad;
        public UIEffectDialog uiEffect;
        public BoxCollider boxCollider;


        /// <summary>
        /// Euler angles of characterPos captured at press time; drag rotation is applied on top of
        /// this base rather than accumulated frame by frame.
        /// </summary>
        private Vector3 iniRotation;

        private float iniRotateX;
        /// <summary>
        /// Target yaw offset, half the horizontal drag distance: pressing at x=500 and dragging to
        /// x=300 gives (500-300)/2 = 100 degrees added to iniRotation.y.
        /// </summary>
        private float iRotateY;

        /// <summary>
        /// Velocity state that SmoothDampAngle updates by ref; it must persist between Update calls
        /// for the easing to stay continuous.
        /// </summary>
        private float currentSpeed;
        /// <summary>
        /// Set by OnPress and cleared in Update on mouse button up, so rotation follows only drags
        /// that started on this object's collider.
        /// </summary>
        private bool isPress = false;

        /// <summary>
        /// Model currently on display, or null when none is shown.
        /// </summary>
        CharacterUIShow iCharacterUIShow;
        /// <summary>
        /// Models keyed by prefab name. Switching heroes only hides the old model, so returning to
        /// a hero skips the async load; only Reset destroys these entries.
        /// </summary>
        Dictionary<string, CharacterUIShow> showHeros=new Dictionary<string,CharacterUIShow>();

        private HeroData heroData;

        /// <summary>
        /// Deferred cleanup flag, set by OnClose and consumed and cleared in OnDisable.
        /// </summary>
        bool needReset;

        [LuaCallCSharp]
        void Awake()
        {
            MainNGUIController.Instance.OnClose += OnClose;
        }

        [LuaCallCSharp]
        void OnClose(MainNGUIType last, MainNGUIType now)
        {
            // Only closing the character menu itself schedules cleanup, not closing a dialog shown
            // over it.
            if (last.menu == MenuType.Character&& last.dialog ==DialogType.None)
            {
                needReset = true;
            }
        }

        [LuaCallCSharp]
        void OnDestroy()
        {
            MainNGUIController.Instance.OnClose -= OnClose;
        }
        [LuaCallCSharp]
        void OnEnable()
        {
            // While the effect plays, the loading object is shown and the collider disabled to
            // block input; ShowHeroOnFinish resumes display and is unsubscribed in OnDisable.
            if (uiEffect != null && uiEffect.IsPlaying)
            {
                goLoad.SetActive(true);
                boxCollider.enabled = false;
                uiEffect.onDone += ShowHeroOnFinish;
            }
            else
            {
                ShowHeroOnFinish();
            }
        }

        [LuaCallCSharp]
        void OnDisable()
        {
            // The model is only hidden, so it stays in showHeros for reuse.
            if(iCharacterUIShow!=null)
            iCharacterUIShow.gameObject.SetActive(false);
            iCharacterUIShow = null;

            if (uiEffect != null)
            {
                uiEffect.onDone -= ShowHeroOnFinish;
            }

            if (needReset)
            {
                Reset();
                needReset = false;
            }
        }

        [LuaCallCSharp]
        void Reset()
        {
            // Every cached model is destroyed before the dictionary is cleared, so no entry points
            // at a destroyed object.
            foreach(var v in showHeros.Values)
            {
                DestroyImmediate(v.gameObject);
            }
            showHeros.Clear();

            // Runs after the destroys so assets held only by those models can be released.
            Resources.UnloadUnusedAssets();
        }


        [LuaCallCSharp]
        void ShowHeroOnFinish()
        {
            if (heroData != null)
            {
                ShowSingleHero(heroData);
            }
        }

        [LuaCallCSharp]
        void Start()
        {
            this.iniRotation = this.characterShow.characterPos.localEulerAngles;

        }

        [LuaCallCSharp]
        void Update()
        {
         
            if(Input.GetMouseButtonUp(0))
            {
                isPress=false;
            }
            if (Input.GetMouseButtonDown(0))
            {
                // The base is re-captured on each press, so a new drag continues from the current
                // orientation instead of snapping back to the previous base.
                iniRotation = this.characterShow.characterPos.localEulerAngles;
                iniRotateX = Input.mousePosition.x; ;
            }
            if (isPress)
            {
                iRotateY = (iniRotateX - Input.mousePosition.x) / 2;
                float smooth = 0.0f;
                // Eases the current yaw toward base plus offset with a 0.1 second smooth time; x
                // and z stay at their press-time values.
                smooth = Mathf.SmoothDampAngle(this.characterShow.characterPos.localEulerAngles.y, (iniRotation.y + iRotateY), ref currentSpeed, 0.1f);
                this.characterShow.characterPos.localEulerAngles = new Vector3(iniRotation.x, smooth, iniRotation.z);
            }

        }

        [LuaCallCSharp]
        void OnPress()
        {
                // Release is not handled here; Update clears the flag on mouse button up.
                isPress=true;

        }

        [LuaCallCSharp]
        void OnClick()
        {
            iCharacterUIShow.PlayIdleAnimWithAudio();
        }
        public void ShowSingleHero(HeroData _data)
        {  
            // Requesting the hero already shown does nothing; any other hero hides the current
            // model first.
            if (iCharacterUIShow != null)
            {
                if (heroData == _data)
                {
                    return;
                }
                else
                {
                    iCharacterUIShow.gameObject.SetActive(false);
                    iCharacterUIShow = null;
                }
            }

            heroData = _data;

         
            // While the effect plays, only heroData is stored; ShowHeroOnFinish later re-enters
            // this method, and iCharacterUIShow is null by then.
            if (!uiEffect.IsPlaying)
            {
                ShowHero();
            }
           

        }

        void ShowHero()
        {
            goLoad.SetActive(true);
          
            // Yaw is reset so every hero starts at the default facing.
            this.characterShow.characterPos.localEulerAngles = Vector3.zero;

            // When inactive, nothing is built; OnEnable shows heroData later. Past this check,
            // SetBK gets the career ID minus one, so career ID 1 selects background 0.
            if (!this.gameObject.activeInHierarchy)
            {
                return;
            }
            //设置背景
            this.characterShow.SetBK((int)heroData.Career.ID - 1);

           
            // Cache hit: the model is reattached, given its own stored angle and a zero local
            // position, and the camera is placed.
            if (showHeros.ContainsKey(heroData.Prefab))
            {
                iCharacterUIShow = showHeros[heroData.Prefab];
                iCharacterUIShow.gameObject.SetActive(true);
                if (iCharacterUIShow == null)
                {
                    Debug.LogError("*****" + heroData.Prefab + " is null !*****");
                }
                else
                {
                    iCharacterUIShow.transform.parent = this.characterShow.characterPos.transform;
                    iCharacterUIShow.transform.localEulerAngles = iCharacterUIShow.angle;
                    iCharacterUIShow.transform.localPosition = Vector3.zero;

                    // A nonzero offset on the model selects a custom camera position; zero falls
                    // back to the default.
                    if (iCharacterUIShow.offset != Vector3.zero)
                    {
                        this.characterShow.SetCameraPos(iCharacterUIShow.offset);
                    }
                    else
                    {
                        this.characterShow.IniCameraPos();
                    }
                }

                goLoad.SetActive(false);
                boxCollider.enabled = true;


            }
            else
            {
                // The name is captured because heroData may point at another hero by the time the
                // load completes.
                string prefabName = heroData.Prefab;
                UIInterface.ShowUIHeroAsync(heroData.Prefab, ret =>
                {
                    // If the prefab was cached while loading, the new copy is destroyed when a
                    // model is already showing; otherwise the old entry is dropped and replaced by
                    // this one.
                    if (showHeros.ContainsKey(prefabName))
                    {
                        if (iCharacterUIShow != null)
                        {
                            GameObject.Destroy(ret.gameObject);
                            return;
                        }
                        else
                        {
                            showHeros.Remove(prefabName);
                        }

                    }
                    ret.transform.parent = this.characterShow.characterPos.transform;
                    ret.transform.localEulerAngles = ret.angle;
                    ret.transform.localPosition = Vector3.zero;

					// The loaded model stays visible only if it still matches the hero requested
					// now; otherwise it is cached hidden.
					ret.gameObject.SetActive(prefabName==heroData.Prefab);
					
                    showHeros.Add(prefabName, ret);

                    // Re-entering ShowHero now takes the cache-hit branch, which finishes the
                    // display and re-enables input.
                    if(prefabName==heroData.Prefab)
                    {
                        ShowHero();
                    }
                });
            }
        }
    }
}
