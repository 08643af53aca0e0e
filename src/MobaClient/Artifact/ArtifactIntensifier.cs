/*
 * Previews and performs feeding other artifacts into a target artifact to raise its exp. NowLevel
 * starts as a copy of the target's level; AddMat and RemoveMat adjust a running exp total by each
 * material's ExpConvert, apply it to NowLevel, and recompute TotalGold from the exp gained over
 * the target's current exp. Intensify reruns the state checks, sends the target and each material
 * as ID and Index, and on success copies the server's level into the target, resets the preview to
 * it, removes every material from the artifact store and clears the totals.
 */
using System.Collections.Generic;
using XLua;
using XLua.Ex;
using XPlugin.Data.Json;

namespace GameClient {

  [ClassInjector]
  public class ArtifactIntensifier {
    /// <summary>
    /// 强化后等级
    /// </summary>
    public ArtifactLevel NowLevel;

    /// <summary>
    /// 玩家选择的材料
    /// </summary>
    public List<ArtifactInfo> MatList;

    /// <summary>
    /// 所需金币
    /// </summary>
    public int TotalGold;

    /// <summary>
    /// 强化目标
    /// </summary>
    ArtifactInfo target;

    /// <summary>
    /// 材料数量
    /// </summary>
    int matCount;

    /// <summary>
    /// 经验总值
    /// </summary>
    int totalExp;


    /// <summary>
    /// 构造函数
    /// </summary>
    public ArtifactIntensifier(ArtifactInfo info) {
      MatList=new List<ArtifactInfo>();
      // A separate level object, so previewing never changes the target's own level.
      NowLevel=new ArtifactLevel();
      NowLevel.SetValue(info.Level);
      TotalGold=0;//默认没有材料金币消耗为0
      target=info;


      matCount=0;
      // Starts from the target's current exp, so totalExp is an absolute exp value rather than the
      // amount added.
      totalExp=NowLevel.Exp;
    }

    /// <summary>
    /// 获得初始化状态
    /// </summary>
    public ArtifactIntensifyState GetInitState() {
      // Checks run in order: target is material, target exp already full, no materials, too little
      // gold.
      if (target.Data.IsMat) {
        return ArtifactIntensifyState.TargetIsMat;
      }
      if (target.Level.IsMaxExp) {
        return ArtifactIntensifyState.AlreadyMaxLevel;
      }
      return ArtifactIntensifyState.OK;
    }
    /// <summary>
    /// 获得强化状态
    /// </summary>
    public ArtifactIntensifyState GetIntensifyState() {
      ArtifactIntensifyState state=GetInitState();
      if (state!=ArtifactIntensifyState.OK) {
        return state;
      }
      if (matCount==0) {
        return ArtifactIntensifyState.NoMat;
      }
      //强化金币不足
      if (Client.Me.Gold.Amount<TotalGold) {
        return ArtifactIntensifyState.NoGold;
      }
      return ArtifactIntensifyState.OK;
    }
    /// <summary>
    /// 强化
    /// </summary>
    public void Intensify(System.Action<ArtifactIntensifyState> onDone=null) {
      ArtifactIntensifyState intensifyState=GetIntensifyState();
      if (intensifyState!=ArtifactIntensifyState.OK) {
        if (onDone!=null) {
          onDone(intensifyState);
        }
        return;
      }
      // Each material is sent as [ID, Index]; null entries left after an earlier success are
      // skipped.
      JArray matListJson=new JArray();
      for (int i=0;i<MatList.Count;i++) {
        if (MatList[i]!=null) {
          matListJson.Add(new JArray(MatList[i].Data.ID,MatList[i].Index));
        }
      }
      WsClient.Ins.AddPack(new PackItem() {
        M="Artifact",
        A="Intensify",
        P=new JArray(target.Data.ID,target.Index,matListJson),
        CallBack=delegate (PackItem pack) {
          // Reply: [0] level, [1] exp, [2] gold total; the old level is kept for the event.
          if (pack.Success) {
            //强化前的等级
            int beforeLevel=(int)target.Level;
            //设置主神器经验等级
            target.Level.SetValue(pack.Msg[0].AsInt(),pack.Msg[1].AsInt());
            //刷新神器强化预览
            NowLevel.SetValue(target.Level);
            //扣除金币
            Client.Me.Gold.SetAmount(pack.Msg[2].AsInt());
            //删除材料神器
            for (int i=0;i<MatList.Count;i++) {
              // Materials are nulled instead of removed, so MatList keeps its length while
              // matCount returns to 0.
              if (MatList[i]!=null) {
                MatList[i].Remove();
                MatList[i]=null;
              }
            }
            //复位经验相关
            totalExp=NowLevel.Exp;
            TotalGold=0;
            matCount=0;
            Client.EventMgr.SendEvent(EventEnum.Artifact_Intensify,target.Data.ID,target.Index,beforeLevel,(int)target.Level);
          }
          if (onDone!=null) {
            // After a request, onDone gets DoSuccess or DoFail; a failed pre-check passes its own
            // state instead.
            onDone(pack.Success ? ArtifactIntensifyState.DoSuccess : ArtifactIntensifyState.DoFail);
          }
        }
      });
    }
    /// <summary>
    /// 添加神器材料
    /// </summary>
    public ArtifactIntensifyState AddMat(ArtifactInfo mat) {
      // Checked against the preview, so once added materials fill the exp, further additions
      // return ExpFull.
      if (NowLevel.IsMaxExp) {
        return ArtifactIntensifyState.ExpFull;
      }
      //添加前重复检测
      if (MatList.Contains(mat)) {
        return ArtifactIntensifyState.MatAlreadyUse;
      }
      //不允许自己强化使用自己
      if (target.Data.ID==mat.Data.ID&&target.Index==mat.Index) {
        return ArtifactIntensifyState.MatCanNotUse;
      }
      MatList.Add(mat);
      ++matCount;
      totalExp+=mat.ExpConvert;
      NowLevel.SetExp(totalExp);
      // Gold is the previewed exp gain times misc "Artifact.GoldConvert", using NowLevel.Exp as
      // SetExp left it; e.g. target exp 100, preview 160, rate 5 gives 300.
      TotalGold=(NowLevel.Exp-target.Level.Exp)*Client.System.GetMiscValue<int>("Artifact.GoldConvert");
      return ArtifactIntensifyState.OK;
    }
    /// <summary>
    /// 移除神器材料
    /// </summary>
    public ArtifactIntensifyState RemoveMat(ArtifactInfo mat) {
      //移除前重复检测
      if (!MatList.Contains(mat)) {
        return ArtifactIntensifyState.MatNotUsed;
      }
      // No exp-full check here, so materials can always be taken back out.
      MatList.Remove(mat);
      --matCount;
      totalExp-=mat.ExpConvert;
      NowLevel.SetExp(totalExp);
      TotalGold=(NowLevel.Exp-target.Level.Exp)*Client.System.GetMiscValue<int>("Artifact.GoldConvert");
      return ArtifactIntensifyState.OK;
    }
    /// <summary>
    /// 获得当前总经验
    /// </summary>
    public int GetTotalExp() {
      return totalExp;
    }
    /// <summary>
    /// 获得当前材料数量
    /// </summary>
    public int GetMatCount() {
      return matCount;
    }
  }
}
