/*
 * A battle-screen buff icon. Instantiate clones a template under the template's own parent at a
 * given local position and activates the copy. SetData stores the buff and loads its sprite from
 * the atlas named in the buff's data.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;

    /// <summary>
    /// 战斗界面上的buff图标：由模板复制出来排成一行
    /// </summary>
    public class BuffIcon : MonoBehaviour
    {
        public UISprite imgIcon;
        public BuffInfo buff;

        /// <summary>
        /// 在模板的父节点下复制一个图标，放在 localPosition 处
        /// </summary>
        public static BuffIcon Instantiate(BuffIcon template, Vector3 localPosition)
        {
            GameObject go = NGUITools.AddChild(template.transform.parent.gameObject, template.gameObject);
            // The copy is activated explicitly, so the template can stay hidden.
            go.SetActive(true);
            go.transform.localPosition = localPosition;
            // Returns the clone's own component, not the template's.
            return go.GetComponent<BuffIcon>();
        }

        public void SetData(BuffInfo info)
        {
            buff = info;
            imgIcon.atlas = UIData.GetUIAtlas(info.Data.Icon.AtlasName);
            imgIcon.spriteName = info.Data.Icon.SpriteName;
        }
    }
}
