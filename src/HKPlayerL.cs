/*
 * Runtime logic for a character built on HKSpriteL. It loads the character's spells by occupation,
 * or from a fixed id set in PVP robot mode, and adds each spell's link spell. It plays spells
 * pushed by server message 100902, holding one back as the "next spell" when the current spell's
 * priority is not lower. It also swaps the character for a cloned transformed model and back, runs
 * main-city navigation through added move-command components, and shows equipment effects
 * (strengthen, gem, wing, fashion, default) on the world model and optionally on a UI copy. Attack
 * results are batched, grouped by spell and target, and sent to the server; Init must run first
 * because it builds the spell set and the bind-point dictionaries the effect methods read.
 */
using UnityEngine;
using System.Collections.Generic;
using PigeonCoopToolkit.AllTheTags;
using System.Linq;

/// <summary>
/// 玩家通用类(主角、佣兵、怪物等)
/// </summary>
public class HKPlayerL : HKSpriteL, HKISpellByNet {
	/// <summary>
	/// 时装(武器)
	/// </summary>
	public HKItemDataL FashionWeapon;
	/// <summary>
	/// 时装(衣服)
	/// </summary>
	public HKItemDataL FashionCoat;
	/// <summary>
	/// 翅膀
	/// </summary>
	public HKItemDataL FashionWing;
	/// <summary>
	/// 旧的状态
	/// </summary>
	public HKSpriteDefine.HKPlayerState oldOcc;
	/// <summary>
	/// 当前攻击技能id
	/// 一般情况下,此id用于记录玩家技能方面的id,而HKPlayerL的数据只为技能释放做辅助功能
	/// </summary>
	protected int spellNextIdByServer = -1;
	/// <summary>
	/// 下个攻击的目标ID
	/// </summary>
	protected string targetIdByServer;
	/// <summary>
	/// 所选择的角度(技能释放后，玩家的朝向进行选择后的)
	/// </summary>
	protected float selfDefaultAngle;
	/// <summary>
	/// 技能列表
	/// 键:技能id 
	/// 值:该技能的等级
	/// </summary>
	public Dictionary<int, int> playerSkillItems;
	/// <summary>
	/// 是否还有下个招式记录
	/// </summary>
	public bool isHaveNextSpell = false;
	/// <summary>
	/// 附带的佣兵列表
	/// </summary>
	public Dictionary<string, HKMercenL> mercenLs = new Dictionary<string, HKMercenL>();
	/// <summary>
	/// 机器人防数次释放状态
	/// 机器人在创世纪中.使用大招之后.需要一定的cd时间。
	/// </summary>
	public Dictionary<HKSpriteDefine.HKPlayerState, int> RobotTurnedStates = new Dictionary<HKSpriteDefine.HKPlayerState, int>();
	/// <summary>
	/// 当前的状态
	/// </summary>
	public HKSpriteDefine.HKPlayerState currentPlayerState = HKSpriteDefine.HKPlayerState.None;
	/// <summary>
	/// 玩家自己的状态
	/// </summary>
	public HKSpriteDefine.HKPlayerState playerState = HKSpriteDefine.HKPlayerState.None;
	/// <summary>
	/// 当前主角的逻辑类
	/// </summary>
	public HKPlayerL humanPlayerL;
	/// <summary>
	/// 是否是PVP的机器人
	/// </summary>
	bool pvpRobot = false;
	public Range DefaultSprintRange = new Range(3, 9);
	public float DefaultAttackAngle = 360;
	public float DefaultAttackDistance = 3;

	/// <summary>
	/// 是否是影分身角色
	/// </summary>
	public bool isShadow = false;

	/// <summary>
	/// pvp时机器人的所有技能ids
	/// </summary>
	public Dictionary<int, int> robotAllSpllsIds = new Dictionary<int, int>();
	/// <summary>
	/// 装备逻辑特效的字典
	/// </summary>
	public Dictionary<string, List<GameObject>> EquipmentFxDictionary = new Dictionary<string, List<GameObject>>();
	/// <summary>
	/// 装备特效的池列表
	/// </summary>
	public List<GameObject> equipEffectList = new List<GameObject>();
	/// <summary>
	/// 默认显示装备特效的池列表
	/// </summary>
	public List<GameObject> defaultEffectList = new List<GameObject>();
	/// <summary>
	/// 导航到指定位置
	/// </summary>
	public bool m_navToTarget = false;
	/// <summary>
	/// 记录的当前位置
	/// </summary>
	public Vector3 m_targetPosition = Vector3.zero;
	/// <summary>
	/// 绑定的特效对象
	/// </summary>
	public Dictionary<string, GameObject> effectBindGameobjects = new Dictionary<string, GameObject>();
	/// <summary>
	/// 跟随类的佣兵
	/// </summary>
	public HKMercenL followMercenL;

	public GameObject Wing;

	/// <summary>
	/// 经脉的称号id
	/// </summary>
	public int TitleId = -1;

	/// <summary>
	/// 行会的名字
	/// </summary>
	public string GuildName = string.Empty;

	/// <summary>
	/// Filled by PushAttackMessagePackage, grouped by ParseAttackPackage and emptied by
	/// SendAttackPackagesToServer only after a non-empty batch is sent; the mercenary list below
	/// follows the same cycle with its own push and send methods.
	/// </summary>
	public List<HKAttackParams> heroAttackPackageList = new List<HKAttackParams>();
	public List<HKAttackParams> mercenAttackPackageList = new List<HKAttackParams>();
	/// <summary>
	/// 技能释放的记录表 横轴:技能Id 纵轴释放时间
	/// </summary>
	public Dictionary<int, float> spellPlayIntervalDic = new Dictionary<int, float>();
	public bool isInMainCity = false;

	public bool isShowModel = true;
	#region 属性
	/// <summary>
	/// 服务器的技能ID记录
	/// </summary>
	public int SpellNextIdByServer {
		get {
			return this.spellNextIdByServer;
		}
		set { 
			this.spellNextIdByServer = value;
		}
	}

	/// <summary>
	/// 服务器的目标ID记录
	/// </summary>
	public string TargetIdByServer {
		get {
			return this.targetIdByServer;
		}
		set {
			this.targetIdByServer = value;
		}
	}

	/// <summary>
	/// 自身的角度记录
	/// </summary>
	public float SelfAngleY {
		get {
			return this.selfDefaultAngle;
		}
		set {
			this.selfDefaultAngle = value;
		}
	}

	/// <summary>
	/// Starts at 1; PlayerSpellByServerNotifiton writes the server's skill level here before
	/// playing, and PlaySpellByServerTarget copies it onto the spell it started, so the order of
	/// those two steps matters.
	/// </summary>
	private int nextSpellLevelByServer = 1;
	/// <summary>
	/// 服务器的技能等级
	/// </summary>
	public int NextSpellLevelByServer {
		get {
			return this.nextSpellLevelByServer;
		}
		set {
			this.nextSpellLevelByServer = value;
		}
	}

	/// <summary>
	/// 是否PVP机器人
	/// </summary>
	public bool PVPRobot {
		get {
			return pvpRobot;
		}
		set {
			// Every assignment, even to the same value, unloads all spells and rebuilds the spell
			// set from scratch, so setting this is also how spells get (re)loaded; Init does it
			// with false.
			pvpRobot = value;
			
			// Runs before playerSkillItems is replaced, so spells installed under the previous
			// mode are unloaded before the new set is installed.
			UnloadAllSpell();
			
			////所有的技能内容:包括连携技能
			Dictionary<int, int> allSkillIds = new Dictionary<int, int>();
			
			// Robot mode builds the spell list from robotAllSpllsIds, which must be filled before
			// this setter runs; BindLogicScript copies those ids into a new turned character
			// before it sets this property.
			if(pvpRobot){
				HKSpellLocalData localData;
				Dictionary<int, int> AddDic = new Dictionary<int, int>();
				foreach (KeyValuePair<int, int> item in this.robotAllSpllsIds) {
					localData = HKSingletonMonoBehaviour<HKSpellLocalDataManager>.GetInstance().GetSpellLocalDataById(item.Key);
					// A link spell is added only when it is set (not -1) and not already listed or
					// pending, so each is added once at level 1; e.g. ids {101:3} where 101 links
					// to 201 become {101:3, 201:1}.
					if (localData.linkSpellId != -1 && !this.robotAllSpllsIds.ContainsKey(localData.linkSpellId) && !AddDic.ContainsKey(localData.linkSpellId)) {
						AddDic.Add(localData.linkSpellId, 1);
					}					
				}

				if (AddDic.Count > 0) {
					// Link ids are collected in AddDic and merged after the loop because the
					// dictionary being enumerated cannot be changed during the foreach.
					this.robotAllSpllsIds.AddRange(AddDic);
				}
				
				// The occupation-based lookup is limited to the robot's id set; playerState must
				// already hold the right occupation here.
				playerSkillItems = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellListByOccInIds(this.playerState, this.robotAllSpllsIds);
				
				this.data.spell_link_odds = 1f;
			}else {
				// Normal mode takes every spell for the current playerState, with the levels the
				// data manager returns.
				playerSkillItems = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellListByOcc(this.playerState);
				
				//技能ID组合.
				allSkillIds = playerSkillItems;
				//技能存在的情况下，再获取连携技能的信息
				if (playerSkillItems.Count > 0) {
					HKSpellLocalData localData;
					Dictionary<int, int> AddDic = new Dictionary<int, int>();
					foreach (KeyValuePair<int, int> item in this.playerSkillItems) {
						localData = HKSingletonMonoBehaviour<HKSpellLocalDataManager>.GetInstance().GetSpellLocalDataById(item.Key);
						if (localData.linkSpellId != -1 && !playerSkillItems.ContainsKey(localData.linkSpellId) && !AddDic.ContainsKey(localData.linkSpellId)) {
							AddDic.Add(localData.linkSpellId, 1);
						}					
					}

					// allSkillIds refers to the same dictionary object as playerSkillItems, so the
					// link ids gathered below land in the collection that the install loop and
					// PlaySpell both read.
					allSkillIds.AddRange(AddDic);
			
					playerSkillItems.AddRange(AddDic);

				}
			}
			
			// Normal-attack ids are derived only from a non-empty skill set; with no skills,
			// normalAttackSpellIds keeps its previous contents.
			if(allSkillIds.Count>0)
			{
				//取得普通攻击(判定表里面没有id用)
				this.normalAttackSpellIds = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetNormalSpellByIds(allSkillIds);
			}
			
			// Each spell is learned and installed at its recorded level; link spells added above
			// install at level 1.
			foreach (KeyValuePair<int, int> item in allSkillIds) {
				int spellId = item.Key;
				int spellLevel = item.Value;
				LearnAndInstallByid(spellId, spellLevel);
			}
		}
	}
	#endregion


	/// <summary>
	/// Normal-attack spell ids taken from the loaded skill set by the PVPRobot setter.
	/// </summary>
	public Dictionary<int, int> normalAttackSpellIds = new Dictionary<int, int>();


	/// <summary>
	/// 初始化
	/// 1.初始化角色逻辑数据
	/// 2.初始化特效挂载
	/// </summary>
	public override void Init(HKSpriteData _spriteData, string _localId) {
		// The base init runs first so Data, data and HKTransform exist before the power,
		// resistance, spell and bind-point steps below use them.
		base.Init(_spriteData, _localId);
		
			// Defaults to Enemy; SetPlayerPower may then override it (Friendly in the world-boss
			// scene) and subclasses can override that method.
			this.power = HKSpriteDefine.HKSpritePower.Enemy;
			SetPlayerPower();
		
		// Gives the character a resistance of 10 for hit, hit-back and down.
		this.data.local_sprite_resistance = new HKSpriteResistance{ResistanceHit = 10, ResistanceHitBack = 10, ResistanceDown = 10};
		// The setter does the actual spell loading, so playerState must be set before Init is
		// called; BindLogicScript does exactly that.
		this.PVPRobot = false;// 是否将玩家当做pvp机器人
		// Both dictionaries are built from the live model hierarchy, so effect children added to
		// the model later are not in them until Init runs again.
		this.EquipmentFxDictionary = GetAllEquipFX(this.HKTransform);
		this.effectBindGameobjects = GetEffectBindNames(this.HKTransform);
	}

	/// <summary>
	/// 获取指定角色的特效绑定点
	/// </summary>
	/// <returns>The effect bind names.</returns>
	public Dictionary<string, GameObject> GetEffectBindNames(Transform _transform) {
		// Bind-point names come from data keyed by playerState, so the occupation decides which
		// bones are searched for.
		List<string> bindNames = HKSingletonMonoBehaviour<HKEquipEffectDataManager>.GetInstance().GetEquipBindNamesByOcc(this.playerState);
		// Returns null, not an empty dictionary, when there are no names; callers passing this
		// result on must accept null, as the FX methods do by returning early.
		if (bindNames != null && bindNames.Count > 0) {
			Dictionary<string, GameObject> data = new Dictionary<string, GameObject>();
			for (int i = 0; i < bindNames.Count; i++) {
				 string name = bindNames[i];
				 // Blank names are skipped, as are names with no matching child; a name listed
				 // twice would make Dictionary.Add throw.
				 if (string.IsNullOrEmpty(name)) {
				 	continue;
				 }
				GameObject bindNameGameObject = HKFindTools.FindChildByName(_transform, name);
				if (null != bindNameGameObject) {
					data.Add(name, bindNameGameObject);
				}
			}
			return data;
		}
		return null;
	}

	/// <summary>
	/// 获取指定武器或衣服的所有特效
	/// </summary>
	/// <param name="_transform">Transform.</param>
	public static Dictionary<string, List<GameObject>> GetAllEquipFX(Transform _transform) {
		// A null transform yields null rather than an empty dictionary.
		if (null == _transform) {
			return null;
		}

		Dictionary<string, List<GameObject>> datas = new Dictionary<string, List<GameObject>>();

		// GetComponentsInChildren includes the root transform itself, so a strengthen-tagged root
		// is scanned too.
		Transform[] allTransform = _transform.GetComponentsInChildren<Transform>();
		foreach (Transform transform in allTransform) {
			// Only direct children of strengthen-tagged nodes are collected, grouped by GameObject
			// name; equal names from different nodes share one list, e.g. two "20_def_hand"
			// objects under weapon and coat nodes end up in the same list.
			if (transform.gameObject.HasTag(HKTags.TAG_FX_STRENGTHEN)) {
				for (int i = 0; i < transform.childCount; i++) {
					GameObject fxGameObject = transform.GetChild(i).gameObject;
					string name = fxGameObject.name;
					List<GameObject> gameObjects = null;
					if (!datas.TryGetValue(name, out gameObjects)) {
						gameObjects = new List<GameObject>();
						datas.Add(name, gameObjects);
					}
					gameObjects.Add(fxGameObject);
				}
			}
		}
		return datas;
	}
		
	public override void DeadAudio() {
		// Only the three listed occupations play a death sound; any other occupation stays silent.
		if (this.data.occupation == (int)HKSpriteDefine.HKPlayerState.Assassin) {
			HKAudio.Play("Sound_SpriteDeath_Assassin", 1f);
		}else if (this.data.occupation == (int)HKSpriteDefine.HKPlayerState.Human) {
			HKAudio.Play("Sound_HeroShout_02", 1f);
		}else if (this.data.occupation == (int)HKSpriteDefine.HKPlayerState.MoWu) {
			HKAudio.Play("Sound_SpriteDeath_at_Hero_3", 1f);
		}
	}

	public override void DeadActionEnd () {
		// In the multi-player PVE scene the base end-of-death handling is skipped entirely.
		if(!HKApplicationEvent.IsInMultiPVEScene()) {
			base.DeadActionEnd ();
		}
	}

	public override void AddEventListener() {
		base.AddEventListener ();
		// Registers for protocol 100902 keyed by its number as a string; every player instance
		// receives every notification and PlayerSpellByServerNotifiton filters by source id.
		HKSingletonMonoBehaviour<HKEventController>.GetInstance ().AddGlobleEventListener<ProtocolDefine_100902> (this, 100902 + string.Empty, PlayerSpellByServerNotifiton);
	}

	/// <param name="_commond">Commond.</param>
	public override void PlayerSpellByServerNotifiton(ProtocolDefine_100902 _commond) {
		// A null command is ignored.
		if (null == _commond) {
			return;
		}

		int sourceId = _commond.sourceId;
		// Only the instance whose Data.id matches the command's source handles it; all others
		// return here.
		if (sourceId != this.Data.id) {
			return;
		}

		// The sprite is looked up by the numeric id turned into a string, so this relies on local
		// ids equal to Data.id; non-player sprites are ignored.
		HKSpriteL playerSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(sourceId.ToString());
		if (null != ((object)playerSprite as HKPlayerL)) {

			// A running HKRobotJuredDam is stopped first so the spell does not start mid-run.
			if (playerSprite is HKRobotJuredDam && playerSprite.IsRun()) {
				playerSprite.StopForce();
			}
			
			HKSpriteL targetSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(_commond.targetId.ToString());
			// With no known target the caster is turned to the server's yAngle; with a target,
			// facing is handled later by PlaySpellByServerTarget.
			if (null == targetSprite) {
				playerSprite.Rotate(_commond.yAngle, true);
			} else {
				// In hunt-kill fights, a robot aimed at a player remembers that player as its
				// palyerTarget.
				if (CommonTools.IsInHuntKillFight() && (targetSprite as HKPlayerL) && (null != ((object)playerSprite as HKRobotJuredDam))) {
					(playerSprite as HKRobotJuredDam).palyerTarget = targetSprite as HKPlayerL;
				}
			}
			// The level must be stored before NetMessage_PlaySpell, because the spell object
			// created there reads NextSpellLevelByServer.
			this.NextSpellLevelByServer = _commond.skillLevel;
			NetMessage_PlaySpell(_commond.skillId, targetSprite, _commond.yAngle);
		}
	}

	public virtual void SetPlayerPower()
	{
		// Compares the runtime scene name exactly; in the world-boss scene this player is treated
		// as friendly.
		if(HKToolsUtil.GetCurrentSceneNameByRuntime()  == "HKScene_WorldBoss01")
		{
			power = HKSpriteDefine.HKSpritePower.Friendly;
		}
	}

	/// <summary>
	/// 按技能Id逐个安装
	/// </summary>
	public virtual void LearnAndInstallAllSpellByIds() {
		// A null or empty skill list installs nothing.
		if (null == this.playerSkillItems || this.playerSkillItems.Count <= 0) {
			return;
		}

		// Installs every skill at its stored level; TurnedPlayerExecute calls this on a newly
		// turned character.
		foreach (KeyValuePair<int, int> item in this.playerSkillItems) {
			int spellId = item.Key;
			int spellLevel = item.Value;
			LearnAndInstallByid(spellId, spellLevel);
		}
	}

	public override void Update () {
		// Gravity is applied before the move controller updates, and both run before the base
		// Update; the AI behavior, if any, is processed last each frame.
		if (null != moveControl) {
			if (isGravity) {
				moveControl.UpdateGravity();
			}
			moveControl.MoveControllerUpdate ();
		}
		base.Update ();
		if(null != Behavior){
			Behavior.Process();
		}
	}

	#region 网络协议

	/// <summary>
	/// 释放技能(从服务器获取到的数据)
	/// </summary>
	/// <param name="_spellId">Spell identifier.</param>
	/// <param name="_target">Target.</param>
	/// <param name="_angle">Angle.</param>
	public virtual void NetMessage_PlaySpell(int _spellId, HKSpriteL _target, float _angle) {
		// Without a current spell the server spell plays at once.
		if (null != CurrentSpellDataL) {
			//禁止技能释放.
			if(CurrentSpellDataL.AttackStage == HKSpellDefine.SpellPlayStage.A3)
			{
				PlaySpellByServerTarget(_spellId, _target, _angle);
				return;
			}
			HKSpellDataBase nextSpellData = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(_spellId);

			// If the incoming id has no spell data, the command is dropped without queuing.
			if (null != nextSpellData) {
				// A strictly higher priority interrupts; e.g. current priority 2 and incoming 3
				// plays now, while incoming 2 or lower is stored as the next spell.
				if (CurrentSpellDataL.Data.priority < nextSpellData.priority) {
					PlaySpellByServerTarget(_spellId, _target, _angle);
				} else {

					// Only one pending spell is kept: a later queued command overwrites the id,
					// target and angle, and isHaveNextSpell marks that one is waiting.
					spellNextIdByServer = _spellId;

					// With a null target the previous targetIdByServer is left unchanged.
					if (null != _target) {
						targetIdByServer = _target.LocalId;
					}

					selfDefaultAngle = _angle;

					isHaveNextSpell = true;
				}
			}
		} else {
			PlaySpellByServerTarget(_spellId, _target, _angle);
		}
	}


	/// <summary>
	/// 通过目标对象、技药Id、角度播放攻击
	/// </summary>
	/// <param name="_spellId">Spell identifier.</param>
	/// <param name="_target">Target.</param>
	/// <param name="_angleY">角度Y.</param>
	public void PlaySpellByServerTarget(int _spellId, HKSpriteL _target, float _angleY) {
		if (_spellId == 1703) {
			HKDebug.Log("test = 1703");
		}
		// With a target the caster looks at it while ignoring height; otherwise only the Y angle
		// is replaced and X and Z are kept.
		if (null != _target) {
			HKToolsUtil.HKLookAtIgnoreY(this.HKTransform, _target.HKTransform);	
		} else {
			this.HKTransform.localEulerAngles = new Vector3(HKTransform.localEulerAngles.x, _angleY, HKTransform.localEulerAngles.z);
		}
		// Plays with no transition time; PlaySpell may substitute the link spell id.
		HKSpellDataL spellDataL = PlaySpell(_spellId, 0);	
		// If the spell fails to start, nothing else is changed.
		if (null != spellDataL) {
			spellDataL.CurrentSpellLevel = this.NextSpellLevelByServer;
		}
	}

	/// <summary>
	/// 伤血并执行(伤害表的数据)
	/// </summary>
	/// <param name="_hurtCmdHandler">Hurt command handler.</param>
	public void NetMessage_HurtExecute(HKPlayerHurtCmdHandler _hurtCmdHandler) {
		// The target is found by its id turned into a local-id string; an unknown target only
		// logs.
		HKSpriteL targetSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(_hurtCmdHandler.targetSpriteId + string.Empty);
		if (null == targetSprite) {
			HKDebug.Log("无法找到攻击目标");
			return;
		}
		// A death flag kills the target directly and skips the HP update and the damage number.
		if (_hurtCmdHandler.isDead) {
			targetSprite.Dead();
		} else {
			// The damage shown is the HP drop: e.g. hp 500 and server currentHP 320 show 180,
			// marked critical when isCrit is set.
			int hurtNum = (int)targetSprite.Data.hp - _hurtCmdHandler.currentHP;
			//修改HP
			targetSprite.Data.ModifyHP(_hurtCmdHandler.currentHP);

			//显示UI
			targetSprite.ui.ShowAttackNum(new HKDamage.DamHandle(){ damNum = hurtNum, damType = _hurtCmdHandler.isCrit ? HKSpellDefine.SpellDamType.Critical : HKSpellDefine.SpellDamType.Normal, power = this.power});
		}
	}

	/// <summary>
	/// Injureds the dam.
	/// </summary>
	/// <returns><c>true</c>, if damaged was injuted, <c>false</c> otherwise.</returns>
	/// <param name="_attackParams">Attack parameters.</param>
	public override bool InjuredDam(HKAttackParams _attackParams) {
		// Outside multi-PVP the base damage logic runs; inside it only the damage number is shown
		// and the hit always reports true.
		bool inPVP = CommonTools.IsInMorePVP();
		if (!inPVP) {
			return base.InjuredDam(_attackParams);
		}
		HKDebug.Log("模拟伤害");
		this.ShowDamInfo(_attackParams.dam);
		return true;
	}

	/// <summary>
	/// Injureds the rotate.
	/// </summary>
	/// <param name="_attackParams">Attack parameters.</param>
	public override void InjuredRotate(HKAttackParams _attackParams) {

	}

	#endregion

	/// <summary>
	/// 播放技能
	/// </summary>
	/// <returns>The spell.</returns>
	/// <param name="_spellId">技能ID.</param>
	public override HKSpellDataL PlaySpell(int _spellId, float _transitionTime = 0f) {
		//标识非影分身，那么要显示素材变身显示		
			if(!this.isShadow)
			{
				HKSpellLocalData spellLocalData = HKSingletonMonoBehaviour<HKSpellLocalDataManager>.GetInstance ().GetSpellLocalDataById (_spellId);
				if (null != spellLocalData && spellLocalData.linkSpellId != -1) {					
					_spellId = spellLocalData.linkSpellId;			
				}
			}

		// A spell known in playerSkillItems but not yet installed is installed at level 1 on first
		// use; ids outside the skill list go straight to the base class.
		if(GetSpellDataById(_spellId) == null && playerSkillItems.ContainsKey(_spellId))
		{
			LearnAndInstallByid(_spellId, 1);
		}

		HKSpellDataL spellDataL = base.PlaySpell(_spellId, _transitionTime);

		return spellDataL;
	}

	/// <summary>
	/// 变身
	/// </summary>
	/// <param name="_state">目标状态</param>
	/// <param name="_lv">培养等级</param>
	/// <returns></returns>
	public virtual HKPlayerL TurnPlayerState(HKSpriteDefine.HKPlayerState _state, byte _lv = 1) {
		// A dead character cannot transform; null is returned and nothing changes.
		if(IsDead()) {
			HKDebug.Log("角色["+this.HKTransform.name +"]已经死亡，无法变身");
			return null;
		}
		
		// The transform animation starts and running is disabled before the turn element is looked
		// up.
		PlayTurnAction();
		HKTurnedDefine.HKTurnelement turnElement = HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().GetTurnelement(_state);
		if(null == turnElement) {
			return null;
		}
		
		//克隆角色模型
		HKPlayerL turnPlayer = TurnCloneSprite(turnElement);
		// A failed clone ends the turn here.
		if(null == turnPlayer) {
			return null;
		}
		// Stores the current occupation so ResumeHuman can restore it later.
		turnPlayer.oldOcc = (HKSpriteDefine.HKPlayerState)this.Data.occupation;
		
		// An HKPlayerTurnedL gets the new occupation; any other class records the state in
		// TurnedElement instead.
		if(turnPlayer as HKPlayerTurnedL) {
			turnPlayer.data.occupation = (int)_state;
		}else{
			turnPlayer.data.TurnedElement = _state;
		}
		
		//初始化角色标识
		turnPlayer.ui.InitElement();
		
		// The new character shares this character's mercenary dictionary object, so changes
		// through either are seen by both.
		turnPlayer.mercenLs = this.mercenLs;
		
		// The clone is placed under the same parent so it sits in the same part of the scene
		// hierarchy.
		if(this.transform.parent != null) {
			turnPlayer.HKTransform.parent = transform.parent;
		}
		
		TurnEffect(turnElement.turnEffect);
		TurnAudio(_state);
		
		//显示时装
		if(_lv > 10) {
			HKClothManager.AddTurnedEffect(turnPlayer.gameObject, turnElement.playerState, _lv);			
		}
		
		turnPlayer.currentPlayerState = _state;
		
		//延迟执行
		vp_Timer.In(0.6f, () => {
			TurnAfaterExecute(this, turnPlayer, turnElement);
		});
		
		//设置机器人行为
		turnPlayer.Behavior = new HKAi_Behavior(turnPlayer);
		turnPlayer.Behavior.Enter();

		// In the rift the transformed character keeps this character's side instead of the one set
		// in its own Init.
		if(CommonTools.IsInRift())
		{
			turnPlayer.power = this.power;
		}
		
		return turnPlayer;
	}
	
	/// <summary>
	/// 播放变身动作
	/// </summary>
	public virtual void PlayTurnAction() {
		// Sets isCanbeRun to false even when no action player exists.
		if(null != ActionPlayAction) {
			this.ActionPlayAction.PlayActionByName("STATE_OTHER.Trans", 0f);
		}
		
		this.isCanbeRun = false;
	}
	
	/// <summary>
	/// 变身时播放特效
	/// </summary>
	/// <param name="_effectPath">特效的路径.</param>
	public virtual void TurnEffect(string _effectPath){
		// An empty path plays no effect.
		if(string.IsNullOrEmpty(_effectPath)) {
			return;
		}
		
		HKEffectDataBase data = new HKEffectDataBase();
		data.path = _effectPath;
		// The effect is placed relative to this character and follows its local angle.
		data.IsRelativelyCoordinate = true;
		data.relativelybindLocalAngle = true;
		
		HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(data, this.HKTransform.gameObject);
	}
	
	/// <param name="state">State.</param>
	public virtual void TurnAudio(HKSpriteDefine.HKPlayerState state) {

	}
	
	/// <summary>
	/// 变身时，克隆角色
	/// </summary>
	/// <returns>The clone sprite.</returns>
	/// <param name="_turnElement">Turn元素.</param>
	public virtual HKPlayerL TurnCloneSprite(HKTurnedDefine.HKTurnelement _turnElement) {
		// Null is returned when the turn element, its avatar path or the loaded model is missing.
		if(null == _turnElement) {
			return null;
		}
		
		if(string.IsNullOrEmpty(_turnElement.avator) ) {
			HKDebug.Error("无法找到avatar路径");
			return null;
		}

		GameObject newSpriteGameObject = HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath(_turnElement.avator);
		if(null == newSpriteGameObject) {
			return null;
		}
		
		return BindLogicScript(this, _turnElement.playerState, newSpriteGameObject);
	}
	
	/// <summary>
	///	绑定新的角色的逻辑类
	/// </summary>
	/// <param name="_oldSpriteL">Old sprite l.</param>
	/// <param name="_state">角色状态.</param>
	/// <param name="_gameObject">Game object.</param>
	public virtual HKPlayerL BindLogicScript(HKPlayerL _oldSpriteL, HKSpriteDefine.HKPlayerState _state, GameObject _gameObject) {
		// Null is returned when the model or old character is missing or the target state is None.
		if(null == _gameObject) {
			HKDebug.Error("变身时，缺少模型对象");
			return null;
		}
		
		if(null == _oldSpriteL) {
			HKDebug.Error("缺少旧的变身数据对象");
			return  null;
		}
		
		if (_state == HKSpriteDefine.HKPlayerState.None) {
			return null;
		}
		
		// HKSpriteAR and HKPlayerTurnedL are added only when missing, so a model that already has
		// them reuses them.
		if(null == _gameObject.GetComponent<HKSpriteAR>()) {
			_gameObject.AddComponent<HKSpriteAR>();
		}
		
		HKPlayerTurnedL spriteL = _gameObject.GetComponent<HKPlayerTurnedL>();
		if(null == spriteL) {
			spriteL = _gameObject.AddComponent<HKPlayerTurnedL>();
		}
		
		if(null != spriteL) {
			// playerState must be set before Init, because Init loads spells and bind points by
			// playerState.
			spriteL.playerState = _state;
			spriteL.Init(_oldSpriteL.Data, _oldSpriteL.LocalId);
			spriteL.humanPlayerL = _oldSpriteL;
			// In robot mode the robot id set is copied entry by entry, so the new character keeps
			// its own dictionary; the copy must precede setting PVPRobot, whose setter reads it.
			if(pvpRobot) {
				spriteL.robotAllSpllsIds.Clear();
				foreach (KeyValuePair<int, int> item in robotAllSpllsIds) {
					spriteL.robotAllSpllsIds.Add(item.Key, item.Value);
				}
			}
			spriteL.PVPRobot = pvpRobot;
		}
		
		return spriteL;
	}
	
	/// <summary>
	/// 变身之后的处理
	/// </summary>
	/// <param name="_oldSpriteL">Old sprite l.</param>
	/// <param name="_newSpriteL">New sprite l.</param>
	/// <param name="_turnElement">Turn Element.</param>
	public virtual void TurnAfaterExecute(HKPlayerL _oldSpriteL, HKPlayerL _newSpriteL, HKTurnedDefine.HKTurnelement _turnElement) {
		// Nothing happens if either character is null.
		if(null == _newSpriteL) {
			return;
		}
		
		if(null == _oldSpriteL) {
			return;
		}
		
		////向后移动0.5
		Vector3 forwardVector = _oldSpriteL.HKTransform.forward * -0.5f;		
		forwardVector = _oldSpriteL.HKTransform.position + forwardVector;
		//设置变身后的角色坐标
		_newSpriteL.HKTransform.position = new Vector3(forwardVector.x, forwardVector.y + 0.5f, forwardVector.z);
		
		//设置同样角度
		_newSpriteL.HKTransform.localRotation = _oldSpriteL.HKTransform.localRotation;
		////播放动作
		if(null != _newSpriteL.ActionPlayAction) {
			_newSpriteL.ActionPlayAction.PlayActionByName("STATE_OTHER.Trans", 0f);
		}
		
		//替换角色
		TurnedPlayerExecute(_oldSpriteL, _newSpriteL);
	}
	
	/// <summary>
	/// 变身之后执行处理
	/// </summary>
	/// <param name="_oldSpriteL">Old sprite l.</param>
	/// <param name="_newSpriteL">New sprite l.</param>
	public virtual void TurnedPlayerExecute(HKPlayerL _oldSpriteL, HKPlayerL _newSpriteL) {
		// Spells are installed on the new character before it replaces the old one in the sprite
		// manager.
		if(null == _oldSpriteL || null == _newSpriteL) {
			return;
		}
		
		_newSpriteL.LearnAndInstallAllSpellByIds();
		
		////隐藏旧角色
		_oldSpriteL.HKTransform.position = Vector3.zero;
		_oldSpriteL.ShowOrHideByMeshRender(false, true, true);
		
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().ReplacePlayer(_oldSpriteL, _newSpriteL);
		_oldSpriteL.ui.HideName(true, false);
	}
	
	/// <summary>
	/// 恢复到人形态
	/// </summary>
	public virtual void ResumeHuman() {
		// Only a character created by transformation has humanPlayerL set; any other character
		// logs an error and stays as it is.
		if (null == this.humanPlayerL) {
			HKDebug.Error("人形态记录为空，无法恢复到人形态");
			return;
		}
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().ReplacePlayer(this, humanPlayerL);
		HKPlayerTurnedL playerTurnedL = this as HKPlayerTurnedL;
		if (null != playerTurnedL) {
			// The occupation is restored from oldOcc, which TurnPlayerState set; other classes
			// only clear TurnedElement.
			playerTurnedL.Data.occupation = (int)playerTurnedL.oldOcc;
		} else {
			this.data.TurnedElement = HKSpriteDefine.HKPlayerState.None;
		}
		// The human model reappears where the transformed one stood, then the transformed
		// GameObject is destroyed.
		this.humanPlayerL.HKTransform.position = this.HKTransform.position;
		this.humanPlayerL.ShowOrHideByMeshRender(true);
		GameObject.Destroy(this.HKTransform.gameObject);

		this.humanPlayerL.ui.HideName(false, false);
	}
	
	public virtual bool isSceneRobot() {
		return false;
	}

	public void OnDestroy() {
		Log("角色被删除了" + gameObject.name);
	}

	public override void Idle() {
		base.Idle();
		Log("Plyer Idle");
	}

	#region 导航

		/// <summary>
		/// 移动到目标点
		/// </summary>
		/// <param name="_targetPosition">Target position.</param>
		/// <param name="_speed">Speed.</param>
	public void NavToTargetPosition(Vector3 _targetPosition,float _speed = 8) {
		// The nav-mesh agent and the move-command list are added only when missing; the command
		// list is pointed at this player and its CharacterController.
		HKNavMeshAgentOfSprite navSpriteComponent = this.gameObject.GetComponent<HKNavMeshAgentOfSprite>();
		if(null == navSpriteComponent) {
			navSpriteComponent = this.gameObject.AddComponent<HKNavMeshAgentOfSprite>();
		}
		
		HKPlayerMainCityMoveCmdList cmdList = this.gameObject.GetComponent<HKPlayerMainCityMoveCmdList>();
		if(null == cmdList) {
			cmdList = this.gameObject.AddComponent<HKPlayerMainCityMoveCmdList>();
		}
		
		cmdList.player = this;
		if(null == cmdList.characterController) {
			cmdList.characterController = this.gameObject.GetComponent<CharacterController>();
		}
		
		// The move runs at Data.move_speed; the _speed argument is not used.
		MainCityMoveHandler cmdMoveHandler = new MainCityMoveHandler();
		cmdMoveHandler.toPotion = _targetPosition;
		cmdMoveHandler.walkSpeed = (float)this.Data.move_speed;

		
		cmdList.addCmd(cmdMoveHandler);
		
		// m_navToTarget marks navigation as started so StopNavTarget knows there is something to
		// stop.
		this.m_navToTarget = true;
		
		this.m_targetPosition = _targetPosition;
		
		HKDebug.Log("start nav to target");
	}
	
	/// <summary>
	/// 停止导航
	/// </summary>
	public void StopNavTarget() {
		// Returns at once unless NavToTargetPosition started navigation; otherwise it clears the
		// flag and all queued move commands.
		if (!this.m_navToTarget) {
			return;
		}
		this.m_navToTarget = false;
		
		HKPlayerMainCityMoveCmdList cmdList = this.transform.GetComponent<HKPlayerMainCityMoveCmdList>();
		if(null != cmdList) {
			cmdList.clearCmd();
		}
		
		
		HKDebug.Log("STOP TARGET");
	}

	/// <summary>
	/// 是否正在走
	/// </summary>
	/// <returns><c>true</c>, if naving was ised, <c>false</c> otherwise.</returns>
	public bool IsNaving() {
		// Reads the command list's own moving state rather than m_navToTarget; without the
		// component it reports false.
		HKPlayerMainCityMoveCmdList moveCmd = this.GetComponent<HKPlayerMainCityMoveCmdList>();
		if (null == moveCmd) {
			return false;
		}
		return moveCmd.isMoveing();
	}

	/// <summary>
	/// 清除导航相关组件
	/// </summary>
	public void RemoveNavComponent() {
		// Removes both navigation helpers and any NavMeshAgent; Unity's Destroy takes effect at
		// the end of the frame, not immediately.
		HKNavMeshAgentOfSprite navSpriteComponent = this.GetComponent<HKNavMeshAgentOfSprite>();
		if(null != navSpriteComponent) {
			GameObject.Destroy(navSpriteComponent);
		}
		
		HKPlayerMainCityMoveCmdList cmdList = this.GetComponent<HKPlayerMainCityMoveCmdList>();
		if(null != cmdList) {
			GameObject.Destroy(cmdList);
		}
		
		NavMeshAgent agent = this.GetComponent<NavMeshAgent>();
		if(null != agent) {
			GameObject.Destroy(agent);
		}
	}
	#endregion

	public static void WingShowOrHide(Transform transform, int _modelId, bool _isWing, bool _isUI = false) {
		if (null == transform) {
			return;
		}
		// An existing wing is found by its tag; a new one is created only when there is none and a
		// wing model id other than -1 is given.
		GameObject dependence = transform.gameObject.FindFirtChildWithTag(HKTags.TAG_FX_WING);
		if (null == dependence  && _modelId != -1) {
			HKEffectDataBase data = GetWingEffectData(_modelId);
			if (null != data) {
				dependence = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(data, transform.gameObject);
				if (null != dependence) {
					// The new wing is tagged so later calls find it instead of creating another.
					dependence.AddTag(HKTags.TAG_FX_WING);
				}
			}
		}
		if (null != dependence) {
			// A hide request despawns the found wing.
			if (!_isWing) {
				HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(dependence);
				
			}
			
			// For UI models the wing always takes the owner's layer; otherwise it does unless it
			// carries the ignore-shader tag.
			if(_isUI) {
				Transform[] transforms = dependence.GetComponentsInChildren<Transform>();
				foreach(Transform item in transforms) {
					item.gameObject.layer = transform.gameObject.layer;
				}
			}else if(!dependence.HasTag(HKTags.TAG_WING_IGNORE_SHADER)) {
				Transform[] transforms = dependence.GetComponentsInChildren<Transform>();
				foreach(Transform item in transforms) {
					item.gameObject.layer = transform.gameObject.layer;
				}
			}
		}
	}

	public virtual void RefershWingUI(GameObject _uiGameObject) {
	}
	/// <summary>
	/// 内存回收事件
	/// </summary>
	public override void SafeRecoverEvent() {
		// Despawns every strengthen, gem and wing effect under this model; each tag group is
		// searched separately.
		List<GameObject> strengthenFxGameObjects = this.HKTransform.gameObject.FindChildrenWithTag(HKTags.TAG_FX_STRENGTHEN);
		if (null != strengthenFxGameObjects && strengthenFxGameObjects.Count > 0) {
			for (int i = 0; i < strengthenFxGameObjects.Count; i++) {
				GameObject item = strengthenFxGameObjects[i];
				HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(item);
			}
		}
		List<GameObject> equipStoneFxGameObjects = this.HKTransform.gameObject.FindChildrenWithTag(HKTags.TAG_FX_STONE);
		if (null != equipStoneFxGameObjects && equipStoneFxGameObjects.Count > 0) {
			for (int i = 0; i < equipStoneFxGameObjects.Count; i++) {
				GameObject item = equipStoneFxGameObjects[i];
				HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(item);
			}
		}
		List<GameObject> fashionWingFxGameObjects = this.HKTransform.gameObject.FindChildrenWithTag(HKTags.TAG_FX_WING);
		if (null != fashionWingFxGameObjects && fashionWingFxGameObjects.Count > 0) {
			for (int i = 0; i < fashionWingFxGameObjects.Count; i++) {
				GameObject item = fashionWingFxGameObjects[i];
				HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(item);
			}
		}

		HKDebug.Log("Player 内存池回收事件调用");
	}

	public void FashionEffect(Transform _transform, bool _isUI = false) {
		if (null == _transform) {
			return;
		}

		// Fashion effects from an earlier call are despawned first, found by their bind tag, so
		// repeated calls do not stack them.
		List<GameObject> removeFashionGameObjects = _transform.gameObject.FindChildrenWithTag(HKTags.TAG_FX_FASHION_BIND);
		for (int i = 0; i < removeFashionGameObjects.Count; i++) {
			GameObject gameObject = removeFashionGameObjects[i];
			if (null != gameObject) {
				HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(gameObject);
			}
		}
		// Coat effects come from data keyed by the coat's avatar; each spawned effect is tagged
		// for the next cleanup and moved to the UI3DModel layer when _isUI is set.
		if (this.FashionCoat != null) {
			List<HKEffectDataBase> effectDataBases = HKSingletonMonoBehaviour<HKEquipEffectDataManager>.GetInstance().GetFashionEffectDataBase(this.FashionCoat.itemModel.avatar);
			if (null != effectDataBases) {
				for (int i = 0; i < effectDataBases.Count; i++) {
					HKEffectDataBase item = effectDataBases[i];
					if (null != item) {
						GameObject gameObject = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(item, _transform.gameObject);
						if (null != gameObject) {
							gameObject.AddTag(HKTags.TAG_FX_FASHION_BIND);
						}

						if (null != gameObject && _isUI) {
							Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();
							foreach (Transform transform in transforms) {
								transform.gameObject.layer = LayerMask.NameToLayer("UI3DModel");
							}
						}
					}
				}
			}
		}

		// Weapon fashion effects follow the same steps as the coat ones above.
		if (null != this.FashionWeapon) {
			HKDebug.Log("时装特效 Fashion Weapon = " + this.FashionWeapon.itemModelId);
			List<HKEffectDataBase> effectDataBases = HKSingletonMonoBehaviour<HKEquipEffectDataManager>.GetInstance().GetFashionEffectDataBase(this.FashionWeapon.itemModel.avatar);
			if (null != effectDataBases) {
				for (int i = 0; i < effectDataBases.Count; i++) {
					HKEffectDataBase item = effectDataBases[i];
					if (null != item) {
						GameObject gameObject = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(item, _transform.gameObject);
						if (null != gameObject) {
							gameObject.AddTag(HKTags.TAG_FX_FASHION_BIND);
						}

						if (null != gameObject && _isUI) {
							Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();
							foreach (Transform transform in transforms) {
								transform.gameObject.layer = LayerMask.NameToLayer("UI3DModel");
							}
						}
					}
				}
			}
		}
	}


	///// <summary>
	///// 装备显示隐藏放到
	///// </summary>
	///// <param name="_transform">Transform.</param>
	///// <param name="_isUIGameObject">If set to <c>true</c> _is UI game object.</param>
	///// <param name="_bindGameObjects">绑点</param>
	///// <param name="_equipmentItems">Equipment items.</param>
	///// <param name="_fashionCoat">If set to <c>true</c> _fashion coat.</param>
	///// <param name="_fashionWeapon">If set to <c>true</c> _fashion weapon.</param>
	public void EquipDefaultFXShowOrHide(Transform _transform, bool _isUIGameObject, Dictionary<string, GameObject> _bindGameObjects, List<HKItemDataL> _equipmentItems, bool _fashionCoat, bool _fashionWeapon) {
		// Returns early on a null transform, an empty bind map or a null item list; otherwise it
		// only despawns effects tagged as equipment default.
		if (null == _transform) {
			return;
		}

		if (null == _bindGameObjects || _bindGameObjects.Count <= 0) {
			return;
		}

		if (null == _equipmentItems) {
			return;
		}

		List<GameObject> defaultFXGameObjects = _transform.gameObject.FindChildrenWithTag(HKTags.TAG_FX_EQUIP_DEFAULT);
		if(null != defaultFXGameObjects && defaultFXGameObjects.Count > 0) {
			for (int i = 0; i < defaultFXGameObjects.Count; i++) {
				GameObject item = defaultFXGameObjects[i];
				HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(item);
			}
		}
	}

	/// <summary>
	/// 装备显示隐藏(强化)
	/// </summary>
	/// <param name="_transform">Transform.</param>
	/// <param name="_isUIGameObject">If set to <c>true</c> _is UI game object.</param>
	/// <param name="_bindGameObjects">绑点</param>
	/// <param name="_equipmentItems">Equipment items.</param>
	/// <param name="_fashionCoat">If set to <c>true</c> _fashion coat.</param>
	/// <param name="_fashionWeapon">If set to <c>true</c> _fashion weapon.</param>
	public void EquipStrengthenFXShowOrHide(Transform _transform, bool _isUIGameObject, Dictionary<string, GameObject> _bindGameObjects, List<HKItemDataL> _equipmentItems, bool _fashionCoat, bool _fashionWeapon) {
		// Returns early on a null transform, empty bind points or a null item list, before
		// anything is removed.
		if (null == _transform) {
			return;
		}

		if (null == _bindGameObjects || _bindGameObjects.Count <= 0) {
			return;
		}
		
		if (null == _equipmentItems) {
			return;
		}

		// Old strengthen effects are always removed before deciding whether new ones are shown.
		List<GameObject> destroyStrengthenGameObjects = _transform.gameObject.FindChildrenWithTag(HKTags.TAG_FX_STRENGTHEN);
		if(null != destroyStrengthenGameObjects && destroyStrengthenGameObjects.Count > 0) {
			for (int i = 0; i < destroyStrengthenGameObjects.Count; i++) {
				GameObject item = destroyStrengthenGameObjects[i];
				HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(item);
			}
		}

		// At least 8 items are needed; fewer items means no strengthen effect at all.
		if (_equipmentItems.Count < 8) {
			HKDebug.Log("装备数量不足");
			return;
		}

		int equipGrade = -1;
		// Every item must share the first item's grade_limit and reach the required strengthen
		// level; e.g. grade 30 needs strengthenGrade 30 on each item, and a grade not listed in
		// GetStrengtgenSumLevel can never qualify.
		foreach (HKItemDataL item in _equipmentItems) {
			if (equipGrade == -1) {
				equipGrade = item.itemModel.grade_limit;
			}
			if (item.itemModel.grade_limit != equipGrade) {
				HKDebug.Log("装备等级不相同");
				return;
			}
			int sumEquipStrengthenLevel = GetStrengtgenSumLevel(equipGrade);
			if (item.strengthenGrade < sumEquipStrengthenLevel) {
				HKDebug.Log("装备 =" + item.itemModel.name_i18n + "等级不足 = " + sumEquipStrengthenLevel);
				return;
			}
		}

		List<EquipEffectInfo> equipEffectInfos = HKSingletonMonoBehaviour<HKEquipEffectDataManager>.GetInstance().GetEffectEquipInfo(this.playerState);
		
		for (int i = 0; i < equipEffectInfos.Count; i++) {
			EquipEffectInfo item = equipEffectInfos[i];
			// The equipment name depends only on the shared grade; an empty name skips every
			// effect entry.
			string equipName = HKSingletonMonoBehaviour<HKEquipEffectDataManager>.GetInstance().GetEquipNameByLevel(equipGrade);
			if (string.IsNullOrEmpty(equipName)) {
				continue;
			}

			// A fashion coat hides coat-bound strengthen effects, and a fashion weapon hides
			// weapon-bound ones.
			if (_fashionCoat) {
				if (item.bindPos == EffectBindPos.Cost) {
					continue;
				}
			}

			if (_fashionWeapon) {
				if (item.bindPos == EffectBindPos.Weapon) {
					continue;
				}
			}

			// "$level" in the effect name is replaced by the grade's equipment name.
			string effectName = item.effectName.Replace("$level", equipName);
			string bindName = item.equipBindName;
			HKDebug.Log("~effect name = " + effectName + "    bind name = " + bindName);

			string equipEffectPath = null;
			// The folder depends on occupation; any other occupation leaves the path null, so only
			// the effect name is used.
			if (this.playerState == HKSpriteDefine.HKPlayerState.Human) {
				equipEffectPath = "FX/CH/CH_H001_Man_FX/";
			} else if (this.playerState == HKSpriteDefine.HKPlayerState.Assassin) {
				equipEffectPath = "FX/CH/CH_H002_Woman/";
			} else if (this.playerState == HKSpriteDefine.HKPlayerState.MoWu) {
				equipEffectPath = "FX/CH/CH_H003_Wushi/";
			}
		
			HKEffectDataBase data = new HKEffectDataBase();
			data.path = equipEffectPath + effectName;
			data.effectBindPosType = EffectBindPosType.None;
			GameObject bindGameObject = null;
			// An effect is spawned only when its bind point exists; it is tagged so the next call
			// can remove it.
			if (_bindGameObjects.TryGetValue(bindName, out bindGameObject) && null != bindGameObject) {
				GameObject destroyGameObject = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(data, bindGameObject);
				if (null != destroyGameObject) {
					destroyGameObject.AddTag(HKTags.TAG_FX_STRENGTHEN);
					if (_isUIGameObject) {
						Transform[] transforms = destroyGameObject.GetComponentsInChildren<Transform>();
						foreach (Transform transform in transforms) {
							transform.gameObject.layer = LayerMask.NameToLayer("UI3DModel");
						}
					}
				}
			}
		}
		// Only the hero reports the strengthen grade to the task manager, and only after all
		// checks above passed.
		if (null != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero && localId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.localId) {
			HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().CommitTaskOfEquipLight(HKTaskDefine.HKTargetType.EquipLight_Instensify, equipGrade);
		}
	}

	public void EquipStoneFXShowOrHide(Transform transform, List<HKItemDataL> _equipmentItems, bool _fashionCoat, bool _fashionWeapon, bool _isUI) {
		if (null == transform) {
			return;
		}

		if (null == _equipmentItems) {
			return;
		}
		
		// Old gem effects are always removed first, even if no new effect qualifies.
		List<GameObject> removeEquipFxGameObjects = transform.gameObject.FindChildrenWithTag(HKTags.TAG_FX_STONE);
		if (null != removeEquipFxGameObjects) {
			for (int i = 0; i < removeEquipFxGameObjects.Count; i++) {
				HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(removeEquipFxGameObjects[i]);
			}
		}


		int stoneSumGrade = 0;
		// Sums the grade of every inlaid stone on every item; stone ids with no item data add
		// nothing.
		foreach (HKItemDataL item in _equipmentItems) {
			for (int i = 0; i < item.StoneIds.Length; i++) {
				int stoneId = item.StoneIds[i];
				HKItemDataBase stoneItem = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(stoneId);
				if (null != stoneItem) {
					stoneSumGrade += stoneItem.grade;
				}
			}
		}

		HKDebug.Log("宝石等级总和 = " + stoneSumGrade);
		// The total picks one effect: below 64 none, 64–127 white, 128–159 green, 160–223 blue,
		// 224–287 purple, 288–383 orange, 384 and above red; e.g. a total of 150 gives green.
		if (stoneSumGrade < 64) {
			HKDebug.Log("宝石等级总和不足");
			return;
		}
		string equipEffectPath = null;

		if (stoneSumGrade >= 64 && stoneSumGrade < 128) {
			equipEffectPath = "FX/CH/COM/FX_Gem_White";
		}

		if (stoneSumGrade >= 128 && stoneSumGrade < 160) {
			equipEffectPath = "FX/CH/COM/FX_Gem_Green";
		}
		
		if (stoneSumGrade >= 160 && stoneSumGrade < 224) {
			equipEffectPath = "FX/CH/COM/FX_Gem_Blue";
		}
		
		if (stoneSumGrade >= 224 && stoneSumGrade < 288) {
			equipEffectPath = "FX/CH/COM/FX_Gem_Purple";
		}
		
		if (stoneSumGrade >= 288 && stoneSumGrade < 384) {
			equipEffectPath = "FX/CH/COM/FX_Gem_Orange";
		}
		
		if (stoneSumGrade >= 384) {
			equipEffectPath = "FX/CH/COM/FX_Gem_Red";
		}

		if (string.IsNullOrEmpty(equipEffectPath)) {
			return;
		}

		if (string.IsNullOrEmpty(equipEffectPath)) {
			return;
		}

		// A fashion coat suppresses the gem effect; the effect is attached to the root with zero
		// world rotation and tagged for later removal.
		if (!_fashionCoat) {
			GameObject gameObject = null;
			HKEffectDataBase data = new HKEffectDataBase();
			data.path = equipEffectPath;
			data.effectBindPosType = EffectBindPosType.None;
			data.worldRotationZero = true;
			gameObject = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(data, transform.gameObject);
	
			if (null != gameObject) {
				gameObject.AddTag(HKTags.TAG_FX_STONE);
				if (_isUI) {
					Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();
					foreach (Transform item in transforms) {
						item.gameObject.layer = transform.gameObject.layer;
					}
				}
			}
		} else {
			HKDebug.Log("存在时装，不显示宝石特效");
		}

		// The hero reports the stone total to the task manager whenever the total reaches 64, even
		// when a fashion coat hid the effect.
		if (null != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero && localId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.localId) {
			HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().CommitTaskOfEquipLight(HKTaskDefine.HKTargetType.EquipLight_inlay, stoneSumGrade);
		}
	}

	public static void EquipDefaultFXShowOrHide(Dictionary<string, List<GameObject>> fxs, List<HKItemDataL> _equipmentItems, bool _fashionCoat, bool _fashionWeapon) {
		if (null == fxs || fxs.Count <= 0) {
			return;
		}

		if (null == _equipmentItems) {
			return;
		}

		// Hand uses the item in slot 5 and weapon the item in slot 1; a missing slot stays 0, and
		// the last matching item wins.
		int hand = 0;
		int weapon = 0;
		foreach (HKItemDataL item in _equipmentItems) {
			if (item.postion == 5) {
				hand = item.itemModel.grade_limit;
			}
			if (item.postion == 1) {
				weapon = item.itemModel.grade_limit;
			}
		}
		// Grade 1 is treated like 0, so both pick the base effect.
		if (hand == 1) {
			hand = 0;
		}
		if (weapon == 1) {
			weapon = 0;
		}
		
		foreach (KeyValuePair<string, List<GameObject>> item in fxs)
		{
			if (null == item.Value) {
				continue;
			}
			// Effects whose parent name has "_Weapon" or "_Coat" are skipped when the matching
			// fashion item is worn.
			foreach (GameObject obj in item.Value) {
				if (_fashionWeapon) {
					if (obj.transform.parent.name.Contains("_Weapon")) {
						continue;
					}
				}

				if (_fashionCoat) {
					if (obj.transform.parent.name.Contains("_Coat")) {
						continue;
					}
				}

				// The name is built as the grade plus 10, then the suffix: grade 20 activates
				// "30_def_hand", and grade 0 or 1 activates "10_def_hand"; effects are only
				// switched on here, never off.
				if (null != obj && obj.name == hand + 10 + "_def_hand") {
					obj.SetActive(true);
				}
				if (null != obj && obj.name == weapon + 10 + "_def_weapon") {
					obj.SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// 刷新默认原料特效
	/// </summary>
	/// <param name="_UIGameObject"></param>
	/// <param name="_equipmentItems"></param>
	public virtual void RefreshDefaultEquipFX(GameObject _UIGameObject = null, List<HKItemDataL> _equipmentItems = null)
	{
		// A null item list does nothing; grades and skips work as in the static
		// EquipDefaultFXShowOrHide, but the fashion state comes from FashionWeapon and
		// FashionCoat.
		if (null == _equipmentItems)
		{
			return;
		}
		
		int hand = 0;
		int weapon = 0;
		foreach (HKItemDataL item in _equipmentItems) {
			if (item.postion == 5) {
				hand = item.itemModel.grade_limit;
			}
			if (item.postion == 1) {
				weapon = item.itemModel.grade_limit;
			}
		}
		if (hand == 1) {
			hand = 0;
		}
		if (weapon == 1) {
			weapon = 0;
		}
		
		foreach (KeyValuePair<string, List<GameObject>> item in EquipmentFxDictionary)
		{
			if (null == item.Value) {
				continue;
			}
			foreach (GameObject obj in item.Value) {
				if (FashionWeapon != null) 
				{
					if (obj.transform.parent.name.Contains("_Weapon")) {
						continue;
					}
				}
				
				if (FashionCoat != null) {
					if (obj.transform.parent.name.Contains("_Coat")) {
						continue;
					}
				}
				
				if (null != obj && obj.name == hand + 10 + "_def_hand") {
					obj.SetActive(true);
				}
				if (null != obj && obj.name == weapon + 10 + "_def_weapon") {
					obj.SetActive(true);
				}
				// With a UI model, each effect checked here is also copied under the UI child
				// named like the effect's grandparent, with zero local offset and rotation and the
				// UI object's layer.
				if(null != _UIGameObject)
				{
					string parentName = obj.transform.parent.parent.name;			
					if(!string.IsNullOrEmpty(parentName))
					{
						GameObject tempClone = HKFindTools.FindChildByName(_UIGameObject.transform , parentName);
														
						
						if(null != tempClone)
						{
							GameObject tempPaste = Object.Instantiate(obj);
							// The copy gets the strengthen tag, so the next strengthen refresh on
							// the UI model despawns it.
							tempPaste.AddTag(HKTags.TAG_FX_STRENGTHEN);
							tempPaste.transform.parent = tempClone.transform;
							tempPaste.transform.localPosition = Vector3.zero;
							tempPaste.transform.localEulerAngles = Vector3.zero;
							
							foreach(Transform tr in tempPaste.GetComponentsInChildren<Transform>())
							{
								tr.gameObject.layer = _UIGameObject.layer;
							}
						}
					}
				}
				
			}
		}	
	}

	/// <summary>
	/// 刷新装备所有特效显示
	/// </summary>
	/// <param name="_UIGameObject">锁定的UI对象，非UI界面时，这里为null</param>
	/// <param name="_equipmentItems">装备信息</param>
	public virtual void RefershEquipmentFX(GameObject _UIGameObject = null, List<HKItemDataL> _equipmentItems = null) {
		if (null != this.FashionCoat) {
			HKDebug.Log("Fashion Coast = " + this.FashionCoat.itemModel.avatar);
		}
		if (null != this.FashionWeapon) {
			HKDebug.Log("Fashion Weapon = " + this.FashionWeapon.itemModel.avatar);
		}

		// Strengthen effects on the world model are refreshed only while the model is shown; gems,
		// wings and fashion effects always are.
		if (this.isShow) {
			EquipStrengthenFXShowOrHide(HKTransform, false, effectBindGameobjects, _equipmentItems, null != this.FashionCoat, null != this.FashionWeapon);
		}
		EquipStoneFXShowOrHide(HKTransform, _equipmentItems, null != this.FashionCoat, null != this.FashionWeapon, false);

		WingShowOrHide(this.transform, null != this.FashionWing ? this.FashionWing.itemModelId : -1, null != this.FashionWing, false);
		FashionEffect(this.transform, false);
		if (null != _UIGameObject) {
			// The UI model gets its own bind points searched on its own hierarchy, and every
			// effect step is repeated with UI layering.
			Dictionary<string, GameObject> uiEffectBindGameobjects = GetEffectBindNames(_UIGameObject.transform);
			EquipStrengthenFXShowOrHide(_UIGameObject.transform, true, uiEffectBindGameobjects, _equipmentItems, null != this.FashionCoat, null != this.FashionWeapon);
			EquipStoneFXShowOrHide(_UIGameObject.transform, _equipmentItems, null != this.FashionCoat, null != this.FashionWeapon, true);
			WingShowOrHide(_UIGameObject.transform, null != this.FashionWing ? this.FashionWing.itemModelId : -1, null != this.FashionWing, true);
			this.FashionEffect(_UIGameObject.transform, true);
		}
	}

	private void ExecuteUIModelEffect(GameObject _uiGameObject) {
	}

	private static HKEffectDataBase GetWingEffectData(int _wingModelId) {
		HKItemDataBase wingItemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_wingModelId);
		if (null == wingItemData) {
			return null;
		}
		string path = wingItemData.avatar;
		// Wings bind to "Bip001 Spine1" by default and to "Bip01 Spine" for items limited to
		// Assassin.
		string bindName = "Bip001 Spine1";
		int occupation = wingItemData.occupation_limit;
		if (occupation == (int)HKSpriteDefine.HKPlayerState.Assassin) {
			bindName = "Bip01 Spine";
		}
		HKEffectDataBase effectData = new HKEffectDataBase();
		effectData.path = path;
		effectData.effectBindPosType = EffectBindPosType.BindName;
		effectData.bindName = bindName;
		
		return effectData;
	}

	public void SwithWing(bool _on) {
	}

	/// <summary>
	/// 获取玩家V图标1
	/// </summary>
	/// <returns>The head icon1.</returns>
	public string GetVipHeaderIcon() {
		// Maps the VIP level to an icon: e.g. level 6 gives "Icon_Vip_HuangJin"; levels 0–2,
		// negative values and levels above 13 give null.
		switch(this.Data.VipLevel) {
		case 0:
		case 1:
		case 2:
			return null;
		case 3:
		case 4:
			return "Icon_Vip_BaiYin";
		case 5:
		case 6:
		case 7:
			return "Icon_Vip_HuangJin";
		case 8:
		case 9:
		case 10:
			return "Icon_Vip_BoJin";
		case 11:
		case 12:
			return "Icon_Vip_ZuanShi";
		case 13:
			return "Icon_Vip_ZhiZun";
		default:
			return null;
		}
	}

	/// <summary>
	/// 根据装备等级，计算当前强化总和
	/// </summary>
	/// <returns>The strengtgen sum level.</returns>
	/// <param name="_equipLevel">Equip level.</param>
	public int GetStrengtgenSumLevel(int _equipLevel) {
		// Only the listed grades have a threshold; any other grade returns int.MaxValue, which no
		// strengthen grade can reach.
		switch (_equipLevel) {
		case 1:
			return 10;
		case 10:
			return 15;
		case 20:
			return 20;
		case 30:
			return 30;
		case 40:
			return 35;
		case 50:
			return 40;
		case 60:
			return 45;
		default:
			return int.MaxValue;
		}
	}

	public void PushAttackMessagePackage(HKAttackParams _attackParam) {
		// Attacks on HKMercenL targets are left out of the hero batch; the count is logged either
		// way.
		if (null != _attackParam && !(_attackParam.target is HKMercenL)) {
			heroAttackPackageList.Add(_attackParam);
		}
		HKDebug.Log(" current attack package count = " + heroAttackPackageList.Count);
	}

	public void PushMercenAttackMessagePackage(HKAttackParams _attackParam) {
		if (null != _attackParam) {
			mercenAttackPackageList.Add(_attackParam);
		}
		HKDebug.Log(" current mercen attack package count = " + mercenAttackPackageList.Count);
	}

	/// <summary>
	/// 解析攻击包
	/// </summary>
	/// <returns>The attack package.</returns>
	public Dictionary<int, Dictionary<int, List<HKAttackParams>>> ParseAttackPackage(List<HKAttackParams> _attackParams) {
		// A null or empty list gives null.
		if (null == _attackParams || _attackParams.Count <= 0) {
			return null;
		}

		Dictionary<int, List<HKAttackParams>> spellIdCountDic = new Dictionary<int, List<HKAttackParams>>(); 
		for (int i = 0; i < _attackParams.Count; i++) {
			HKAttackParams item = _attackParams[i];
			if (null == item) {
				continue;
			}

			// Entries without a spell or spell data are dropped; the others are grouped first by
			// spell id.
			if (null == item.spellL || null == item.spellL.Data) {
				continue;
			}

			int spellId = item.spellL.Data.id;
			List<HKAttackParams> attackParamses = null;
			if (!spellIdCountDic.TryGetValue(spellId, out attackParamses)) {
				attackParamses = new List<HKAttackParams>();
				spellIdCountDic.Add(spellId, attackParamses);
			}
			attackParamses.Add(item);
		}

		Dictionary<int, Dictionary<int, List<HKAttackParams>>> packageData = new Dictionary<int, Dictionary<int, List<HKAttackParams>>>();

		//*****技能id******技能目标id******伤害参数
		foreach (KeyValuePair<int, List<HKAttackParams>> item in spellIdCountDic) {
			if (null == item.Value) {
				continue;
			}
			if (item.Value.Count <= 0) {
				continue;
			}
			Dictionary<int, List<HKAttackParams>> targetAttackParamses = null;

			if (!packageData.TryGetValue(item.Key, out targetAttackParamses)) {
				targetAttackParamses = new Dictionary<int, List<HKAttackParams>>();
				packageData.Add(item.Key, targetAttackParamses);
			}

			for (int i = 0; i < item.Value.Count; i++) {
				HKAttackParams attackParams = item.Value[i];
				if (null == attackParams) {
					continue;
				}

				// Each hit must have a target with Data, as the target id is read here.
				int targetId = attackParams.target.Data.id;
				List<HKAttackParams> params_ = null;
				if (!targetAttackParamses.TryGetValue(targetId, out params_)) {
					params_ = new List<HKAttackParams>();
					targetAttackParamses.Add(targetId, params_);
				}
				params_.Add(attackParams);
			}
		}

		return packageData;
	}

	public Dictionary<int, Dictionary<int, List<HKAttackParams>>> GetParseAttackPackage() {
		Dictionary<int, Dictionary<int, List<HKAttackParams>>> attackData = ParseAttackPackage(heroAttackPackageList);
		return attackData;
	}

	public void SendAttackPackagesToServer() {
		Dictionary<int, Dictionary<int, List<HKAttackParams>>> attackData = ParseAttackPackage(heroAttackPackageList);
		if (null == attackData || attackData.Count <= 0) {
			return;
		}
		// The hero batch is sent with true and the mercenary batch with false; a list is cleared
		// only after a non-empty send, so hits that did not parse stay in it.
		HKRequestManager.getInstance().reqAttackHurtDelaySend(attackData, true);
		heroAttackPackageList.Clear();
		HKDebug.Log(" attack infos " + attackData);
	}

	public void SendMercenAttackPackageToServer() {
		Dictionary<int, Dictionary<int, List<HKAttackParams>>> attackData = ParseAttackPackage(mercenAttackPackageList);
		if (null == attackData || attackData.Count <= 0) {
			return;
		}
		HKRequestManager.getInstance().reqAttackHurtDelaySend(attackData, false);
		mercenAttackPackageList.Clear();
	}

	/// <summary>
	/// 清空攻击包数据
	/// </summary>
	public void ClearAttackSendPackage() {
		// Both attack lists are emptied without sending anything.
		if (null != this.heroAttackPackageList) {
			this.heroAttackPackageList.Clear();		
		}
		if (null != this.mercenAttackPackageList) {
			this.mercenAttackPackageList.Clear();
		}
	}

	/// <summary>
	/// 技能字典 播放时间记录初始化
	/// </summary>
	public void ResetSpellPlayDic() {
		// Clears the play-time records that GetMinSpellByDic reads.
		if (null != this.spellPlayIntervalDic) {
			this.spellPlayIntervalDic.Clear();
		}
	}

	/// <summary>
	/// 获取当前释放最小cd技能
	/// </summary>
	/// <returns>The minimum spell C.</returns>
	public int[] GetMinSpellByDic() {
		// Finds the entry with the smallest recorded time; e.g. {101: 1.5, 102: 0.25} returns
		// {102, 250}, the time turned to whole milliseconds.
		int minIntervalSpellId = -1;
		float maxIntervalTime = float.MaxValue;
		foreach (KeyValuePair<int, float> item in spellPlayIntervalDic) {
			float intervarl = item.Value;
			if (intervarl < maxIntervalTime) {
				minIntervalSpellId = item.Key;
				maxIntervalTime = intervarl;
			}
		}
		if (minIntervalSpellId != -1) {
			//毫秒级
			return new int[2] { minIntervalSpellId, (int)(maxIntervalTime * 1000) };
		}
		// With no records the result is null.
		return null;
	}

}
