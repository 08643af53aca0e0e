/*
 * Shows the outcome of an artifact breakthrough from the static Old and New snapshots, which must
 * be assigned before the dialog is enabled. A non-null New means success: the success title and
 * effect appear, and each stat group animates from old to new. A null New shows the failure title,
 * and each group shows only the old value.
 */
namespace UI
{
    using UnityEngine;

    public class ArtifactResultDialog : MonoBehaviour
    {
        public UISprite imgTitle;
        public GameObject goSuccessEffect;
        public ArtifactValueGroup lvGroup;
        public ArtifactValueGroup hpGroup;
        public ArtifactValueGroup atGroup;
        public ArtifactValueGroup matGroup;
        public ArtifactValueGroup dfGroup;
        public ArtifactValueGroup mdfGroup;
        /// <summary>
        /// Read by OnEnable; Old must be non-null, since both branches of SetData read its fields.
        /// </summary>
        public static ArtifactPropInfo Old = null;
        public static ArtifactPropInfo New = null;

        private void OnEnable()
        {
            this.SetData(Old, New);
        }

        public void OnClick()
        {
            DialogRootController.instance.CloseDialog();
        }

        public void SetData(ArtifactPropInfo oldInfo, ArtifactPropInfo newInfo)
        {
            this.imgTitle.atlas = UIData.GetUIAtlas("UI Atlas");
            // newInfo alone decides success or failure, both for the title sprite and for the
            // effect on the next line.
            this.imgTitle.spriteName = (newInfo != null) ? "Text_Breach_Success" : "Text_Breach_Failure";
            this.goSuccessEffect.SetActive(newInfo != null);
            if (newInfo != null)
            {
                this.lvGroup.SetSuccess(oldInfo.lv, newInfo.lv);
                this.hpGroup.SetSuccess(oldInfo.hp, newInfo.hp);
                this.atGroup.SetSuccess(oldInfo.at, newInfo.at);
                this.matGroup.SetSuccess(oldInfo.mat, newInfo.mat);
                this.dfGroup.SetSuccess(oldInfo.df, newInfo.df);
                this.mdfGroup.SetSuccess(oldInfo.mdf, newInfo.mdf);
            }
            else
            {
                this.lvGroup.SetFailure(oldInfo.lv);
                this.hpGroup.SetFailure(oldInfo.hp);
                this.atGroup.SetFailure(oldInfo.at);
                this.matGroup.SetFailure(oldInfo.mat);
                this.dfGroup.SetFailure(oldInfo.df);
                this.mdfGroup.SetFailure(oldInfo.mdf);
            }
        }
    }
}
