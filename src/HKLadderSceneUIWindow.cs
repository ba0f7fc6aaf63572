/*
 * Drives the ladder battle screen: it fills a friendly and a rival row of unit slots, runs a
 * pre-fight countdown and a match timer, and spawns units through HKLadderManager. Awake builds
 * five friendly slots and hooks every click handler. OnOpen resets the timer, panel offsets and
 * skill mask, then loads both rows from HKLadderDataManager. countDownStartFight schedules the
 * countdown messages, then sets the shared static HKLadderManager.isStart and starts both the
 * per-second UpdatePassTime loop and the self-rescheduling RivalBorn loop. Each spawned unit gets
 * a death callback that feeds EmployeeDeath, which can end the match with result code 1.
 */
using UnityEngine;
using System;
using LitJson;
using System.Security.Cryptography;
using System.Collections.Generic;

public partial class HKLadderSceneUIWindow : HKUIWindowBase
{
	/// <summary>
	/// The timer flash swaps between these two colors and tells them apart only by the red channel,
	/// so the two red values must stay different.
	/// </summary>
	public static Color normalColor = new Color(199 / 255f, 232 / 255f, 239 / 255f, 1);
    public static Color alterColor = new Color(251 / 255f, 4 / 255f, 26 / 255f, 1);
	#region 组件引用
	//布阵
	public GameObject layoutPrefab;
	public UIGrid layout_Grid;
	public Transform bottomOffset;
    public Transform rightOffset;

    public UISprite pauseIco;
	//时间
	public UILabel sceneTimeLabel;
	//主角信息
	public UISprite playerHeadIco;
	public UILabel playerNameLabel;
	public UILabel playerLevelLabel;
	public UISlider playerHpBar;
	//对手信息
	public UISprite rivalHeadIco;
	public UILabel rivalNameLabel;
	public UILabel rivalLevelLabel;
	public UISlider rivalHpBar;

	public List<HKEmployeeItem> layoutEmployeeList;

	public GameObject rivalLayoutObj;
	public List<HKEmployeeItem> rivalLayoutEmployeeList;

	//对手技能
	public UISprite skillMaskSp;
	public UIButton skillBtn;
	public UILabel skillNameLabel;
	public UISprite skillTip;
	//战斗结果按钮
	public UIButton winBtn;
	public UIButton pingjuBtn;
	public UIButton lossBtn;
	#endregion

	[HideInInspector]
	public HKSpriteL myHero;
	[HideInInspector]
	public HKSpriteL rivalHero;

	/// <summary>
	/// Camera follow target; the Update method moves the ladder camera point to it while
	/// HKLadderManager.AFK is set, and a friendly unit's death callback clears it if that unit was
	/// the target.
	/// </summary>
	private GameObject traceEmployee;//镜头跟随目标员工
	
	float lastIime;//记录上次对手出战状态
	/// <summary>
	/// Seconds left in the match; OnOpen sets it to the configured limit plus one, or to 0 when
	/// there is no limit, and 0 turns the timer off.
	/// </summary>
	public float LiveTime=360;//战斗时间
	
	
	private void Awake()
	{
		rivalLayoutObj.SetActive(false);
		// Each slot is reparented under the grid and has its local position and scale reset so the
		// grid lays it out; repositionNow then rebuilds the layout.
		for (int i = 0; i < 5; i++)
		{
			GameObject _cell = GameObject.Instantiate(layoutPrefab);
			_cell.transform.parent = layout_Grid.transform;
			_cell.transform.localPosition = Vector3.zero;
			_cell.transform.localScale = Vector3.one;
			_cell.SetActive(true);
			
			var _item = _cell.GetComponent<HKEmployeeItem>();
			layoutEmployeeList.Add(_item);
		}
		layout_Grid.repositionNow = true;
		for (int i = 0; i < layoutEmployeeList.Count; i++)
		{
			layoutEmployeeList[i].onItemClick += OnItemClick;
		}
		// Rival slots are not created here; the list is used with whatever entries it already
		// holds.
		for (int i = 0; i < rivalLayoutEmployeeList.Count; i++)
		{
			rivalLayoutEmployeeList[i].onItemClick += OnRivalItemClick;
		}
		EventDelegate.Add(winBtn.onClick,OnBtnClick);
		EventDelegate.Add(lossBtn.onClick,OnBtnClick);
		EventDelegate.Add(pingjuBtn.onClick,OnBtnClick);
		// The skill button shares OnBtnClick, which returns without sending anything for it.
		EventDelegate.Add(skillBtn.onClick,OnBtnClick);

		UIEventListener.Get(playerHeadIco.gameObject).onClick += OnCoreHeadClick;
		UIEventListener.Get(rivalHeadIco.gameObject).onClick += OnCoreHeadClick;
		UIEventListener.Get(skillNameLabel.gameObject).onPress += OnSkillNamePress;
		UIEventListener.Get(pauseIco.gameObject).onClick += OnPauseBtnClick;
	}
    public void OnPauseBtnClick(GameObject go)
    {
        HKEventSystem.getInstance().broadcastEvent(1019, HKModuleDefine.moduleType.sceneName);
    }
	public override void OnOpen()
	{
		base.OnOpen();
		// Example: a limit of 360 gives 361 here, and the call below drops it to 360 and shows
		// "6:00" right away.
		LiveTime = HKGameParam.tianti_limit_time+1;//加1秒延迟
		if (HKGameParam.tianti_limit_time > 0)
		{
			UpdatePassTime();//试试便于1秒内同步时间显示，影响不大
		}
		else
		{
			LiveTime = 0;
		}
		// A limit of zero leaves LiveTime at 0 and hides the label's parent. Otherwise
		// the label's parent stays visible.
		sceneTimeLabel.transform.parent.gameObject.SetActive(LiveTime!=0);
		// OnClose moves these panels to (0,340,0) and (688,0,0); opening puts both back at zero.
		bottomOffset.localPosition = Vector3.zero;
        rightOffset.localPosition = Vector3.zero;

		skillMaskSp.fillAmount = 0;
		skillBtn.collider2D.enabled = true;
		// Slots are refilled on every open, so changes to the layout lists made while the window
		// is closed show up on the next open.
		SetLayoutData();
		SetRivalLayoutData();
	}
	public override void OnClose()
	{
		base.OnClose();
		// Undoes OnOpen: the panels go back to their closed offsets and the match timer stops.
		bottomOffset.localPosition = new Vector3(0,340,0);
        rightOffset.localPosition = new Vector3(688, 0, 0);
		// CancelInvoke and InvokeRepeating name UpdatePassTime by string, so renaming that method
		// silently breaks the timer.
		CancelInvoke("UpdatePassTime");
		skillTip.gameObject.SetActive(false);
		//开放主UI面板
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.MainHeroInfo);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.FightButton);
	}
	private void OnDisable()
	{
	}
	private void Update()
	{
		// HP bars are refreshed only on every fifth frame while the match runs; for example hp 300
		// of hp_max 1200 sets the bar to 0.25.
		if (HKLadderManager.isStart)
		{
			if (Time.frameCount % 5 == 0)
			{
				float _hp = (float)myHero.Data.hp/(float)myHero.Data.hp_max;
				playerHpBar.value = _hp;
				if (rivalHero != null)
				{
					rivalHpBar.value = (float)rivalHero.Data.hp/(float)rivalHero.Data.hp_max;
				}
			}
		}
		if (HKLadderManager.AFK)
		{//视点控制是靠HKLadderManager的cameraPoint对象来驱动的。
			if (traceEmployee != null)
			{
				// Only x is changed, so the camera's height and depth on the camera point stay as
				// they are.
				Transform _point = HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().cameraPoint.transform;
				//偏移焦点
				if (HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().friendlyCore != null && traceEmployee == HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().friendlyCore.gameObject)
				{
					// The friendly core is framed 8 units to its left and the rival core 8 units
					// to its right; any other unit is centred.
					_point.position = new Vector3(traceEmployee.transform.position.x-8,_point.position.y,_point.position.z);
				}
				else if (HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().rivalCore != null && traceEmployee == HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().rivalCore.gameObject)
				{
					_point.position = new Vector3(traceEmployee.transform.position.x+8,_point.position.y,_point.position.z);
				}
				else
				{
					_point.position = new Vector3(traceEmployee.transform.position.x,_point.position.y,_point.position.z);
				}
			}
		}
	}
	private void OnSkillNamePress(GameObject go,bool isPress)
	{
		skillTip.gameObject.SetActive(isPress);
	}
	public void setPlayerData(HKSpriteL _myHero)
	{
		myHero = _myHero;
		playerNameLabel.text = myHero.Data.m_name_i18n;
		playerLevelLabel.text = "[c7e8ef]"+myHero.Data.level+"[-]";
		playerHpBar.value = 1;
	}
	public void setRivalData(HKSpriteL _rivalHero)
	{
		rivalHero = _rivalHero;
		rivalNameLabel.text = rivalHero.Data.m_name_i18n;
		rivalLevelLabel.text = "[c7e8ef]"+rivalHero.Data.level+"[-]";
		rivalHpBar.value = 1;
	}
	/// <summary>
	/// Either portrait turns on camera following; if that side has no core, the current follow
	/// target is kept.
	/// </summary>
	public void OnCoreHeadClick(GameObject go)
	{
		//第一次手动点击后进入自动跟随
		HKLadderManager.AFK = true;
		if (go == playerHeadIco.gameObject)
		{
			if (HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().friendlyCore != null)
			{
				traceEmployee = HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().friendlyCore.gameObject;
			}
		}
		else if (go == rivalHeadIco.gameObject)
		{
			if (HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().rivalCore != null)
			{
				traceEmployee = HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().rivalCore.gameObject;
			}
		}
	}
	/// <summary>
	/// 开始战斗
	/// </summary>
	public void countDownStartFight()
	{
		// Messages for 3, 2 and 1 fire at 0.5, 1.5 and 2.5 seconds; the fight itself starts at 3.5
		// seconds.
		vp_Timer.In(0.5f,delegate{HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("战斗倒计时{0}秒",3),false);});
		vp_Timer.In(1.5f,delegate{HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("战斗倒计时{0}秒",2),false);});
		vp_Timer.In(2.5f,delegate{HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("战斗倒计时{0}秒",1),false);});
		vp_Timer.In(3.5f,delegate
		           {
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("开战",false);
			// Every UISprite under the skill button is tinted white as the fight begins.
			List<UISprite> _maskSps = NGUITools.FindInChildren<UISprite>(skillBtn.gameObject);
			for (int i = 0; i < _maskSps.Count; i++)
			{
				_maskSps[i].color = Color.white;
			}
			countDownStart();
		});
	}
	private void countDownStart()
	{
		// Cancelling first keeps only one repeating UpdatePassTime running even if the start runs
		// more than once.
		CancelInvoke("UpdatePassTime");
		HKLadderManager.isStart = true;
		if (!HKLadderManager.isTest)
		{
			RivalBorn();
		}
		// In test mode the rival spawn loop is not started. The timer starts only with a time
		// limit, and its first tick comes one second after the fight begins.
		if (LiveTime > 0)
		{
			//计算时间逻辑
			InvokeRepeating("UpdatePassTime",1,1);//.改为开局1秒后开始，不抢先显示时间
		}
	}
	private void UpdatePassTime()
	{
		// Each call takes one second off. Example: 125 gives minutes 2 and seconds RoundToInt(125
		// - 120) = 5, shown as "2:05".
		LiveTime--;
		int _timemin = (int)LiveTime/60;
		int _timess =  Mathf.RoundToInt(LiveTime-_timemin*60);
		// The clamp matters only for a fractional value: 59.6 gives minutes 0 and RoundToInt(59.6)
		// = 60, which would show as "0:60".
		if(_timess>=60){_timess=59;}//不可能发生的情况
		if(! sceneTimeLabel.gameObject.activeSelf)sceneTimeLabel.gameObject.SetActive(true);
        if (_timess < 10)
        {
            sceneTimeLabel.text = _timemin + ":0" + _timess;
        }
        else
        {
            sceneTimeLabel.text = _timemin + ":"+_timess;
        }
		//倒计时30秒提示
		if(LiveTime<30)
		{
			//计时的字颜色红色与常规色交替闪烁
			if(sceneTimeLabel.color.r == normalColor.r)
			{
				// Under 30 seconds the color flips on each tick, for example red at 29 and normal
				// at 28.
				sceneTimeLabel.color = alterColor;
			}
			else
			{
				sceneTimeLabel.color = normalColor;
			}
		}
		// The exact test against 0 is met when counting down one by one from a whole-number limit.
		if (LiveTime == 0)
		{
			// Time-out sends result 1, the same code the draw button sends, then stops the match
			// flag, the monster AI flag and this timer.
			HKRequestManager.getInstance().SendLadderFightResult(1);
			HKLadderManager.isStart = false;
			HKAi_Behavior.MonsterAi = false;
			CancelInvoke("UpdatePassTime");
		}
	}
	//对手会每隔若干时间出现一个新的员工，根据其属国排序一个一个按顺序创建
	public void RivalBorn()//每隔若干时间执行一次。检测是否有布阵，此方法会一直运行
	{
		// Each pass reschedules itself through DelayExecute, except when the match is not running,
		// when the rival layout list is empty, or when group 3 has nothing left, which ends the
		// loop.
		if(!HKLadderManager.isStart)
		{
			return;
		}
		List<HKEmployeeVo> _bornList = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().rivalEmployeeLayoutList;
		// EmployeeDeath removes dead rivals from this list, so it empties as the rival side is
		// wiped out.
		if (_bornList.Count == 0)
		{//布阵布完了
			return;
		}
		// When the rival side already has the maximum number of units out, the loop only waits one
		// tianti_interval and tries again.
		if(HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().rivalEmployeeNum >= HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().maxEmployeeNum)
		{
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(HKGameParam.tianti_interval,RivalBorn);
			return;
		}
		List<HKEmployeeVo> _bornAsyncDataList= new List<HKEmployeeVo>();
		
		// CurrFightGroup acts as a phase. Group 1 sends all of RivalGroupA once no rival units are
		// left and moves to phase 3. Group 2 does the same with RivalGroupB and moves to phase 1.
		// Group 3 sends one RivalGroupC unit per pass.
		if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().CurrFightGroup == 1)
		{
			if (HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().rivalEmployeeNum ==0)
			{//保证同时出战1,2时，列表中出战组员继续出战
				if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().RivalGroupA.Count != 0)
				{
					for (int i = 0, max = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().RivalGroupA.Count; i < max; i++)
					{
						_bornAsyncDataList.Add(HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().RivalGroupA[i]);
					}
					HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().CurrFightGroup = 3;
				}
			}
			else
			{
				// In phase 1 with rival units still alive, the retry comes after a fixed 1 second
				// rather than tianti_interval.
				HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1,RivalBorn);
				return;
			}
		}
		else if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().CurrFightGroup == 2)
		{
			// Phase 2 waits until every rival unit is gone before sending group B.
			if (HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().rivalEmployeeNum != 0)
			{//2队自动出战第一个人
				HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(HKGameParam.tianti_interval,RivalBorn);
				return;
			}
			// Group A and B entries stay in their lists; their slots are already marked fighting,
			// so OnRivalItemClick will not spawn them a second time.
			if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().RivalGroupB.Count != 0)
			{
				for (int i = 0, max = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().RivalGroupB.Count; i < max; i++)
				{
					_bornAsyncDataList.Add(HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().RivalGroupB[i]);
				}
				HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().CurrFightGroup = 1;
			}
			else
			{//只剩C组的情况，调到C组开始操作
				// With group B empty, the phase jumps to 1 if group A still has members, otherwise
				// to 3, and the recursive call handles that phase at once in this same pass.
				HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().CurrFightGroup = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().RivalGroupA.Count != 0 ? 1 : 3;
				RivalBorn();
				return;
			}
		}
		else if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().CurrFightGroup == 3)
		{
			//正常来说3队阶段随时都有成员加入,（不必区分属性）
			if (HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().rivalEmployeeNum < HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().maxEmployeeNum)
			{
				if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().RivalGroupC.Count != 0)
				{//再战阶段每次刷一个
					// Group C is used as a queue: its head is taken and removed, one unit per
					// pass.
					_bornAsyncDataList.Add(HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().RivalGroupC[0]);
					HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().RivalGroupC.RemoveAt(0);
				}
				else
				{//已经布阵完毕，AI会产生相关对战操作
					// Returning here without scheduling ends the spawn loop for the rest of the
					// match.
					return;
				}
			}
		}
		
		//Rival出战相应的员工
		for (int i = 0; i < rivalLayoutEmployeeList.Count; i++)
		{//队名顺序乱没有关系，因为出战列表中的元素都是按队伍顺序布阵的
			// A slot is spawned when its data is == to one of the chosen entries; the break stops
			// at the first match for that slot.
			for (int j = 0; j < _bornAsyncDataList.Count; j++)
			{
				if (rivalLayoutEmployeeList[i].data == _bornAsyncDataList[j])
				{
					OnRivalItemClick(rivalLayoutEmployeeList[i]);
					break;
				}
			}
		}
		// A CurrFightGroup value other than 1, 2 or 3 adds nothing, and the loop simply runs again
		// after the interval.
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(HKGameParam.tianti_interval,RivalBorn);
	}
	//添加对战出场员工需求：
	//判断对方出阵数量是否已经满，如果满，需要删除一个后，重新填充，然后服务器通知结果(考虑同屏同步的问题)
	//某组的同队优先级大于该组已死队伍，优先级大于不同队的非该组已死队伍
	public void EmployeeDeath(HKSpriteDefine.HKSpritePower power,HKEmployeeVo deathVo)
	{//对己放核心死亡不做处理只关心队伍的死亡
		// Called from the death callbacks set up in OnItemClick and OnRivalItemClick, once per
		// dead unit.
		if (power == HKSpriteDefine.HKSpritePower.Enemy)
		{
			if (deathVo != null)
			{
				// Taking the dead rival out of the layout list is what lets RivalBorn and the draw
				// check below see that the rival side is finished.
				if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().rivalEmployeeLayoutList.Contains(deathVo))
				{
					HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().rivalEmployeeLayoutList.Remove(deathVo);
				}
				//只对敌方主角技能释放条件转移，此处不可见位置需要加优先级判定
				if (HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().rivalSkillReady && HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().RivalGroupA.Contains(deathVo))
				{
					RivalSkill();
				}
			}
		}
		else if (power == HKSpriteDefine.HKSpritePower.Friendly)
		{//自己人的话取消占位符禁用
			// A friendly death brings the count below the maximum, so the lock EmployeeBorn put on
			// idle, living slots is lifted.
			if (HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().friendlyEmployeeNum < HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().maxEmployeeNum)
			{
				foreach (var item in layoutEmployeeList)
				{
					if (item.isFighting == false && item.isDeath ==false)
					{//没有然后死亡，就取消禁用
						item.ShowForbiddenMask(false);
					}
				}
			}
		}

		// The draw check applies only when no rival is left to send, none are on the field and no
		// friendly unit is on the field. It still counts as a win if a friendly slot holds data
		// and is not dead.
		bool _isCanWin = true;
		if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().rivalEmployeeLayoutList.Count == 0 && HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().rivalEmployeeNum == 0 && HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().friendlyEmployeeNum == 0)
		{
			//已经派出一组，但是不排除里面员工死亡的情况
			_isCanWin = false;
			for (int i = 0; i < layoutEmployeeList.Count; i++)
			{
				if (layoutEmployeeList[i].data !=null && !layoutEmployeeList[i].isDeath)
				{//布阵里面的敌我双方同时销毁时才会平局
					_isCanWin = true;
					break;
				}
			}
		}
		if (!_isCanWin)
		{
			// With no friendly reserves left the match ends with result 1 and the cores are
			// unloaded.
			HKRequestManager.getInstance().SendLadderFightResult(1);
			HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().UnLoadCore();
		}
	}
	//之后需要做出场的队伍处理
	//友方员工士气值大于6除了战吼技能，普攻不加士气(同屏)
	//对手选出战的利好条件 ： 士气值大于6 对手士气值最低 队伍里有同队的优先 核心组优先（4队，4队之间排序的问题）
	//还是优先出同队(但是不同队会有特性卡，士气可能优于同队队伍)，如果士气到上限就随机选一个队伍出阵  ，无限随机 核心组不会轻易出现
	//对手出阵走的布阵列表，出场由当前队伍和士气值控制，会添加AI技能 终止技能按钮
	public void EmployeeBorn(HKSpriteDefine.HKSpritePower power,HKEmployeeVo bornVo)
	{
		// Enemy spawns need no handling here.
		if (power == HKSpriteDefine.HKSpritePower.Enemy)
		{
		}
		else if (power == HKSpriteDefine.HKSpritePower.Friendly)
		{
			//已经有员工出战之后禁用自动跟随
			HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().AutoFollow = false;
			//2个人出战立刻释放对战技能(所有技能发生这个时候 限制释放的时候 闪亮显示---战斗开始之前就亮)
			if (bornVo.isBest && HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().friendlyEmployeeNum == 2)
			{//添加最训练最佳员工立刻释放士气技能，服务器已经扣除士气
				// When a best employee comes out as the second friendly unit, RivalSkill is
				// called, which uses up the once-per-match skill.
				RivalSkill();
			}
			// At the cap every idle, living slot is locked; OnItemClick then refuses those slots
			// with the cap message until EmployeeDeath unlocks them.
			if (HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().friendlyEmployeeNum >= HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().maxEmployeeNum)
			{
				foreach (var item in layoutEmployeeList)
				{
					if (item.isFighting == false && item.isDeath ==false)
					{//没有出战且没有然后死亡，添加禁用效果
						item.ShowForbiddenMask(true);
					}
				}	
			}
		}
	}
	/// <summary>
	/// 士气技能(每场只一次): 记下已用过, 之后不再触发, 技能按钮盖上遮罩并不可点
	/// </summary>
	private void RivalSkill()
	{
		// Because rivalSkillReady is cleared on first use, later calls return at once; the button
		// stays fully masked and unclickable until OnOpen resets the mask and collider.
		HKLadderManager manager = HKSingletonMonoBehaviour<HKLadderManager>.GetInstance();
		if (!manager.rivalSkillReady)
		{
			return;
		}
		manager.rivalSkillReady = false;
		skillMaskSp.fillAmount = 1;
		skillBtn.collider2D.enabled = false;
	}
	private void OnItemClick(BaseListItem _baseItem)
	{
		// Guards run in order: match not started, empty slot, cooldown, locked slot, then an
		// already-fighting slot, which only moves the camera onto that unit.
		var _item = _baseItem as HKEmployeeItem;
		if (!HKLadderManager.isStart)
		{
			return;
		}
		if (_item.data == null)
		{
			return;
		}
		if (_item.isCD)
		{
			return;
		}
		if (_item.isForbidden)
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("同时出场的战斗单位不能超过{0}个，请稍后再试。",HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().maxEmployeeNum),false);
			return;
		}
		if (_item.isFighting)
		{
			HKDebug.Log("已经出战过了.","g","HKDEBUG");
			// The live unit is found by the localId stored when it spawned; if none is found, the
			// camera is left as it is.
			HKSpriteL _up =  HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(_item.localId);
			if (_up != null)
			{
				traceEmployee = _up.gameObject;
				HKLadderManager.AFK = true;//启动自动跟随镜头
			}
			return;
		}
		// The slot is marked before spawning, so a repeat click goes to the camera branch above.
		_item.isFighting = true;
		HKDebug.Log("EmployeeClick"+_item.name,"g","HKDEBUG");

		//开始
		if (_item.data.type == EmployeeType.Mercen)
		{
			// Friendly units spawn at friendBornPoint and head for rivalCorePoint. The callback
			// reads _item.spriteL, which is set right after creation, to drop the camera target,
			// then marks the slot dead and reports to EmployeeDeath.
			HKMercenL _mercen=HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().CreateMercen(_item.data.mercenData,HKSpriteDefine.HKSpritePower.Friendly,HKLadderManager.friendBornPoint
             ,HKLadderManager.rivalCorePoint,(()=>
             {
                 if(traceEmployee == _item.spriteL.gameObject)
                 {
                     traceEmployee = null;
                 }
                 _item.spriteL = null;
                 _item.SetDeathState(true);
                 EmployeeDeath(HKSpriteDefine.HKSpritePower.Friendly,_item.data);
             }));
			_item.localId = _mercen.LocalId;
			_item.spriteL = _mercen;
			// The unit is followed only while AutoFollow is still true, which is before the first
			// friendly spawn clears it.
			if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().AutoFollow)
			{
				traceEmployee = _mercen.gameObject;
			}
			EmployeeBorn(HKSpriteDefine.HKSpritePower.Friendly,_item.data);
			HKLadderManager.AFK = true;//启动自动跟随镜头
		}
        else if (_item.data.type == EmployeeType.Hero)
        {
            HKPlayerL _hero = HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().CreatePlayer(_item.data.playerData, HKSpriteDefine.HKSpritePower.Friendly, HKLadderManager.friendBornPoint, HKLadderManager.rivalCorePoint,
                (() =>
                {
                    if (traceEmployee == _item.spriteL.gameObject)
                    {
                        traceEmployee = null;
                    }
                    _item.spriteL = null;
                    _item.SetDeathState(true);
                    EmployeeDeath(HKSpriteDefine.HKSpritePower.Friendly, _item.data);
                }));
            _item.localId = _hero.LocalId;
            _item.spriteL = _hero;
            if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().AutoFollow)
            {
                traceEmployee = _hero.gameObject;
            }
			EmployeeBorn(HKSpriteDefine.HKSpritePower.Friendly, _item.data);
            HKLadderManager.AFK = true;//启动自动跟随镜头
        }
        else if (_item.data.type == EmployeeType.Turned)
        {
            HKPlayerL _hero = HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().CreateTurned(_item.data.playerData, (HKSpriteDefine.HKPlayerState)_item.data.turnedData.turned_type, HKSpriteDefine.HKSpritePower.Friendly, HKLadderManager.friendBornPoint, HKLadderManager.rivalCorePoint,
                (() =>
                {
                    if (traceEmployee == _item.spriteL.gameObject)
                    {
                        traceEmployee = null;
                    }
                    _item.spriteL = null;
                    _item.SetDeathState(true);
                    EmployeeDeath(HKSpriteDefine.HKSpritePower.Friendly, _item.data);
                }));
            _item.localId = _hero.LocalId;
            _item.spriteL = _hero;
            if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().AutoFollow)
            {
                traceEmployee = _hero.gameObject;
            }
            EmployeeBorn(HKSpriteDefine.HKSpritePower.Friendly, _item.data);
            HKLadderManager.AFK = true;//启动自动跟随镜头
        }

        // The clicked slot is now fighting, so it is skipped; every other filled, idle slot starts
        // its cooldown.
        for (int i = 0; i < layoutEmployeeList.Count; i++)
        {//判断除本身外的其他员工item
            if (layoutEmployeeList[i].data != null && !layoutEmployeeList[i].isFighting)
            {
                layoutEmployeeList[i].ShowCDEffect();
            }
        }
		
	}
	private void OnRivalItemClick(BaseListItem _baseItem)
	{
		var _item = _baseItem as HKEmployeeItem;
		// Rival spawns skip the start, cooldown and lock checks, because RivalBorn decides when
		// they come out.
		if (_item.data == null)
		{
			return;
		}
		if (_item.isFighting)
		{
			HKDebug.Log("已经出战过了.","g","HKDEBUG");
			return;
		}
		// Marking the slot fighting is what stops RivalBorn from spawning the same group A or B
		// entry twice.
		_item.isFighting = true;
		if (_item.data.type == EmployeeType.Mercen)
		{
			HKMercenBaseData _md = new HKMercenBaseData();
			_md = _item.data.mercenData;
			// Rival units start at rivalBornPoint and head for friendlyCorePoint; their death
			// callback leaves the camera target alone.
			HKMercenL _mercen=HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().CreateMercen(_md,HKSpriteDefine.HKSpritePower.Enemy,HKLadderManager.rivalBornPoint,HKLadderManager.friendlyCorePoint,(()=>
                                                                                                                                                         {
                _item.spriteL = null;
                _item.SetDeathState(true);
                EmployeeDeath(HKSpriteDefine.HKSpritePower.Enemy,_item.data);
           }));
			_item.localId = _mercen.LocalId;
			_item.spriteL = _mercen;
			EmployeeBorn(HKSpriteDefine.HKSpritePower.Enemy,_item.data);
		}
        else if (_item.data.type == EmployeeType.Hero)
        {
            HKPlayerL _hero = HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().CreatePlayer(_item.data.playerData, HKSpriteDefine.HKSpritePower.Enemy, HKLadderManager.rivalBornPoint, HKLadderManager.friendlyCorePoint, (() =>
            {
                _item.spriteL = null;
                _item.SetDeathState(true);
                EmployeeDeath(HKSpriteDefine.HKSpritePower.Enemy, _item.data);
            }));
            _item.localId = _hero.LocalId;
            _item.spriteL = _hero;
            EmployeeBorn(HKSpriteDefine.HKSpritePower.Enemy, _item.data);
        }
        else if (_item.data.type == EmployeeType.Turned)
        {
            HKPlayerL _hero = HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().CreateTurned(_item.data.playerData, (HKSpriteDefine.HKPlayerState)_item.data.turnedData.turned_type, HKSpriteDefine.HKSpritePower.Enemy, HKLadderManager.rivalBornPoint, HKLadderManager.friendlyCorePoint, (() =>
            {
                _item.spriteL = null;
                _item.SetDeathState(true);
                EmployeeDeath(HKSpriteDefine.HKSpritePower.Enemy, _item.data);
            }));
            _item.localId = _hero.LocalId;
            _item.spriteL = _hero;
            EmployeeBorn(HKSpriteDefine.HKSpritePower.Enemy, _item.data);
        }
	}
	public void SetLayoutData()
	{
		// Slot i shows entry i; slots past the end of the list are cleared with null, and entries
		// beyond the slot count are not shown.
		List<HKEmployeeVo> data = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().employeeLayoutList;
		for (int i = 0; i < layoutEmployeeList.Count; i++)
		{
			HKEmployeeItem _item = layoutEmployeeList[i];
			if (i < data.Count)
			{
				HKEmployeeVo _voE = data[i];
				if (_voE.type == EmployeeType.Hero)
				{//佣兵没有职业，干脆显示英雄像
					string headIconName = HKIconDefine.getHeadIconByOcc(_voE.playerData.occupation);
                    _item.headIcon.gameObject.SetActive(true);
                    // Hero slots get an occupation head icon sized 89 by 100 before SetData runs;
                    // other types keep whatever SetData shows.
                    _item.headIcon.width = 89;
					_item.headIcon.height = 100;
                    HKIconManager.SetImage(_item.headIcon, HKAtlasDefine.COMMON_ICON, headIconName);
				}
				_item.SetData(_voE);
			}
			else
			{
				_item.SetData(null);
			}
		}
	}
	public void SetRivalLayoutData()
	{
		List<HKEmployeeVo> data = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().rivalEmployeeLayoutList;
		for (int i = 0; i < rivalLayoutEmployeeList.Count; i++)
		{
			HKEmployeeItem _item = rivalLayoutEmployeeList[i];
			if (i < data.Count)
			{
				HKEmployeeVo _voE = data[i];
				if (_voE.type == EmployeeType.Hero)
				{//佣兵没有职业，干脆显示英雄像
					string headIconName = HKIconDefine.getHeadIconByOcc(_voE.playerData.occupation);
                    _item.headIcon.gameObject.SetActive(true);
                    _item.headIcon.width = 89;
					_item.headIcon.height = 100;
                    HKIconManager.SetImage(_item.headIcon, HKAtlasDefine.COMMON_ICON, headIconName);
				}
				_item.SetData(_voE);
			}
			else
			{
				_item.SetData(null);
			}
		}
	}

	private void OnBtnClick()
	{
		UIButton _btn = UIButton.current;
		// Result codes sent to the server: 2 for the win button, 0 for loss, 1 for draw.
		if (_btn == winBtn)
		{
			HKRequestManager.getInstance().SendLadderFightResult(2);
		}
		else if (_btn == lossBtn)
		{
			HKRequestManager.getInstance().SendLadderFightResult(0);
		}
		else if (_btn == pingjuBtn)
		{
			HKRequestManager.getInstance().SendLadderFightResult(1);//和局
		}
		else if (_btn == skillBtn)
		{
			return;
		}
	}
}
