using Mono.Data.Sqlite;
using XLua;
using XPlugin.Data.SQLite;

namespace GameClient {
  /// <summary>
  /// 神器等级信息
  /// </summary>
  [Hotfix]
  public class ArtifactLevelData {
    /// <summary>
    /// 升到此级所需总经验
    /// </summary>
    public int Exp;
    /// <summary>
    /// 突破材料数量
    /// </summary>
    public int MatAmount;
    /// <summary>
    /// 突破基础概率
    /// </summary>
    public int UpRate;
    public ArtifactLevelData(SqliteDataReader reader) {
      Exp=(int)reader.GetValue("Exp");
      MatAmount=(int)reader.GetValue("MatAmount");
      // UpRate is a whole number. BreachRate adds breach-ticket bonuses to it.
      UpRate=(int)reader.GetValue("UpRate");
    }
  }
}
