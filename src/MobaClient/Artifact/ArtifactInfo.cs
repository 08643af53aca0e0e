/*
 * Holds one owned artifact's client-side state: its config data, instance index, level and exp,
 * main skill and skill slots, built either from a server JSON record or by copying another
 * instance. Each action (equip, sync battle power, breach, reset skills, fetch or exchange
 * discarded skills) runs a local status check where one exists, then queues a request through
 * WsClient under module "Artifact". The reply callback writes the server's values into this object
 * and into Client.Me, Client.Bag or the item store, then raises an EventMgr event. Data.ID
 * together with Index identifies the instance in every request, and each constructor fills Skills
 * with exactly SKILL_COUNT entries, where null means an empty slot.
 */
using System;
using System.Collections.Generic;
using XLua;
using XLua.Ex;
using XPlugin.Data.Json;

namespace GameClient {
  /// <summary>
  /// 神器信息
  /// </summary>
  [ClassInjector]
  public class ArtifactInfo {
    private static int discardTalentAmountLimit = 5;

    /// <summary>
    /// 神器数据
    /// </summary>
    public ArtifactData Data;

    /// <summary>
    /// 索引
    /// </summary>
    public int Index;

    /// <summary>
    /// 等级数据
    /// </summary>
    public ArtifactLevel Level;

    /// <summary>
    /// 主技能
    /// </summary>
    public ArtifactSkillInfo MainSkill;

    /// <summary>
    /// 技能列表
    /// </summary>
    public List<ArtifactSkillData> Skills;

    /// <summary>
    /// 换掉的天赋
    /// </summary>
    public List<DiscardArtifactData> DiscardedTalents;

    /// <summary>
    /// 技能默认数量
    /// </summary>
    public const int SKILL_COUNT=3;

    /// <summary>
    /// 拷贝
    /// </summary>
    public ArtifactInfo(ArtifactInfo info) {
      // Data and the skill entries are shared by reference, but Level is a new object, so level
      // changes on the copy leave the source untouched; the source must hold at least SKILL_COUNT
      // skills.
      Skills=new List<ArtifactSkillData>(SKILL_COUNT);
      Data=info.Data;
      Level=new ArtifactLevel();
      Level.SetValue(info.Level);
      // MainSkill is rebuilt from the source's main skill ID, scaled by the copied level rather
      // than shared.
      MainSkill=new ArtifactSkillInfo(info.MainSkill.Data.ID,info.Data.Rating,Level.Level);
      for (int i=0;i<SKILL_COUNT;++i) {
        Skills.Add(info.Skills[i]);
      }
    }

    /// <summary>
    /// 从Json构造
    /// </summary>
    public ArtifactInfo(JObject json,int index) {
      Skills=new List<ArtifactSkillData>(SKILL_COUNT);
      // Config data comes from Client.Artifact by the record's "ID"; "Level" and "Exp" set the
      // level below.
      Data=Client.Artifact[(json["ID"]).AsInt()];
      Index=index;
      Level=new ArtifactLevel();
      Level.SetValue(json["Level"].AsInt(),json["Exp"].AsInt());
      MainSkill=new ArtifactSkillInfo((json["MainSkill"]).AsInt(),Data.Rating,Level.Level);
      JArray jArray=(json["Skill"]).AsArray();
      for (var i=0;i<SKILL_COUNT;++i) {
        // Entries that are missing or not numbers become empty slots, e.g. Skill [12, null] gives
        // [skill 12, null, null].
        if (i>=jArray.Count||!jArray[i].IsNumber) {
          Skills.Add(null);
        } else {
          Skills.Add((Client.Artifact.Skills).Get((jArray[i]).AsInt()));
        }
      }
    }

    /// <summary>
    /// 是否装备中
    /// </summary>
    public bool IsMain {
      get {
        // Reference comparison: only this exact instance counts as equipped, never a copy of it.
        return (Client.Me.Artifact==this);
      }
    }

    /// <summary>
    /// 技能是否解锁
    /// </summary>
    public bool IsSkillUnlock(int index) {
      // Out-of-range slots and material artifacts are never unlocked.
      if (index<0||index>=SKILL_COUNT||Data.IsMat) {
        return false;
      }
      return (Level.Level>=GetUnLockLevel(index));
    }

    /// <summary>
    /// 获取技能解锁等级
    /// </summary>
    public int GetUnLockLevel(int index) {
      // The threshold comes from a misc config key built from the slot, e.g.
      // "Artifact.SkillUnlock_2" for slot 2.
      return (Client.System.GetMiscValue<int>("Artifact.SkillUnlock_"+index));
    }

    /// <summary>
    /// 设置为主神器
    /// </summary>
    public void SetMain(Action<bool> onDone) {
      // No request is sent here; onDone gets true when already equipped and false for a material
      // artifact.
      if (IsMain||Data.IsMat) {
        if (onDone!=null) {
          onDone(IsMain);
        }
        return;
      }
      WsClient.Ins.AddPack(new PackItem() {
        M="Artifact",
        A="SetMain",
        P=new JArray(Data.ID,Index),
        OnDone=onDone,
        CallBack=delegate(PackItem pack) {
          if (pack.Success) {
            Client.Me.Artifact=this;
            Client.EventMgr.SendEvent(EventEnum.Artifact_SetMain,Data.ID,Index);
            // Once equipped, the new battle power is pushed to the server.
            SyncBattlePower();
          }
        }
      });
    }
    /// <summary>
    /// 神器更新战斗力
    /// </summary>
    public void SyncBattlePower(Action<bool> onDone=null) {
      // Sends the locally computed GetBattlePoint value with no waiting indicator.
      WsClient.Ins.AddPack(new PackItem() {
        M="Artifact",
        A="SyncBattlePower",
        P=new JArray(GetBattlePoint()),
        NotShowWaiting=true,
        OnDone=onDone,
        CallBack=delegate(PackItem pack) {
          if (pack.Success) {
            Client.EventMgr.SendEvent(EventEnum.Artifact_SyncInfo,Data.ID,Index);
          }
        }
      });
    }

    /// <summary>
    /// 移除
    /// </summary>
    public void Remove() {
      Client.Artifact.RemoveInfo(Data.ID,Index);
    }

    /// <summary>
    /// 神器经验折换（神器自身币）
    /// </summary>
    public int ExpConvert {
      get {
        // Base value plus current exp times the rating's ratio, each part truncated; e.g. ExpBase
        // 100, Exp 250, ExpConvert 0.4 gives 100+100=200. ArtifactIntensifier adds this as exp
        // when the artifact is fed as material.
        return (int)Data.Rating.ExpBase+(int)(Level.Exp*Data.Rating.ExpConvert);
      }
    }

    /// <summary>
    /// 神器实际属性数字
    /// </summary>
    public PrimaryAttr Attr {
      get {
        // Base attributes plus the per-level bonus multiplied by the current level.
        return (Data.BaseAttr+Level.Level.Value*Data.PlusAttr);
      }
    }

    /// <summary>
    /// 计算神器战斗力
    /// </summary>
    public int GetBattlePoint() {
      // Weighted sum, truncated at the end; e.g. Life 1000, attacks 200, armors 80, level 3 and
      // one skill of rating 2 give 244+64.6+10+195+200=713.6, returned as 713.
      PrimaryAttr attr=Attr;
      float point=0;
      point+=attr.Life*0.244f;
      point+=(attr.PAttack+attr.MAttack)*0.323f;
      point+=(attr.PArmor+attr.MArmor)*0.125f;
      point+=Level.Level*65;
      foreach (ArtifactSkillData skill in Skills) {
        if (skill!=null) {
          point+=skill.Rating.Rating*100;
        }
      }
      return (int)point;
    }

    /// <summary>
    /// 强化神器
    /// </summary>
    public ArtifactIntensifier GetIntensifier() {
      return new ArtifactIntensifier(this);
    }

    /// <summary>
    /// 突破需要材料数量
    /// </summary>
    public int BreachMatAmount {
      get {
        return Level.Data.MatAmount;
      }
    }

    /// <summary>
    /// 突破成功几率
    /// </summary>
    public int BreachRate(List<ItemData> breachTicket) {
      // Base rate of the current level plus ItemParam of every ArtifactBreachTicket; other item
      // types add nothing and a null list gives the base rate, e.g. 30 plus two tickets of 10
      // gives 50. No upper limit is applied here.
      int result=Level.Data.UpRate;
      if (breachTicket!=null) {
        foreach (var data in breachTicket) {
          if (data.ItemType==ItemType.ArtifactBreachTicket) {
            result+=(int)data.ItemParam;
          }
        }
      }
      return result;
    }
    /// <summary>
    /// 默认突破
    /// </summary>
    public ArtifactBreachStatus GetBreachStatus() {
      // Checks run in order (material, exp not full, too little breach material) and the first
      // that fails is returned.
      if (Data.IsMat) {
        return ArtifactBreachStatus.IsMat;
      }
      if (!Level.IsMaxExp) {
        return ArtifactBreachStatus.ExpNotFull;
      }
      // The owned breach-material count must reach MatAmount of the current level's data.
      ItemData item=Client.Item.FindItemByType(ItemType.ArtifactBreachMat);
      if (item.NowAmount<BreachMatAmount) {
        return ArtifactBreachStatus.NoMat;
      }
      return ArtifactBreachStatus.OK;
    }
    /// <summary>
    /// 是否可以突破
    /// </summary>
    public bool CanBreach {
      get {
        return (GetBreachStatus()==ArtifactBreachStatus.OK);
      }
    }

    /// <summary>
    /// 突破
    /// </summary>
    public void Breach(List<ItemData> breachTicket,Action<bool,bool> onDone) {
      // onDone receives (false,false) when the local check fails, otherwise (request succeeded,
      // breach succeeded) once the reply arrives.
      if (!CanBreach) {
        if(onDone!=null) {
          onDone(false,false);
        }
        return;
      }
      WsClient.Ins.AddPack(new PackItem() {
        M="Artifact",
        A="Breach",
        P=new JArray(Data.ID,Index,JArray.From(breachTicket,delegate (ItemData data) {
          return (JToken)data.ID;
        })),
        CallBack=delegate (PackItem pack) {
          bool isSuccess=false;
          if (pack.Success)
          {
            // Reply layout: [0] breach result, [1] level, [2] exp, [3] remaining breach material,
            // [4] bag item changes; level and material are applied even when the breach itself
            // failed.
            isSuccess=pack.Msg[0].AsBool();
            //突破增加等级
            Level.SetValue(pack.Msg[1].AsInt(),pack.Msg[2].AsInt());
            //扣除突破材料
            Client.Me.ArtifactBreachMat.Amount=(pack.Msg[3]).AsInt();
            //扣除道具
            Client.Bag.ApplyItemAmount(pack.Msg[4].AsArray());
            Client.EventMgr.SendEvent(EventEnum.Artifact_Breach,Data.ID,Index,isSuccess,Level.Level);
          }
          if(onDone!=null)
          {
            onDone(pack.Success,isSuccess);
          }
        }
      });
    }
    #region 技能重置
    /// <summary>
    /// 一次重置需要钻石
    /// </summary>
    public int ResetSkillCost {
      get {
        return (int)Data.Rating.ResetCostGem;
      }
    }
    /// <summary>
    /// 获取重置数
    /// </summary>
    public int GetResetCount(int[] lockIndex) {
      // Counts unlocked slots not listed in lockIndex, e.g. three unlocked slots with lockIndex
      // {1} gives 2; out-of-range entries in lockIndex change nothing.
      int count=0;
      List<int> lockList=new List<int>(lockIndex);
      for (var i=0;i<SKILL_COUNT;++i) {
        if (IsSkillUnlock(i)&&!lockList.Contains(i)) {
          ++count;
        }
      }
      return count;
    }
    /// <summary>
    /// 是否可以重置技能
    /// </summary>
    public ArtifactResetSkillStatus GetResetSkillStatus(int[] lockIndex) {
      if (Data.IsMat) {
        return ArtifactResetSkillStatus.IsMat;
      }
      int count=GetResetCount(lockIndex);
      if (count==0) {
        return ArtifactResetSkillStatus.AllLocked;
      }
      // Gems needed are count times ResetSkillCost, e.g. 2 slots at 50 need 100; then each
      // lockIndex entry needs one TalentLock.
      if (Client.Me.Gem.Amount<count*ResetSkillCost) {
        return ArtifactResetSkillStatus.NoGem;
      }
      if (Client.Me.TalentLock.Amount<lockIndex.Length) {
        return ArtifactResetSkillStatus.NoLock;
      }
      return ArtifactResetSkillStatus.OK;
    }
    /// <summary>
    /// 重置技能
    /// </summary>
    public void ResetSkill(int[] lockIndex,Action<bool> onDone=null) {
      if (GetResetSkillStatus(lockIndex)!=ArtifactResetSkillStatus.OK) {
        if (onDone!=null) {
          onDone(false);
        }
        return;
      }
      WsClient.Ins.AddPack(new PackItem() {
        M="Artifact",
        A="ResetSkill",
        P=new JArray(Data.ID,Index,new JArray(lockIndex)),
        OnDone=onDone,
        CallBack=delegate (PackItem pack) {
          if (pack.Success) {
            // Reply: [0] new skill IDs, [1] gem total, [2] TalentLock total.
            LoadSkill(pack.Msg[0].AsArray());
            Client.Me.Gem.SetAmount(pack.Msg[1].AsInt());
            Client.Me.TalentLock.SetAmount(pack.Msg[2].AsInt());
            Client.EventMgr.SendEvent(EventEnum.Artifact_ResetSkill,Data.ID,Index);
          }
        }
      });
    }
    /// <summary>
    /// 读取技能
    /// </summary>
    void LoadSkill(JArray list) {
      // Overwrites only as many slots as both lists have, so Skills keeps its length; a null entry
      // empties its slot.
      for (int i=0;i<list.Count&&i<Skills.Count;++i) {
        if ((list[i]).IsNull) {
          Skills[i]=null;
        } else {
          Skills[i]=(Client.Artifact.Skills).Get((list[i]).AsInt());
        }
      }
    }
    /// <summary>
    /// 获取换掉的技能
    /// </summary>
    public void GetReuseSkill(Action<bool> onDone=null) {
      WsClient.Ins.AddPack(new PackItem() {
        M="Artifact",
        A="GetReuseSkill",
        P=new JArray(Data.ID,Index),
        OnDone=onDone,
        CallBack=delegate (PackItem pack) {
          if (pack.Success) {
            JArray reuseIds=pack.Msg[0].AsArray();
            // Replaces DiscardedTalents with a new list, one entry per returned ID, passing its
            // position and 1.
            DiscardedTalents=new List<DiscardArtifactData>(reuseIds.Count);

            for (int i=0;i<reuseIds.Count;i++)
            {
              ArtifactSkillData item=Client.Artifact.Skills[reuseIds[i].AsInt()];
              DiscardedTalents.Add(new DiscardArtifactData(i,item,1));
            }                     
          }
        }
      });
    }

    /// <summary>
    /// 替换换技能
    /// </summary>
    public void ExchangeSkill(int discardedIndex, int nowIndex,Action<bool> onDone=null) {
      // The request sends nowIndex before discardedIndex.
      WsClient.Ins.AddPack(new PackItem()
      {
        M="Artifact",
        A="ExchangeSkill",
        P=new JArray(Data.ID,Index,nowIndex,discardedIndex),
        OnDone=onDone,
        CallBack=delegate(PackItem pack)
        {
          if (pack.Success)
          {
            // Reply [0] is written into Skills from slot 0; reply [1] updates existing
            // DiscardedTalents entries by position, so GetReuseSkill must have filled that list
            // first; [2] is the gem total.
            JArray newSkillIds=pack.Msg[0].AsArray();
            for (int i=0;i<newSkillIds.Count;i++)
            {
              Skills[i]=Client.Artifact.Skills[newSkillIds[i].AsInt()];
            }

            JArray discardSkillIds=pack.Msg[1].AsArray();
            for (int i=0;i<discardSkillIds.Count;i++)
            {
              DiscardedTalents[i].data=Client.Artifact.Skills[discardSkillIds[i].AsInt()];
            }
            Client.Me.Gem.SetAmount(pack.Msg[2].AsInt());
            Client.EventMgr.SendEvent(EventEnum.Artifact_ExchangeSkill,Data.ID,Index,nowIndex,discardedIndex);
          }
        }
      });
    }
    #endregion
  }
}
