/*
 * Shows one kill notice. ShowTip resets the tip to y 0, restarts the fade and scale tweens from
 * their start, and fills the killer's and victim's nicknames, their hero icons and an info line.
 * ShowUp raises the tip by its own widget height each time it is called.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class MeleePVPKillTip : MonoBehaviour
    {
        public UISprite sprKillIcon;
        public UISprite sprBeKilledIcon;
        public UILabel labKillName;
        public UILabel labBeKilledName;
        public UILabel labInfo;

        public TweenAlpha tweAlpha;
        public TweenScale tweScale;

        public UIWidget widThis;

        public void ShowUp()
        {
            transform.SetLocalPositionY(transform.localPosition.y + widThis.height);
        }

        public void ShowTip(FakeMeleePlayer player, FakeMeleePlayer killedPlayer, Game.CharacterCom kill, Game.CharacterCom beKilled, string info)
        {
            transform.SetLocalPositionY(0);

            tweAlpha.ResetToBeginning();
            tweAlpha.PlayForward();

            tweScale.ResetToBeginning();
            tweScale.PlayForward();

            labKillName.text = player.playerInfo.Nickname;
            // Both icons use the atlas and sprite named in the Icon data of each character's hero.
            sprKillIcon.atlas = UIData.GetUIAtlas(kill.characterState.heroInfo.Data.Icon.Content.AtlasName);
            sprKillIcon.spriteName = kill.characterState.heroInfo.Data.Icon.Content.SpriteName;

            labBeKilledName.text = killedPlayer.playerInfo.Nickname;
            sprBeKilledIcon.atlas = UIData.GetUIAtlas(beKilled.characterState.heroInfo.Data.Icon.Content.AtlasName);
            sprBeKilledIcon.spriteName = beKilled.characterState.heroInfo.Data.Icon.Content.SpriteName;

            labInfo.text = info;
        }
    }
}
