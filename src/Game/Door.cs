/*
 * Abstract door whose subclasses define what opening and closing do.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 区域之间的门：开门与关门的表现由子类实现
    /// </summary>
    public abstract class Door : MonoBehaviour
    {
        public abstract void Open();

        public abstract void Close();
    }
}
