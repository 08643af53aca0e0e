/*
 * On click, calls ChangeEnemy on the shared arena board instance.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 换一组对手按钮
    /// </summary>
    public class ChangeEnemyButton : MonoBehaviour
    {
        void OnClick()
        {
            ArenaBoard.instance.ChangeEnemy();
        }
    }
}
