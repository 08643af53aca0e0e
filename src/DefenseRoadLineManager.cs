using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// 场景中的防守路线，按关卡数据选用其中一条
    /// </summary>
    public class DefenseRoadLineManager : Singleton<DefenseRoadLineManager>
    {
        public List<DefenseRoadLine> roadLines;

        public DefenseRoadLine ChooseRoadLine(int lineIndex)
        {
            for (int i = 0; i < roadLines.Count; i++)
            {
                roadLines[i].gameObject.SetActive(i == lineIndex);
            }
            return roadLines[lineIndex];
        }
    }
}
