/*
 * Shows the displayed hero's level and experience and fills the potion buttons with the player's
 * experience potions, in list order. Enabling fills the data and subscribes RefreshData to the
 * bar's level-up event. Disabling unsubscribes and calls WsClient.Ins.AddAllWait.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;
using XLua;

namespace UI
{
public class CharacterLvUpDialog : MonoBehaviour
{

    public static CharacterLvUpDialog instance;
    public ExpPotionButton[] useExpPotion;
    public CommonExpBar bar;
    public UILabel labLv;
    public UILabel labExp;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        SetData();
        bar.onLvUp += RefreshData;
    }
    void OnDisable()
    {
        bar.onLvUp -= RefreshData;
        WsClient.Ins.AddAllWait();
    }

    void SetData()
    {
        List<ItemData> items = Client.Item.GetItems(ItemType.ExpPotion);
        for(int i=0;i< items.Count;i++)
        {
            // Potions beyond the number of buttons are ignored, and buttons beyond the number of
            // potions keep their previous data.
            if (i >= useExpPotion.Length)
                break;
            useExpPotion[i].SetData(items[i]);
        }
        RefreshData();
    }

    public void RefreshData()
    {
        HeroLevel lv = UIInfo.ShowHeroInfo.Level;

        labLv.text = lv.Level.ToString();
        if(lv.IsMaxExp)
            labExp.text = "经验值已满";
        else
            labExp.text = lv.NowLevelExp + "/" + lv.NowLevelMaxExp;

        // The first value is the level plus the progress fraction. For example, level 5 at 30/120
        // gives 5.25, and the second value is 0.25.
        bar.SetTarget((int)lv.Level + lv.NowLevelExp / (float)lv.NowLevelMaxExp, lv.NowLevelExp / (float)lv.NowLevelMaxExp);
    }


}
}
