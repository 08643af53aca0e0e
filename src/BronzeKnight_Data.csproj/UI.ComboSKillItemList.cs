/*
 * Panel for one combo skill intensifier, showing the material list, an experience bar, either the
 * gold cost or a status tip, and the upgrade button. SetData stores the intensifier, fills the
 * scroll list and refreshes with isNew set. ComboSkillButton either intensifies and refreshes
 * ComboSkillBoard, or shows the message for the current state.
 */
using System.Collections.Generic;
using XLua;
using GameClient;

namespace UI
{
    public class ComboSKillItemList : UnityEngine.MonoBehaviour
    {
		/// <summary>
		/// Set to the most recently awakened panel.
		/// </summary>
		public static ComboSKillItemList instance;
		public AdvenceListContent scrollContent;
		public ComboSkillExpBar expBar;
		public UILabel labTip;
		public UILabel labGold;
		public CommonButton butUpgrade;


		GameClient.ComboSkillIntensifier data;
		[LuaInterface.NoToLua]
		public GameClient.ComboSkillIntensifier Data { get { return data; } }

		[LuaCallCSharp]
		void Awake()
		{
			instance = this;
		}
		[LuaCallCSharp]
		void OnDisable()
		{
			scrollContent.ClearData();
		}

		[LuaCallCSharp]
		public void UpdateData(bool isNew = false)
		{
			// Once any material is used, the gold cost replaces the tip. The labels are swapped by
			// alpha rather than by deactivating them.
			if (data.UsedMatCount > 0)
			{
				this.labTip.alpha = 0;
				this.labGold.alpha = 1;
				this.labGold.text = data.TotalGold.ToString();
			}
			else
			{
				this.labTip.alpha = 1;
				this.labGold.alpha = 0;
				this.labTip.text = ComboSkillCallBackMsg.CheckEnchatStateStr(data.GetIntensifyState(), Data.NowInfo.Level.NextLevelData);
			}
			// A fresh intensifier shows the level's starting experience; later refreshes pass the
			// full current info to the bar.
			if (isNew)
			{
				expBar.ShowInitExp(data.NowInfo.Level);
			}
			else
			{
				expBar.SetData(data.NowInfo);
			}

			
			// The button is enabled only when the state is OK.
			this.butUpgrade.IsEnable = data.GetIntensifyState() == GameClient.ComboSkillIntensifyState.OK;
		}
		/// <summary>
		/// 设置数据
		/// </summary>
		/// <param name="data">Data.</param>
		[LuaCallCSharp]
		public void SetData(GameClient.ComboSkillIntensifier _data)
		{

			data = _data;
			// A null intensifier is stored but nothing is refreshed.
			if (data != null)
			{
				SetItemListData(data.MatList);
				UpdateData(true);
			}
		}
		[LuaCallCSharp]
		public void SetItemListData(List<GameClient.CIntensifierMat> _list)
		{
			List<object> list = new List<object>();
			for (int i = 0; i < _list.Count; i++)
			{
				// Null materials are skipped, and the rest are boxed into a List<object> for
				// setData.
				if (_list[i] != null)
					list.Add(_list[i]);
			}
			
			scrollContent.setData(list);
		}
		[LuaCallCSharp]
		public void ComboSkillButton()
		{
			if (data.GetIntensifyState() == GameClient.ComboSkillIntensifyState.OK)
			{
				// After a successful upgrade the whole board is refreshed, and that rebuilds this
				// list through SetItemList.
				data.Intensify((ret) =>
				{
					if (ret)
					{
						DialogRootController.instance.ShowTipDialog("团队技能升级成功！");
						ComboSkillBoard.instance.UpdateData();
					}
				});
			}
			else
			{
				ComboSkillCallBackMsg.CheckEnchatState(data.GetIntensifyState(), Data.NowInfo.Level.NextLevelData);
			}
		}
	}
}
