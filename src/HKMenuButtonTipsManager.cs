/*
 * Queues short hint texts per game module and, on a repeating 30 second coroutine countdown, shows
 * one randomly chosen hint in a bubble next to that module's button. AddTipsByType fills
 * m_moduleTypeDic and starts the countdown. RemoveTipsByType empties it. When CountDown ends it
 * calls ShowTips, which shows a bubble only if CanShowTips passes and then starts the next
 * countdown, so the cycle repeats for as long as any hint remains. A second ShowTips overload
 * shows a bubble at once for a ModelBubbleTipsType, limited by a per-type cooldown of 30 minutes
 * tracked in modelBubbleDic. Both paths load and reuse the same HKMenuButtonTipsLayer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKMenuButtonTipsManager : HKSingletonMonoBehaviour<HKMenuButtonTipsManager> {
	public enum ModelBubbleTipsType{
		None = 0,
		MercenHun = 1,  //佣兵之魂
		GuildShop = 2,  //公会商店
		JingJiChangShop = 3, //竞技场商店
	}
	/// <summary>
	/// Length in seconds of one countdown between automatic hint bubbles.
	/// </summary>
	private const float m_intervalTime = 30f;  //间隔时间
	/// <summary>
	/// Cooldown in seconds (30 minutes) before the same ModelBubbleTipsType bubble may be shown
	/// again.
	/// </summary>
	private const float modelIntervalTime = 1800f; //模块时间
	/// <summary>
	/// Seconds left in the running countdown. A value above zero means a countdown is in progress,
	/// and callers use that to avoid starting another. After a countdown finishes it stays slightly
	/// negative until the next one starts.
	/// </summary>
	private float m_surplusTime = 0f;          //剩余时间

	public HKMenuButtonTipsLayer m_menuButtonTipsLayer;


	/// <summary>
	/// Hint texts keyed by module. RemoveTipsByType drops a key as soon as its list becomes empty,
	/// so every stored list holds at least one text, which ShowTips needs to pick from it.
	/// </summary>
	private Dictionary<HKModuleDefine.moduleType, List<string>> m_moduleTypeDic = new Dictionary<HKModuleDefine.moduleType, List<string>>();

	//左侧按钮列表
	private List<HKModuleDefine.moduleType> tempLeftButtonControls = new List<HKModuleDefine.moduleType>()
	{
		HKModuleDefine.moduleType.FriendsLists,
		HKModuleDefine.moduleType.MoreStrong
	};
	//右侧按钮列表
	private List<HKModuleDefine.moduleType> tempRightButtonControls = new List<HKModuleDefine.moduleType>()
	{
		HKModuleDefine.moduleType.worldMap
	};

	public enum TipsDirection
	{
		None,
		Left,
		Right
	}

	//ModelBubbleDic
	private Dictionary<ModelBubbleTipsType, System.DateTime> modelBubbleDic = new Dictionary<ModelBubbleTipsType, System.DateTime>();


	/// <summary>
	/// 增加一个提示
	/// </summary>
	/// <param name="_moduleType">模块Key</param>
	/// <param name="_des">描述</param>
	public void AddTipsByType(HKModuleDefine.moduleType _moduleType, string _des)
	{
		// Hints for modules that HKModuleOpenDataManager reports as not open are discarded.
		if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(_moduleType))
			return;
		List<string> _list = null;
		if (m_moduleTypeDic.TryGetValue(_moduleType, out _list))
		{
			// The same text is never stored twice for one module.
			if (!_list.Contains(_des))
			{
				_list.Add(_des);
			}
		}
		else
		{
			_list = new List<string>();
			_list.Add(_des);
			m_moduleTypeDic.Add(_moduleType, _list);
		}

		// Starts a countdown only when none is running. Without this check, each added hint would
		// start another parallel countdown.
		if (m_surplusTime <= 0)
		{
			StartCoroutine(CountDown());
		}
	}
	/// <summary>
	/// 清除提示
	/// </summary>
	/// <param name="_moduleType"></param>
	/// <param name="_des"></param>
	public void RemoveTipsByType(HKModuleDefine.moduleType _moduleType, string _des=null)
	{
		List<string> _list = null;
		if (m_moduleTypeDic.TryGetValue(_moduleType, out _list))
		{
			// A null text removes every hint for the module. Otherwise only the matching text is
			// removed.
			if (_des == null)
				m_moduleTypeDic.Remove(_moduleType);
			else
			{
				if (_list.Contains(_des))
				{
					_list.Remove(_des);
					// Removing the key when the list empties keeps ShowTips from picking a module
					// that has no text.
					if (_list.Count == 0)
						m_moduleTypeDic.Remove(_moduleType);
				}
			}
		}
	}


	/// <summary>
	/// 是否可以显示提示
	/// </summary>
	/// <returns></returns>
	private bool CanShowTips()
	{
		// Hints show only while the player is in the city and the joystick panel is open.
		if (!HKApplicationEvent.InCity())
			return false;
		if (!HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().isOpen())  //摇杆面板
			return false;
		return true;
	}


	/// <summary>
	/// 获取提示气泡
	/// </summary>
	public void GetMenuButtonTipsObj()
	{
		if (m_menuButtonTipsLayer == null)
		{
			// The prefab is loaded only while no layer is cached. Later calls reuse the cached
			// layer.
			GameObject _matObj = HKResLoad.GetInstance().Load("MenuButtonTips", true, AssetBundleType.Prefab, "HKUI/Prefab/MenuButtonTips", true) as GameObject;
			_matObj.transform.position = new Vector3(5000, 0, 0);
			m_menuButtonTipsLayer = _matObj.GetComponent<HKMenuButtonTipsLayer>();
		}
	}
		

	/// <summary>
	/// 显示提示
	/// </summary>
	public void ShowTips()
	{
		// Returns at once while a countdown is still running.
		if (m_surplusTime > 0)
			return;
		bool _isShow = CanShowTips();
		if(!_isShow)
		{
			// When hints cannot be shown right now, nothing is displayed and a new countdown is
			// started, so the show is retried 30 seconds later.
			StartCoroutine(CountDown());
			return;
		}
		// Picks a module uniformly at random, then one of its texts at random. With 3 modules,
		// Random.Range(0, 3) gives 0, 1 or 2. The integer overload excludes the upper bound, so
		// the index stays in range.
		HKModuleDefine.moduleType[] _moduleList = m_moduleTypeDic.Keys.ToArray();
		int RanIndex = Random.Range(0, _moduleList.Length);
		HKModuleDefine.moduleType _moduleType = _moduleList[RanIndex];

		string tempDes = string.Empty;
		List<string> tempDesList = m_moduleTypeDic[_moduleType];
		int RanDes = Random.Range(0, tempDesList.Count);
		tempDes = tempDesList[RanDes];

		//MenuButtonTips
		GetMenuButtonTipsObj();
		// The parent window is searched in the same order as the button: the menu window if it
		// holds the module's button, otherwise the active main city window.
		GameObject _parentObj = GetParentObject(_moduleType);
		GameObject _showObj = null;
		switch(_moduleType)
		{
		// The world map button belongs to the main city layer rather than to a menu button, so it
		// is looked up directly there. If the city window is hidden, _showObj stays null.
		case HKModuleDefine.moduleType.worldMap:
			GameObject _cityWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainCity, false);
			if (_cityWindow != null && _cityWindow.activeSelf)
			{
				HKCityMainWindowLayer _cityLayer = _cityWindow.GetComponent<HKCityMainWindowLayer>();
				if (_cityLayer != null)
					_showObj = _cityLayer.m_worldMapButton;
			}
			break;
		default:
			HKMenuButtonControl _temMenu = GetMenuButtonObject(_moduleType);
			// An inactive button gives no target, and null is passed on to the layer.
			if (_temMenu != null && _temMenu.gameObject.activeSelf)
				_showObj = _temMenu.gameObject;
			break;   
		}
			

		// FriendsLists and MoreStrong bubbles point left, worldMap points right, and every other
		// module uses None.
		TipsDirection _Dir = TipsDirection.None;
		if (this.tempLeftButtonControls.Contains(_moduleType))
			_Dir = TipsDirection.Left;
		else if (this.tempRightButtonControls.Contains(_moduleType))
			_Dir = TipsDirection.Right;

		m_menuButtonTipsLayer.ShowTips(_parentObj, _showObj, _Dir, tempDes);

		// Every shown hint starts the next 30 second countdown, which keeps the cycle going.
		StartCoroutine(CountDown());
	}

	/// <summary>
	/// 开始显示提示
	/// </summary>
	public void StartShowTip()
	{
		// Restarts the cycle only if there are hints waiting and no countdown is running.
		if (m_moduleTypeDic.Count > 0 && m_surplusTime <= 0)
			StartCoroutine(CountDown());
	}


	/// <summary>
	/// 倒计时
	/// </summary>
	/// <returns></returns>
	IEnumerator CountDown()
	{
		m_surplusTime = m_intervalTime;
		// Waits one frame per loop and subtracts the scaled Time.deltaTime. The loop ends once the
		// value drops below zero, after roughly 30 seconds of game time.
		while(m_surplusTime>=0)
		{
			yield return 0;
			m_surplusTime -= Time.deltaTime;
		}
		HKDebug.Log("30秒倒计时结束............", "g", "HKDEBUG");
		// With no hints left, the cycle stops here. The next AddTipsByType or StartShowTip call
		// starts it again.
		if (m_moduleTypeDic.Count > 0)
		{
			ShowTips();
		}
	}


	/// <summary>
	/// 获取按钮物体
	/// </summary>
	/// <returns></returns>
	private HKMenuButtonControl GetMenuButtonObject(HKModuleDefine.moduleType _moduleType)
	{
		// The menu window's button dictionary is checked first.
		GameObject _menuWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MenuWindow, false);
		if (_menuWindow != null && _menuWindow.activeSelf)
		{
			HKMenuWindow _btnTemp = _menuWindow.GetComponent<HKMenuWindow>();
			HKMenuButtonControl _btnObj = null;
			if(_btnTemp!=null&&_btnTemp.menuBtnDict.TryGetValue(_moduleType,out _btnObj))
			{
				return _btnObj;
			}
		}
		// Falls back to the main city layer, which only offers the friends list and more-strong
		// buttons. Any other module returns null here.
		GameObject _cityWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainCity, false);
		if (_cityWindow != null && _cityWindow.activeSelf)
		{
			HKCityMainWindowLayer _cityLayer = _cityWindow.GetComponent<HKCityMainWindowLayer>();
			if (_cityLayer != null)
			{
				if (_cityLayer.m_friendsListBtn.moduleType == _moduleType)
					return _cityLayer.m_friendsListBtn;
				else if (_cityLayer.m_moreStrongButton.moduleType == _moduleType)
					return _cityLayer.m_moreStrongButton;
				
			}
		}
		return null;
	}

	//获取父类 
	private GameObject GetParentObject(HKModuleDefine.moduleType _moduleType)
	{
		GameObject _menuWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MenuWindow, false);
		if (_menuWindow != null && _menuWindow.activeSelf)
		{
			HKMenuWindow _btnTemp = _menuWindow.GetComponent<HKMenuWindow>();
			HKMenuButtonControl _btnObj = null;
			if (_btnTemp != null && _btnTemp.menuBtnDict.TryGetValue(_moduleType, out _btnObj))
			{
				// Returns the window itself rather than the button, for use as the bubble's
				// parent.
				return _menuWindow;
			}
		}

		GameObject _cityWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainCity, false);
		if (_cityWindow != null && _cityWindow.activeSelf)
		{
			// The city window is returned whether or not it holds a button for this module.
			return _cityWindow;			
		}

		return null;
	}


	/// <summary>
	/// 按钮显示气泡提示
	/// </summary>
	/// <param name="_modelBubbleTipsType"></param>
	/// <param name="_parentObj"></param>
	/// <param name="_showObj"></param>
	/// <param name="_tipsDirection"></param>
	/// <param name="_tempDes"></param>
	/// <param name="isVerifyCD"></param>
	public void ShowTips(ModelBubbleTipsType _modelBubbleTipsType, GameObject _parentObj, GameObject _showObj, TipsDirection _tipsDirection, string _tempDes, bool isVerifyCD = true)
	{
		// With isVerifyCD false the bubble always shows. With true, VerifyIsShowBubble decides,
		// and that check also records the show time.
		bool _isShow = !isVerifyCD ? true : isVerifyCD && VerifyIsShowBubble(_modelBubbleTipsType);
		if (_isShow)
		{
			GetMenuButtonTipsObj();
			m_menuButtonTipsLayer.ShowTips(_parentObj, _showObj, _tipsDirection, _tempDes);
		}
	}
	/// <summary>
	/// 关闭显示气泡
	/// </summary>
	public void CloseShowTips()
	{
		// Hides the bubble layer if one was ever loaded. Otherwise nothing happens.
		if (null != m_menuButtonTipsLayer)
			m_menuButtonTipsLayer.gameObject.SetActive(false);
	}

	/// <summary>
	/// 判断气泡提示
	/// </summary>
	/// <param name="_modelBubbleTipsType"></param>
	/// <returns></returns>
	public bool VerifyIsShowBubble(ModelBubbleTipsType _modelBubbleTipsType)
	{
		// The None type never shows.
		if (_modelBubbleTipsType == ModelBubbleTipsType.None)
			return false;
		// The first request for a type is always allowed, and it records the current time.
		if(!modelBubbleDic.ContainsKey(_modelBubbleTipsType))
		{
			modelBubbleDic.Add(_modelBubbleTipsType, System.DateTime.Now);
			return true;
		}
		System.DateTime _startTime = modelBubbleDic[_modelBubbleTipsType];
		// A stored time later than now, for example after the device clock is set back, is reset
		// to now and the request is allowed.
		if (_startTime > System.DateTime.Now)
		{
			modelBubbleDic[_modelBubbleTipsType] = System.DateTime.Now;
			return true;
		}
		System.TimeSpan tempClick = System.DateTime.Now - _startTime;
		double tempSeconds = tempClick.TotalSeconds;
		// Allowed only after more than 1800 seconds. Shown at time T, a request at T+1200 s
		// returns false. At T+1860 s it returns true, and T+1860 becomes the new start.
		if(tempSeconds > modelIntervalTime)
		{
			modelBubbleDic[_modelBubbleTipsType] = System.DateTime.Now;
			return true;
		}
		return false;
	}
}
