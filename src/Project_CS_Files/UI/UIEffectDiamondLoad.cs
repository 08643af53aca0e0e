/*
 * After the base Start, fits the UIEffectParticleShowRect on goEffect to DiamondDialog's topPos
 * and downPos corners. It also lifts its render queue addRenderQ above widShow's panel.
 */
namespace UI
{

    public class UIEffectDiamondLoad : UI.UIEffect_LoadOnStart
    {
        public UIWidget widShow;

        public int addRenderQ = 2;

        public override void Start()
        {
            base.Start();
            if (this.goEffect != null)
            {
                UIEffectParticleShowRect component = this.goEffect.GetComponent<UIEffectParticleShowRect>();
                if (component != null && DiamondDialog.instance != null)
                {
                    component.topLeft = DiamondDialog.instance.topPos;
                    component.bottomRight = DiamondDialog.instance.downPos;
                }
                if (component != null && this.widShow != null)
                {
                    // Example: a panel starting at queue 3000 with addRenderQ 2 gives 3002.
                    component.SetDepth(this.widShow.panel.startingRenderQueue + this.addRenderQ);
                }
            }
        }
    }



}
