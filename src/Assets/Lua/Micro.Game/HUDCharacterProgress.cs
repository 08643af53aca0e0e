/*
 * Adds two labels to the health bar: the nickname set through InitName and the kill count text
 * refreshed by SetKillCount.
 */
namespace Game
{
    /// <summary>
    /// 带昵称和连杀数的角色血条
    /// </summary>
    public class HUDCharacterProgress : HUDProgressBase
    {
        public UILabel labName;
        public UILabel labKillCount;

        public void InitName(string nickName)
        {
            labName.text = nickName;
        }

        public void SetKillCount(int killCount)
        {
            labKillCount.text = killCount.ToString();
        }
    }
}
