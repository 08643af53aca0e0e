/*
 * Level model for artifacts: the minimum is 0, and exp thresholds and per-level data come from
 * Client.Artifact.Levels keyed by level.
 */
using XLua;
namespace GameClient {
  /// <summary>
  /// 神器基础等级信息
  /// </summary>
  [Hotfix]
  public class ArtifactLevel:LevelModel {
    public ArtifactLevel(int level=0,int exp=0):base(level,exp) {

    }
    /// <summary>
    /// 最小等级
    /// </summary>
    public override int MinLevel {
      get {
        //默认0级
        return 0;
      }
    }
    /// <summary>
    /// 最大等级
    /// </summary>
    public override int MaxLevel {
      get {
        return (int)Level;
      }
    }
    /// <summary>
    /// 通过等级获取经验
    /// </summary>
    public override int GetExpByLevel(int level) {
      // A level missing from the table needs 0 exp.
      if (Client.Artifact.Levels.ContainsKey(level)) {
        return Client.Artifact.Levels[level].Exp;
      }
      return 0;
    }
    /// <summary>
    /// 获取等级等级对应数据
    /// </summary>
    public ArtifactLevelData Data {
      get {
        // Looks up the current level directly, with no presence check.
        return Client.Artifact.Levels[(int)Level];
      }
    }
  }
}
