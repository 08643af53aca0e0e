/*
 * Drives the dialog where the player feeds other artifacts into the artifact chosen on
 * ArtifactBoard to add experience to it. Enabling the dialog loads every candidate artifact into
 * the scroll list, and AddArtifact and RemoveArtifact change useArtifactList and refresh the
 * progress label and the two bars. On the button press, BtnIntensifier checks experience, gold and
 * material quality. CreateIntensifier then feeds the selected items into a fresh intensifier and
 * turns any rejection into a tip. DoIntensifier sends the request and refreshes ArtifactBoard when
 * it succeeds. Disabling the dialog discards the selection.
 */
namespace UI
{
    using GameClient;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class ArtifactIntensifierDialog : MonoBehaviour
    {
        public static ArtifactIntensifierDialog instance;
        public AdvenceListContent scrollContent;
        public UIProgressBar sliCurrent;
        public UIProgressBar sliAfter;
        public UILabel txtProgress;
        public GameObject goEmpty;
        /// <summary>
        /// Set by SetData from ArtifactBoard.NowArtifact; BtnIntensifier, CanAddThisArtifact and
        /// UpdateData all read its Level without a null check.
        /// </summary>
        private GameClient.ArtifactInfo currentArtifact;
        /// <summary>
        /// Selected materials in the order they were picked; CreateIntensifier adds them in this
        /// order and stops at the first one rejected.
        /// </summary>
        public List<GameClient.ArtifactInfo> useArtifactList = new List<GameClient.ArtifactInfo>();

        private void Awake()
        {
            instance = this;
        }

        public void BtnIntensifier()
        {
            // With experience already at the level cap, nothing more can be added until the
            // artifact breaks through, so the request stops here with a tip.
            if (this.currentArtifact.Level.NowLevelExp == this.currentArtifact.Level.NowLevelMaxExp)
            {
                DialogRootController.instance.ShowTipDialog("当前神器需要突破后才能继续铸造");
            }
            else
            {
                ArtifactIntensifier intensifier = this.CreateIntensifier();
                if (intensifier == null)
                {
                    return;
                }
                // Gold.Amount is cast to int before the comparison with the intensifier's total
                // cost.
                if (intensifier.TotalGold > (int) Client.Me.Gold.Amount)
                {
                    UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
                }
                else if (this.useArtifactList.Any<GameClient.ArtifactInfo>(item => (item.Data.Rating.Rating <= 2) && !item.Data.IsMat))
                {
                    Action okAction = delegate {
                        DialogRootController.instance.CloseDialog();
                        this.DoIntensifier(intensifier);
                    };
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "铸造材料中包含高品质神器，是否确定？", okAction, null, 2, "确 定", "取 消");
                }
                else
                {
                    this.DoIntensifier(intensifier);
                }
            }
        }

        /// <summary>
        /// Counts only the experience of items already selected, not that of info. Example: exp 80,
        /// selected 15, max 100 gives 95 &lt; 100, so it returns true; with 20 selected it gives
        /// 100, so it shows a tip and returns false.
        /// </summary>
        public bool CanAddThisArtifact(GameClient.ArtifactInfo info)
        {
            if ((this.currentArtifact.Level.NowLevelExp + this.CanGetExp()) < this.currentArtifact.Level.NowLevelMaxExp)
            {
                return true;
            }
            DialogRootController.instance.ShowTipDialog("可容纳经验值已满");
            return false;
        }

        /// <summary>
        /// Total of ExpConvert over every selected item; 0 when nothing is selected.
        /// </summary>
        private int CanGetExp() => 
            this.useArtifactList.Sum<GameClient.ArtifactInfo>(item => item.ExpConvert);

        /// <summary>
        /// Builds an intensifier from the current artifact and adds each non-null selected item
        /// through AddMat. It returns null, with a tip for the first failing state, when any add is
        /// rejected. A null current artifact gives null with no tip. An empty selection never calls
        /// AddMat, so the state stays OK and the bare intensifier is returned.
        /// </summary>
        private ArtifactIntensifier CreateIntensifier()
        {
            ArtifactIntensifyState state = ArtifactIntensifyState.OK;
            if (this.currentArtifact == null)
            {
                return null;
            }
            ArtifactIntensifier intensifier = this.currentArtifact.GetIntensifier();
            foreach (GameClient.ArtifactInfo current in this.useArtifactList)
            {
                if (current != null)
                {
                    state = intensifier.AddMat(current);
                    if (state != ArtifactIntensifyState.OK)
                    {
                        break;
                    }
                }
            }
            if (state != ArtifactIntensifyState.OK)
            {
                switch (state)
                {
                    case ArtifactIntensifyState.TargetIsMat:
                        DialogRootController.instance.ShowTipDialog("铸造目标是材料");
                        break;

                    case ArtifactIntensifyState.AlreadyMaxLevel:
                        DialogRootController.instance.ShowTipDialog("神器已强化至满级，无法继续铸造");
                        break;

                    case ArtifactIntensifyState.NoMat:
                        DialogRootController.instance.ShowTipDialog("尚未添加任何洗炼材料");
                        break;

                    case ArtifactIntensifyState.MatAlreadyUse:
                        DialogRootController.instance.ShowTipDialog("材料已经在使用了");
                        break;

                    case ArtifactIntensifyState.MatNotUsed:
                        DialogRootController.instance.ShowTipDialog("材料不在使用列表");
                        break;

                    case ArtifactIntensifyState.MatCanNotUse:
                        DialogRootController.instance.ShowTipDialog("不能用铸造目标作为材料");
                        break;

                    case ArtifactIntensifyState.ExpFull:
                        DialogRootController.instance.ShowTipDialog("当前神器需要突破后才能继续铸造");
                        break;

                    case ArtifactIntensifyState.NoGold:
                        DialogRootController.instance.ShowTipDialog("金币数量不足");
                        break;

                    case ArtifactIntensifyState.Fail:
                        DialogRootController.instance.ShowTipDialog("未知错误");
                        break;
                }
            }
            // Only a fully accepted set of materials leaves state at OK; any other state has
            // already shown its tip above.
            return (state == ArtifactIntensifyState.OK) ? intensifier : null;
        }

        private void DoIntensifier(ArtifactIntensifier intensifier)
        {
            // The callback refreshes the board and closes the dialog only on DoSuccess; every
            // other state leaves the dialog open and unchanged here.
            intensifier.Intensify(delegate (ArtifactIntensifyState state) {
                if (state == ArtifactIntensifyState.DoSuccess)
                {
                    ArtifactBoard.instance.SetData();
                    DialogRootController.instance.CloseDialog();
                }
            });
        }

        /// <summary>
        /// Clearing on disable means each reopening starts with no selection; OnEnable then
        /// rebuilds the list for whatever ArtifactBoard.NowArtifact is at that time.
        /// </summary>
        private void OnDisable()
        {
            this.useArtifactList.Clear();
            this.scrollContent.ClearData();
        }

        private void OnEnable()
        {
            this.SetData(ArtifactBoard.NowArtifact);
        }

        public void RemoveArtifact(GameClient.ArtifactInfo item)
        {
            if (this.useArtifactList.Contains(item))
            {
                this.useArtifactList.Remove(item);
            }
            this.UpdateData();
        }

        /// <summary>
        /// Lists every artifact from GetInfoSortByMat(false) except the target itself and
        /// Client.Me.Artifact, compared by reference. It shows goEmpty when none remain, then
        /// refreshes the bars. useArtifactList is left as it was.
        /// </summary>
        public void SetData(GameClient.ArtifactInfo _currentArtifact)
        {
            this.currentArtifact = _currentArtifact;
            List<object> items = new List<object>();
            List<GameClient.ArtifactInfo> infoSortByMat = Client.Artifact.GetInfoSortByMat(false);
            foreach (GameClient.ArtifactInfo current in infoSortByMat)
            {
                if ((current != this.currentArtifact) && (current != Client.Me.Artifact))
                {
                    items.Add(current);
                }
            }
            this.scrollContent.setData(items);
            this.goEmpty.SetActive(items.Count <= 0);
            this.UpdateData();
        }

        public void AddArtifact(GameClient.ArtifactInfo item)
        {
            if (!this.useArtifactList.Contains(item))
            {
                this.useArtifactList.Add(item);
            }
            this.UpdateData();
        }

        public void UpdateData()
        {
            // Shows projected experience against the cap from a fresh intensifier's NowLevel.
            // Example: exp 40 with 30 selected and cap 100 shows "70/100".
            this.txtProgress.text = (this.currentArtifact.Level.NowLevelExp + this.CanGetExp()) + "/" + this.currentArtifact.GetIntensifier().NowLevel.NowLevelMaxExp;
            // The two bars share one denominator: in the same example sliCurrent is 0.4 and
            // sliAfter 0.7, so the gap between them is the experience the selection would add.
            this.sliCurrent.value = ((float) this.currentArtifact.Level.NowLevelExp) / ((float) this.currentArtifact.Level.NowLevelMaxExp);
            this.sliAfter.value = ((float) (this.currentArtifact.Level.NowLevelExp + this.CanGetExp())) / ((float) this.currentArtifact.Level.NowLevelMaxExp);
        }
    }
}
