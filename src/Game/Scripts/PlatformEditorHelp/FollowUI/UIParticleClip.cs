/*
 * Every frame, this copies the assigned UIPanel's clip rectangle and softness into the material of
 * this object's Renderer, so a shader can clip the object to the panel. Update fetches the
 * renderer again if it is missing and calls SetClipping, which writes the _ClipRange0, _WorldPos
 * and _ClipArgs0 vectors. Nothing happens until panel is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIParticleClip : MonoBehaviour
{
    [Header("请运行查看效果")]
    public UIPanel panel;

    private Renderer renderer;

    void Awake()
    {
        renderer = GetComponent<Renderer>();
    }

    void Update()
    {
        if (panel == null) return;
        if (renderer == null)
            renderer = GetComponent<Renderer>();
        if (renderer != null && renderer.material)
            SetClipping(renderer.material, panel.drawCallClipRange, panel.clipSoftness, 0f);
    }

    /// <summary>
    /// 处理裁剪
    /// </summary>
    private void SetClipping(Material mat, Vector4 cr, Vector2 soft, float angle)
    {
        angle *= -Mathf.Deg2Rad;
        Vector2 sharpness = new Vector2(1000f, 1000f);
        // Sharpness per axis is size over softness. For example, cr.z 200 with soft.x 10 gives 20.
        // Zero softness keeps 1000.
        if (soft.x > 0f) sharpness.x = cr.z / soft.x;
        if (soft.y > 0f) sharpness.y = cr.w / soft.y;

        Vector4 clipRange = new Vector4(-cr.x / cr.z, -cr.y / cr.w, 1f / cr.z, 1f / cr.w);

        mat.SetVector("_ClipRange0", clipRange);  //更新shader中矩形参数

        Vector3 footer_to_panel = 
            panel.transform.position - transform.position;

        // The offset to the panel is scaled by the inverse of this object's world x scale, and
        // that same factor goes into z and w of _WorldPos.
        float fWScale = 1 / transform.lossyScale.x;

        footer_to_panel *= fWScale;  

        mat.SetVector("_WorldPos", new Vector4(footer_to_panel.x,
            footer_to_panel.y, fWScale, fWScale));

        mat.SetVector("_ClipArgs0", new Vector4(sharpness.x, sharpness.y, Mathf.Sin(angle), Mathf.Cos(angle)));  //发送shader中需要裁剪的平滑度参数
    }
}
