/*
 * Shows the world boss entry panel. On enable it takes UIInfo.ShowWorldBossInfo, reuses or spawns
 * the boss model under posBoss, and camBoss renders that model into imgBoss through a
 * RenderTexture created in Start. Update keeps a countdown to the event's opening or closing. The
 * enter button either enters the running event and opens the info menu, or shows the weekday and
 * time of the next opening. Models are cached by prefab name and only hidden on disable, so
 * reopening the panel reuses them.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
using System;

namespace UI
{
    /// <summary>
    /// 世界BOSS活动入口，显示相关信息
    /// </summary>
    public class WorldBossBoard : MonoBehaviour
    {
        public UITexture imgBoss;

        public UILabel labName;

        public UILabel labLevel;

        public UILabel labTime;

        public Camera camBoss;

        public Transform posBoss;

        /// <summary>
        /// Spawned boss models keyed by prefab name; entries are never removed, only deactivated in
        /// OnDisable and reactivated in SetData.
        /// </summary>
        public Dictionary<string, Game.CharacterUIShow> bossList = new Dictionary<string, Game.CharacterUIShow>();

        private Game.CharacterUIShow showBoss;

        private WorldBossInfo info;

        /// <summary>
        /// Camera local position captured in Awake; restored whenever the shown model has no
        /// bossOffset of its own.
        /// </summary>
        private Vector3 initPos; 

        private void Awake()
        {
            initPos = new Vector3(camBoss.transform.localPosition.x, camBoss.transform.localPosition.y, camBoss.transform.localPosition.z);
        }

        private void OnEnable()
        {
            SetData(UIInfo.ShowWorldBossInfo);
        }

        private void Update()
        {
            if (info == null)
            {
                return;
            }

            // The opening countdown takes priority; once both times reach zero the label keeps its
            // last text.
            if (info.TimeBeforeOpen > 0)
            {
                labTime.text = "距离活动开始：" + CommonUtil.GetDayOrTime(info.TimeBeforeOpen);
            }
            else if (info.TimeBeforeClose > 0)
            {
                labTime.text = "距离活动结束：" + CommonUtil.GetDayOrTime(info.TimeBeforeClose);
            }
        }

        private void Start()
        {
            // The texture matches the UITexture widget's size, with a 24-bit depth buffer, and is
            // created once per component.
            RenderTexture renderTexture = new RenderTexture(imgBoss.width, imgBoss.height, 24, RenderTextureFormat.ARGB32);
            imgBoss.mainTexture = renderTexture;
            camBoss.targetTexture = renderTexture;
        }

        private void OnDisable()
        {
            if (showBoss != null)
            {
                showBoss.gameObject.SetActive(false);
                showBoss = null;
            }
        }

        private void SetData(WorldBossInfo _info)
        {
            if (_info == null)
            {
                return;
            }

            info = _info;

            // The same prefab reuses its cached model instead of spawning another, so each prefab
            // gets at most one instance.
            if (bossList.ContainsKey(info.Data.Boss.Prefab))
            {
                showBoss = bossList[info.Data.Boss.Prefab];
                showBoss.gameObject.SetActive(true);
            }
            else
            {
                showBoss = Game.UIInterface.ShowUIHero(info.Data.Boss.Prefab);
                showBoss.transform.SetParent(posBoss);
                showBoss.transform.localPosition = Vector3.zero;
                showBoss.transform.localScale = Vector3.one;
                showBoss.transform.localEulerAngles = Vector2.zero;
                bossList.Add(info.Data.Boss.Prefab, showBoss);
            }

            labName.text = info.Data.Boss.Name;

            // A zero bossOffset means the model has no custom framing, so the camera returns to
            // its starting position.
            camBoss.transform.localPosition = (showBoss.bossOffset == Vector3.zero) ? initPos : showBoss.bossOffset;
        }

        public void EnterWorldBossButton()
        {
            //判断时间是否已经开始
            if (info.IsOpening)
            {
                // The menu opens only when the enter callback reports success.
                info.Enter((ret) =>
                {
                    if (ret)
                    {
                        MenuRootController.instance.ShowMenu(MenuType.WorldBossInfo);
                    }
                });
            }
            else
            {
                // OpenDate indexes this weekday table starting at 1, so 1 picks the first entry
                // and 7 the last; the hour and minute are zero-padded, e.g. 9 and 5 become 09:05.
                string[] weeks = new string[] { "一", "二", "三", "四", "五", "六", "日" };
                string time = UIInfo.ShowWorldBossInfo.OpenHour.ToString("00") + ":" + UIInfo.ShowWorldBossInfo.OpenMin.ToString("00");
                DialogRootController.instance.ShowDialog(DialogType.Notice, "下一场世界Boss将在周" + weeks[UIInfo.ShowWorldBossInfo.OpenDate - 1] + time + "开启！", () => { DialogRootController.instance.CloseDialog(); });
            }
        }

        public void ShowWorldBossAnimation()
        {
            if (showBoss != null)
            {
                // Integer Range(0, 2) returns 0 or 1, so each animation is picked about half the
                // time.
                if (UnityEngine.Random.Range(0, 2) > 0)
                {
                    showBoss.PlayDeathAnim();
                }
                else
                {
                    showBoss.PlayIdleAnim(1);
                }
            }
        }
    }
}
