/*
 * Keeps a stack of loading and notice panels and chooses which NGUI layer receives input. ShowLoad
 * pushes the containers of a type. It also hides any items of the old top that the new panel does
 * not share. CloseLoad pops the top panel and shows the one beneath it again. While panels are up,
 * input goes to DialogLayer. Once they are gone, the Help, Menu or Dialog layer takes it back,
 * depending on HelpRootController and MainNGUIController. Text and OK/NO callbacks are stored here
 * for the shown panel to read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;
namespace UI
{
	public class LoadRootController : MonoBehaviour
	{

		/// <summary>
		/// Set in Awake, so the last instance to wake replaces any earlier one.
		/// </summary>
		public static LoadRootController instance;
		public LoadContainer[] Loads; //Load列表

		/// <summary>
		/// Created in InitLoad, so Awake must run before the show and close methods touch it.
		/// </summary>
		private Stack<LoadContainer> LoadStack;//Load堆栈
		public LayerMask MenuLayer;
		public LayerMask DialogLayer;
		public LayerMask HelpLayer;
		public UICamera NGUICamera;
		public TipDialog textTip;

		string noticeText = string.Empty;
		Texture2D imageData;
		float updateProgress;
		System.Action actionOK;
		System.Action actionNO;
		LoadType currentType = LoadType.None;
		public string TipText = string.Empty;
		public void Awake()
		{
			instance = this;
			// Uses the camera that renders this object's layer. Awake then hides every panel and
			// pushes HomePage.
			NGUICamera = NGUITools.FindCameraForLayer(gameObject.layer).gameObject.GetComponent<UICamera>();
			InitLoad();
			ShowLoad(LoadType.HomePage, true);
		}
		//初始化
		public void InitLoad()
		{
			LoadStack = new Stack<LoadContainer>();
			//隐藏所有Load  
			for (int i = 0; i < Loads.Length; i++)
			{
				SetLoadActive(Loads[i], false);
			}
			currentType = LoadType.None;
		}
		//预处理Load
		private void PreLoad(LoadContainer show)
		{
			//如果栈顶的Load与将要显示的Load不同时，栈顶Load将要隐藏
			if (LoadStack.Count > 0)
			{
				//隐藏将要显示的不同的Load
				SetLoadActive(LoadStack.Peek().ReturnDifferent(show), false);
			}
		}
		//显示Load
		public void ShowLoad(LoadType type, bool isActive = true)
		{
			NGUICamera.eventReceiverMask = DialogLayer;
			// Showing the type already on top does nothing, so repeated calls add no duplicates,
			// though the mask above has already switched to DialogLayer.
			if (LoadStack.Count >= 1 && LoadStack.Peek().type == type)
			{
				return;
			}
			for (int i = 0; i < Loads.Length; i++)
			{
				// Every container with this type is shown and pushed, so two entries of one type
				// push twice.
				if (Loads[i].type == type)
				{
					PreLoad(Loads[i]);
					SetLoadActive(Loads[i], isActive);
					LoadStack.Push(Loads[i]);
				}
			}
			// Called even when no container matched the type.
			MainNGUIController.Instance.OnControllerShowed();
		}

		/// <summary>
		/// Text and callbacks are replaced even when the type is already on top and nothing new is
		/// shown.
		/// </summary>
		public void ShowLoad(LoadType _type, string _text, Action _ok = null, Action _no = null)
		{
			noticeText = _text;
			actionOK = _ok;
			actionNO = _no;
			ShowLoad(_type);
		}

		public void SetRetryTip(bool isActive, string _text = "", Action _ok = null)
		{
			noticeText = _text;
			actionOK = _ok;
			// RetryTip is toggled by type and never enters the stack.
			SetLoadActive(LoadType.RetryTip, isActive);
		}
		//关闭Load
		public void CloseLoad()
		{
			if (LoadStack.Count > 0)
			{
				//隐藏栈顶Load
				LoadContainer loadFront = LoadStack.Pop();
				// Input goes back to the menu or dialog layer only when the stack empties. With
				// [HomePage, X], closing X hides the items X does not share with HomePage, then
				// shows HomePage again.
				if (LoadStack.Count == 0)
				{
					SetLoadActive(loadFront, false);//隐藏Load
					if (MainNGUIController.Instance.CurrentDialogType == GameDialogType.FULLDIALOG)
					{
						NGUICamera.eventReceiverMask = MenuLayer;
					}
					else
						NGUICamera.eventReceiverMask = DialogLayer;
				}
				else
				{
					//隐藏栈顶与栈底不同的Load
					SetLoadActive(loadFront.ReturnDifferent(LoadStack.Peek()), false);
					//显示栈底Load
					SetLoadActive(LoadStack.Peek(), true);
				}
			}
			// Reset even if nothing was popped. CurrentType reads the stack top anyway.
			currentType = LoadType.None;
			MainNGUIController.Instance.OnControllerClosed();
		}

		public void CloseAllLoad()
		{
			// InitLoad hides all containers and replaces the stack, dropping every entry at once.
			InitLoad();
			if (HelpRootController.instance.IsShowing())
			{
				NGUICamera.eventReceiverMask = HelpLayer;
			}
			else if(MainNGUIController.Instance.CurrentDialogType == GameDialogType.FULLDIALOG)
			{
				NGUICamera.eventReceiverMask = MenuLayer;
			}
			else
				NGUICamera.eventReceiverMask = DialogLayer;
		}
		public LoadType CurrentType()
		{
			if (LoadStack.Count > 0)
			{
				// The stored type is only returned when the stack is empty.
				currentType = LoadStack.Peek().type;
			}
			return currentType;
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		//设置Load的显示状态
		public void SetLoadActive(LoadContainer load, bool isActive)
		{
			for (int i = 0; i < load.loadItems.Length; i++)
			{
				// activeInHierarchy is false under an inactive parent, so such items still get
				// SetActive called.
				if (load.loadItems[i].activeInHierarchy != isActive)
				{
					load.loadItems[i].SetActive(isActive);
				}
			}
		}

		public void SetLoadActive(LoadType type, bool isActive)
		{
			if(isActive)
			{
				NGUICamera.eventReceiverMask = DialogLayer;
				currentType = type;
			}
			
			else
			{
				// When hiding, the mask is chosen in order: the help panel, then any stacked
				// panel, then menu for full dialogs, otherwise the dialog layer.
				if (HelpRootController.instance.IsShowing())
				{
					NGUICamera.eventReceiverMask = HelpLayer;
				}
				else if (LoadStack.Count > 0)
				{
					NGUICamera.eventReceiverMask = DialogLayer;
				}
				else if (MainNGUIController.Instance.CurrentDialogType == GameDialogType.FULLDIALOG)
				{
					NGUICamera.eventReceiverMask = MenuLayer;
				}
				else
					NGUICamera.eventReceiverMask = DialogLayer;
				currentType = LoadType.None;
			}
			for (int i = 0; i < Loads.Length; i++)
			{
				if (Loads[i].type == type)
				{
					SetLoadActive(Loads[i], isActive);
				}
			}
		}

		/// <summary>
		/// Reading clears the text, so a second read returns empty.
		/// </summary>
		public string NoticeText { get { string _txt = noticeText; noticeText = string.Empty; return _txt; } set { noticeText = value; } }
		public Texture2D ImgInfo { get { return imageData; } set { imageData = value; } }
		public float UpdateProgress { get { return updateProgress; } set { updateProgress = value; } }
		public Action ActionOK { get { return actionOK; } }
		public Action ActionNO { get { return actionNO; } }

		public void ShowTextTip(string _text)
		{
			textTip.gameObject.SetActive(true);
			textTip.SetTipData(_text);
		}
	}
}
