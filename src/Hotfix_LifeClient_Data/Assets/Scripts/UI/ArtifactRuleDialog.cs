/*
 * Sets the rule dialog's title to the artifact function's display name followed by a fixed suffix.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;

    public class ArtifactRuleDialog : MonoBehaviour
    {
        public UILabel txtTitle;

        public void SetData()
        {
            this.txtTitle.text = Client.Artifact.GetFunc().DisplayName + "规则说明";
        }
    }
}
