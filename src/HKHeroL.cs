/*
 * Drives the locally controlled hero: spells grouped by shortcut key, combo chaining,
 * dash-to-target casts, switching into and out of turned forms, and showing other players as they
 * come into view. UpdateSpellShortkeys rebuilds the groups through InstallSpellDataById into
 * spellShortKeys. SpellByShortKey and SpellByShortNet read those groups to either play a spell
 * locally (RushPlaySpell) or ask the server to cast it (SendAttackMessage). TurnPlayerState,
 * BindLogicScript and TurnAfaterExecute build a turned form and make it the sprite manager's Hero;
 * ResumeHuman moves the stored human form back into place and destroys the turned object. A
 * coroutine started in Init drains the queue of entering players.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HKHeroL : HKPlayerL
{
public Transform cameraAnchor;
public GameObject hideCircleGo;
/// <summary>
/// Written only through ChangeEnterInstancePos in the code shown here.
/// </summary>
public static Vector3 enterInstancePos;

/// <summary>
/// Read by TurnPlayerState for the turned level and by BindLogicScript for the spells a turned
/// state learns.
/// </summary>
public HKTurnedData TurnedData = new HKTurnedData();
/// <summary>
/// Search radius and maximum dash length in RushPlaySpell; a target farther than this makes the
/// spell play in place.
/// </summary>
public float SpellRushDistance = 10;
public List<int> NormalAttackSpellIds = new List<int>();
/// <summary>
/// Id of the spell queued to follow the current one; the combo code writes it, and -1 means nothing
/// has been queued yet.
/// </summary>
public int spellNextId = -1;
/// <summary>
/// Ordered spell list for each shortcut key. The NormalAttack list is sorted by combo_index,
/// highest first. Other lists keep install order, and their first entry carries the averaged
/// cooldown.
/// </summary>
public Dictionary<HKSpellDefine.SpellShortKey, List<HKSpellDataL>> spellShortKeys = new Dictionary<HKSpellDefine.SpellShortKey, List<HKSpellDataL>>();
/// <summary>
/// Last spell id sent to the server. SendAttackMessage uses it to drop an unforced repeat while the
/// facing is unchanged.
/// </summary>
public int lastSendSpellId = -1;
/// <summary>
/// FIFO queue of players entering view, kept free of duplicate playerId values and consumed one
/// entry per loop by AddOtherPlayerEnterHeroEyes.
/// </summary>
protected List<ProtocolDefine_100101> willShowHeroEyesPlayer = new List<ProtocolDefine_100101>();
/// <summary>
/// Players currently shown in the main city, keyed by LocalId; SwitchShowPlayer caps its size at
/// maxShowNumber.
/// </summary>
protected Dictionary<string, HKPlayerL> ShowInMainCityPlayer = new Dictionary<string, HKPlayerL>();
protected int maxShowNumber = 10;
public GameObject directionArrowFX;

/// <summary>
/// Marks the hero as Friendly and attaches the movement-direction effect. It then starts the
/// coroutine, so queued players are only turned into sprites after Init has run.
/// </summary>
public override void Init(HKSpriteData _spriteData, string _localId)
{
base.Init( _spriteData,  _localId);
power = HKSpriteDefine.HKSpritePower.Friendly;
// An existing child named this way is reused; a new one is loaded and parented at the local origin
// only when none is found.
directionArrowFX = HKFindTools.FindChildByName(HKTransform, "FX_Com_Move_Direction");
if ((null == directionArrowFX))
{
directionArrowFX = HKResLoad.GetInstance().Load("FX_Com_Move_Direction", true, AssetBundleType.Prefab, "FX/CH/COM", false) as GameObject;
if ((null != directionArrowFX))
{
directionArrowFX.transform.parent = HKTransform;
directionArrowFX.transform.localPosition = Vector3.zero;
}
}
// The listener only logs the new VIP level.
HKSingletonMonoBehaviour<HKEventController>.GetInstance().AddGlobleEventListener<int>(this, "vip_level_change", delegate (int obj) 
{
HKDebug.Log("vip 等级变化 =" + obj, "g", "HKDEBUG");
}
)
;
base.StartCoroutine(AddOtherPlayerEnterHeroEyes());
}
/// <summary>
/// Runs the AI behavior each frame after the base update, only when one is assigned (for example by
/// ToAutoFightInInstance).
/// </summary>
public override void Update()
{
base.Update();
if (Behavior != null)
{
Behavior.Process();
}
}
public void AddPlayerEnterHeroEyes(ProtocolDefine_100101 _info)
{
// Null input is ignored. An info whose playerId is already queued is dropped, so the same player
// reported twice before the coroutine runs is spawned once.
if ((_info != null))
{
{ int SYM = 0; for (; SYM < willShowHeroEyesPlayer.Count; SYM++)  { ProtocolDefine_100101 _inOther = willShowHeroEyesPlayer[SYM];
{
if ((_inOther.playerId == _info.playerId))
{
return;
}
}
}
}
willShowHeroEyesPlayer.Add(_info);
}
}
/// <summary>
/// Linear search of the pending queue; returns the first entry with this playerId, or null if the
/// player is not queued.
/// </summary>
public ProtocolDefine_100101 GetPlayerInEyes(int _playerId)
{
{ int SYM = 0; for (; SYM < willShowHeroEyesPlayer.Count; SYM++)  { ProtocolDefine_100101 _innerOther = willShowHeroEyesPlayer[SYM];
{
if ((_innerOther.playerId == _playerId))
{
return _innerOther;
}
}
}
}
return null;
}
public void RemoveWillShowPlayer(ProtocolDefine_100101 _willShowInfo)
{
if ((_willShowInfo == null))
{
return;
}
if (willShowHeroEyesPlayer.Contains(_willShowInfo))
{
willShowHeroEyesPlayer.Remove(_willShowInfo);
}
}
/// <summary>
/// Runs for as long as the hero's coroutines run. Each pass handles at most the head of the queue
/// and then removes it, even when no sprite was created, so a failed entry is never retried. Five
/// queued players take five passes, with a frame yield between them.
/// </summary>
IEnumerator AddOtherPlayerEnterHeroEyes()
{
while (true)
{
if ((willShowHeroEyesPlayer.Count > 0))
{
ProtocolDefine_100101 otherPlayerInfo = willShowHeroEyesPlayer[0];
if ((otherPlayerInfo != null))
{
HKDebug.Log("other player info = " + otherPlayerInfo.playerId + "   time = " + Time.time, "g", "HKDEBUG");
HKPlayerData playerdata = otherPlayerInfo.CreatePlayerData();
if ((playerdata != null))
{
HKPlayerL playerl = null;
// Only players missing from the manager's otherPlayers, keyed by the id as a string, are spawned.
// For a known id playerl stays null, all setup below is skipped and the entry is simply discarded.
if ((!HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers.ContainsKey(playerdata.id + string.Empty)))
{
playerl = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddPlayerEnterMap(playerdata, new Vector3(otherPlayerInfo.x, otherPlayerInfo.y, otherPlayerInfo.z), false, true);
}
if ((null != playerl))
{
otherPlayerInfo.InitPlayerL(playerl);
// In the main city, visuals go through SwitchShowPlayer so the display cap applies; elsewhere
// clothing, equipment effects and mercenaries are always applied.
if ((HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_MainCity"))
{
SwitchShowPlayer(otherPlayerInfo, playerl);
}
else
{
otherPlayerInfo.ChangePlayerCloth(playerl);
otherPlayerInfo.RefershEquipEffect(playerl);
otherPlayerInfo.AddMercenByPlayer(playerl);
}
otherPlayerInfo.PlayerEnterEndEvent(playerl);
otherPlayerInfo.initPlayerHeadInfo(playerl);
// In scuffle scenes the sprite's layer and power change so that it counts as a scuffle participant
// rather than keeping its default power.
if (CommonTools.IsInScuffleScene())
{
playerl.gameObject.layer = LayerMask.NameToLayer("HKPlayerLayer");
playerl.power = HKSpriteDefine.HKSpritePower.Scuffle;
}
// In a rift, other players get their own AI behavior, which is enabled and entered at once.
if (CommonTools.IsInRift())
{
playerl.Behavior = new HKAi_Behavior(playerl);
playerl.Behavior.Enable = true;
playerl.Behavior.Enter();
}
}
}
}
willShowHeroEyesPlayer.RemoveAt(0);
}
// A zero-second wait still yields, so the loop processes roughly one queued player per frame.
yield return new WaitForSeconds(0f);
}
}
/// <summary>
/// Below the cap, the player's clothing, equipment effects and mercenaries are applied and its
/// LocalId is registered. At the cap it is hidden through its mesh renderers. With 10 already
/// shown, the 11th player is hidden. A LocalId that is already registered gets its visuals again
/// but does not add to the count.
/// </summary>
public void SwitchShowPlayer(ProtocolDefine_100101 _info, HKPlayerL _playerL)
{
if ((_info == null || null == _playerL))
{
return;
}
if ((ShowInMainCityPlayer.Count < maxShowNumber))
{
_info.ChangePlayerCloth(_playerL);
_info.RefershEquipEffect(_playerL);
_info.AddMercenByPlayer(_playerL);
if ((!ShowInMainCityPlayer.ContainsKey(_playerL.LocalId)))
{
ShowInMainCityPlayer.Add(_playerL.LocalId, _playerL);
HKDebug.Log("当前显示队列人数 = " + ShowInMainCityPlayer.Count, "g", "HKDEBUG");
}
}
else
{
_playerL.ShowOrHideByMeshRender(false, true, false);
}
}
public void ClearMainCityPlayer()
{
// Only empties the registry; players already hidden or shown keep their state, and the count
// starts again from zero.
if ((ShowInMainCityPlayer != null))
{
ShowInMainCityPlayer.Clear();
}
}
/**
* 这个应该是删除主角显示的玩家id，对玩家的数据并没有立马清除
*/
public void RemoveShowInMainCityPlayer(HKPlayerL _player)
{
// Removing an entry frees a slot, so the next SwitchShowPlayer call can show one more player.
// Players hidden earlier are not re-shown here.
if ((null == _player))
{
return;
}
if (ShowInMainCityPlayer.ContainsKey(_player.LocalId))
{
ShowInMainCityPlayer.Remove(_player.LocalId);
HKDebug.Log("当前显示队列人数 = " + ShowInMainCityPlayer.Count, "g", "HKDEBUG");
}
}
/// <summary>
/// After the base install, finds the spell's key index in the server spell data and turns it into a
/// shortcut key. It then appends the spell to that key's group. Returns null when the server data
/// or the key is missing, or when the group already holds this id; in those cases the base install
/// has still happened. Each install re-sorts the group or recomputes its cooldowns.
/// </summary>
public override HKSpellDataL InstallSpellDataById(int _spellId)
{
HKSpellDataL _spellDataL = base.InstallSpellDataById(_spellId);
if ((_spellDataL == null))
{
HKDebug.Log("获取不到主角技能 id = " + _spellId, "g", "HKDEBUG");
return null;
}
else
{
HKSpellItemData _dataItem = null;
if ((!HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.TryGetValue(_spellId, out _dataItem)))
{
return null;
}
int _index = _dataItem.key;
HKSpellDefine.SpellShortKey _shortKey = HKSpellDefine.TranslateIndexToShortKey(_index);
if ((_shortKey == HKSpellDefine.SpellShortKey.None))
{
HKDebug.Error("获取不到技能" + _spellId + "快捷键信息:" + _index, "HKDEBUG");
return null;
}
_spellDataL.SpellShortKey = _shortKey;
List<HKSpellDataL> _shortKeys = null;
if ((!spellShortKeys.TryGetValue(_spellDataL.SpellShortKey, out _shortKeys)))
{
_shortKeys = new List<HKSpellDataL>();
spellShortKeys.Add(_spellDataL.SpellShortKey, _shortKeys);
}
{ int SYM = 0; for (; SYM < _shortKeys.Count; SYM++)  { HKSpellDataL _iDataL = _shortKeys[SYM];
{
if ((_iDataL == null))
{
continue;
}
if ((_iDataL.Data.id == _spellId))
{
return null;
}
}
}
}
_shortKeys.Add(_spellDataL);
if ((_spellDataL.SpellShortKey == HKSpellDefine.SpellShortKey.NormalAttack))
{
// Descending combo_index: entries with combo_index 1, 2 and 3 end up in the order 3, 2, 1.
_shortKeys.Sort(delegate (HKSpellDataL _one, HKSpellDataL _other) 
{
return _other.Data.combo_index.CompareTo(_one.Data.combo_index);
}
)
;
}
else
{
// For grouped skills only the first entry runs a real cooldown: the others get IsCdZero. The first
// entry's RunTimeCD becomes the mean of (cool_time - reduction). Example: cool_time 10 with
// reduction 2, plus cool_time 6, gives (8 + 6) / 2 = 7.
float _sumCd = 0;
{ int SYM = 0; for (; SYM < _shortKeys.Count; SYM++)  { HKSpellDataL _iDataL = _shortKeys[SYM];
{
if ((_iDataL != null))
{
if ((SYM != 0))
{
_iDataL.IsCdZero = true;
}
float _reduceCD = GetReduceCDBySkillId(_iDataL.Data.id);
_sumCd += (_iDataL.Data.cool_time - _reduceCD);
}
}
}
}
if ((_shortKeys.Count > 0))
{
HKSpellDataL _one = _shortKeys[0];
_one.RunTimeCD = (_sumCd / _shortKeys.Count);
HKDebug.Log("技能 = " + _one.Data.id + "    avg cd time = " + _one.RunTimeCD, "g", "HKDEBUG");
}
}
return _spellDataL;
}
}
/// <summary>
/// Plays the death action and tells the current level play about the death before the base death
/// logic runs.
/// </summary>
public override void Dead()
{
HKDebug.Log("主角死亡了" + this, "g", "HKDEBUG");
if ((ActionPlayAction != null))
{
ActionPlayAction.DeadAction();
}
if ((null != HKGuanQiaPlay.Instance))
{
HKGuanQiaPlay.Instance.HeroDeath();
}
base.Dead();
}
/// <summary>
/// The reborn window opens only outside the listed scenes, the guild boss scene and hunt-kill mode;
/// in those cases the method returns without opening anything.
/// </summary>
public override void DeadActionEnd()
{
if ((HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_1V1Test"))
{
return;
}
if ((HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_LeiTaiSai"))
{
return;
}
if ((HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_PveTianTi"))
{
return;
}
if ((HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_Loading"))
{
return;
}
if ((HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_ShiLianZhiDi"))
{
return;
}
if ((HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_Dungeon"))
{
return;
}
if ((HKApplicationEvent.IsInGuildBossScene()))
{
return;
}
if ((CommonTools.IsInHuntKill()))
{
return;
}
HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.RebornWindow, false);
}
/// <summary>
/// Network version of SpellByShortKey: it picks a spell from the groups and calls SendAttackMessage
/// instead of playing it locally. A key with the same group as the current spell advances only at
/// stage A2. A different key sends that group's first spell, forced when its priority beats the
/// current one. With no current spell, a cast starts only from run, idle or hit-after.
/// </summary>
public void SpellByShortNet(HKSpellDefine.SpellShortKey _shortKey)
{
if ((IsDead()))
{
HKDebug.Log("角色已经死亡，不能释放技能", "g", "HKDEBUG");
return;
}
if ((!spellShortKeys.ContainsKey(_shortKey)))
{
HKDebug.Log("没有此技能快捷键！！！", "g", "HKDEBUG");
return;
}
if ((_shortKey == HKSpellDefine.SpellShortKey.Roll))
{
HKDebug.Log("Roll", "g", "HKDEBUG");
}
if ((CurrentSpellDataL != null))
{
if ((CurrentSpellDataL.SpellShortKey == _shortKey))
{
if ((CurrentSpellDataL.AttackStage != HKSpellDefine.SpellPlayStage.A2))
{
return;
}
List<HKSpellDataL> _shortKeys;
if ((!spellShortKeys.TryGetValue(_shortKey, out _shortKeys)))
{
HKDebug.Log("无法获取到当前技能队列", "g", "HKDEBUG");
return;
}
int _index = _shortKeys.IndexOf(CurrentSpellDataL);
if ((_index == -1))
{
HKDebug.Log("无法获取当前技能的具体位置", "g", "HKDEBUG");
return;
}
// Past the last entry, NormalAttack wraps to index 0 (with 3 entries, index 2 is followed by index
// 0); other keys stop here.
if ((_index >= _shortKeys.Count - 1))
{
HKDebug.Log("当前技能是队列最后的位置 = " + CurrentSpellDataL.Data.id, "g", "HKDEBUG");
_index = -1;
if ((_shortKey != HKSpellDefine.SpellShortKey.NormalAttack))
{
return;
}
}
HKSpellDataL _spelLDataL = _shortKeys[_index + 1];
if ((_spelLDataL != null))
{
SendAttackMessage(_spelLDataL.Data.id, false, 0.1f);
isHaveNextSpell = true;
}
}
else
{
List<HKSpellDataL> _shortKeys;
if ((spellShortKeys.TryGetValue(_shortKey, out _shortKeys)
&& _shortKeys.Count > 0))
{
HKSpellDataL _newSpellDataL = _shortKeys[0];
HKSpellDataBase _newSpellDataBase = _newSpellDataL.Data;
if ((_newSpellDataBase != null))
{
// A higher priority interrupts the current spell; otherwise the send is unforced and
// isHaveNextSpell marks a follow-up.
bool _isForce = (_newSpellDataBase.priority > CurrentSpellDataL.Data.priority);
SendAttackMessage(_newSpellDataBase.id, _isForce, 0.1f);
if ((!_isForce))
{
isHaveNextSpell = true;
}
}
}
}
}
else
{
if ((IsRunOrIdle()
|| IsHitAfter))
{
IsHitAfter = false;
// Indexing directly is safe here because ContainsKey was checked above.
List<HKSpellDataL> _shortKeys = spellShortKeys[_shortKey];
if ((_shortKeys.Count > 0))
{
// Clears the last-sent id before a fresh forced cast that has no delay.
lastSendSpellId = -1;
int _spellId = _shortKeys[0].Data.id;
SendAttackMessage(_spellId, true, 0);
}
}
}
}







/// <summary>
/// Local version of the shortcut logic; in multi-player PVP it stops revive handling and defers to
/// SpellByShortNet. A key with the same group as the current spell chains only at stage A2. A
/// different key rushes at once when the current spell is at A3 or has lower priority; otherwise
/// the new id is queued in spellNextId.
/// </summary>
public void SpellByShortKey(HKSpellDefine.SpellShortKey _shortKey)
{
if (CommonTools.IsInMorePVP())
{
HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().StopRevieSprite();
SpellByShortNet(_shortKey);
return;
}
if ((IsDead()))
{
HKDebug.Log("角色已经死亡，不能释放技能", "g", "HKDEBUG");
return;
}
if ((!spellShortKeys.ContainsKey(_shortKey)))
{
HKDebug.Log("没有此技能快捷键！！！", "g", "HKDEBUG");
return;
}
if ((CurrentSpellDataL != null))
{
if ((CurrentSpellDataL.SpellShortKey == _shortKey))
{
if ((CurrentSpellDataL.AttackStage != HKSpellDefine.SpellPlayStage.A2))
{
return;
}
List<HKSpellDataL> _shortKeys;
if ((!spellShortKeys.TryGetValue(_shortKey, out _shortKeys)))
{
HKDebug.Log("无法获取到当前技能队列", "g", "HKDEBUG");
return;
}
int _index = _shortKeys.IndexOf(CurrentSpellDataL);
if ((_index == -1))
{
HKDebug.Log("无法获取当前技能的具体位置", "g", "HKDEBUG");
return;
}
if ((_index >= _shortKeys.Count - 1))
{
HKDebug.Log("当前技能是队列最后的位置 = " + CurrentSpellDataL.Data.id, "g", "HKDEBUG");
_index = -1;
if ((_shortKey != HKSpellDefine.SpellShortKey.NormalAttack))
{
return;
}
}
HKSpellDataL _spelLDataL = _shortKeys[_index + 1];
if ((_spelLDataL != null))
{
if ((_shortKey == HKSpellDefine.SpellShortKey.NormalAttack))
{
HKDebug.Log("连续普通攻击", "g", "HKDEBUG");
string _animationName = _spelLDataL.LocalData.actionName;
if ((!string.IsNullOrEmpty(_animationName)))
{
// The action name is split on '.'; the second segment is the animation state to switch to, and a
// name without a '.' aborts the chain.
string[] _detailName = _animationName.Split('.');
if ((_detailName.Length <= 1))
{
return;
}

if ((ActionPlayAction != null))
{
ActionPlayAction.TransitionActionByName(_detailName[1], true);
if (_index < _shortKeys.Count - 1)
{
isHaveNextSpell = true;
spellNextId = HKSpellDefine.NEXT_TRANSLATE_ID;
}
}
}
}
else
{
// Non-normal chains are not played here; only the next id is queued for later.
spellNextId = _spelLDataL.Data.id;
isHaveNextSpell = true;
}
}
}
else
{
List<HKSpellDataL> _shortKeys;
if ((spellShortKeys.TryGetValue(_shortKey, out _shortKeys)
&& _shortKeys.Count > 0))
{
HKSpellDataL _newSpellDataL = _shortKeys[0];
HKSpellDataBase _newSpellDataBase = _newSpellDataL.Data;
if ((_newSpellDataBase != null))
{
if (currentSpellDataL.AttackStage == HKSpellDefine.SpellPlayStage.A3)
{
RushPlaySpell(_newSpellDataBase.id);
}
else
{
if ((_newSpellDataBase.priority > currentSpellDataL.Data.priority))
{
RushPlaySpell(_newSpellDataBase.id);
}
else
{
spellNextId = _newSpellDataBase.id;
isHaveNextSpell = true;
}
}
}
}
}
}
else
{
// Starts from rest only while running, idle or hit-after, and IsHitAfter is cleared even when the
// group is empty.
if ((IsRunOrIdle()
|| IsHitAfter))
{
List<HKSpellDataL> _shortKeys = spellShortKeys[_shortKey];
if ((_shortKeys.Count > 0))
{
int _spellId = _shortKeys[0].Data.id;
RushPlaySpell(_spellId);
}
IsHitAfter = false;
}
}
}
/// <summary>
/// Queues the spell that follows _spelLDataL in its shortcut group. NormalAttack is ignored, and
/// for other keys a spell at the end of its group queues nothing.
/// </summary>
public virtual void PlayNextSpellByShortKey(HKSpellDataL _spelLDataL)
{
if ((_spelLDataL.SpellShortKey == HKSpellDefine.SpellShortKey.NormalAttack))
{
return;
}
// These two ids are swapped for fixed other ids before the group lookup, so the lookup is done
// with the replacement entry.
if ((_spelLDataL.Data.id == 2005))
{
_spelLDataL = GetSpellDataById(2009);
}
if ((_spelLDataL.Data.id == 2019))
{
_spelLDataL = GetSpellDataById(2018);
}
List<HKSpellDataL> _shortKeys;
if ((!spellShortKeys.TryGetValue(_spelLDataL.SpellShortKey, out _shortKeys)))
{
HKDebug.Log("无法获取到当前技能队列", "g", "HKDEBUG");
return;
}
int _index = _shortKeys.IndexOf(_spelLDataL);
if ((_index == -1))
{
HKDebug.Log("无法获取当前技能的具体位置", "g", "HKDEBUG");
return;
}
if ((_index >= _shortKeys.Count - 1))
{
HKDebug.Log("当前技能是队列最后的位置 = " + CurrentSpellDataL.Data.id, "g", "HKDEBUG");
_index = -1;
if ((_spelLDataL.SpellShortKey != HKSpellDefine.SpellShortKey.NormalAttack))
{
return;
}
}
HKSpellDataL _nextDataL = _shortKeys[_index + 1];
isHaveNextSpell = true;
spellNextId = _nextDataL.Data.id;
}
public override void SpriteInjured(HKAttackParams _attackParams)
{
base.SpriteInjured(_attackParams);
}
/// <summary>
/// Picks the screen-shake strength. It is 0.15 by default and 0.2 when the hit-back force reaches
/// the hero's resistance. When only the knock-down force reaches its resistance, w is set to 0,
/// which skips the shake. Example: hit-back 5 against resistance 8 gives -3, then knock-down 4
/// against 3 gives 1, so there is no shake.
/// </summary>
public override void InjuredAction(HKAttackParams _attackParams)
{
base.InjuredAction(_attackParams);
HitForceInfo _hitForce = _attackParams.spellHitInfo;
if ((_hitForce == null))
{
HKDebug.Log("没有受击动作信息", "g", "HKDEBUG");
return;
}
Vector4 _screenShake = new Vector4(0.15f, 0.15f, 0.15f, 0.15f);
if ((_hitForce.hitBackForce - data.local_sprite_resistance.ResistanceHitBack >= 0))
{
_screenShake = new Vector4(0.2f, 0.2f, 0.2f, 0.2f);
}
else
{
if ((_hitForce.hitDownForce - data.local_sprite_resistance.ResistanceDown >= 0))
{
_screenShake.w = 0;
}
}
if ((_screenShake.w > 0))
{
HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(_screenShake.x, _screenShake.y, _screenShake.z, _screenShake.z);
}
}
/// <summary>
/// Empty override, so this hook does nothing for the hero; shaking is decided in InjuredAction.
/// </summary>
public override void InjuredShakScreen(HKAttackParams _attackParasm)
{ }
/// <summary>
/// In level play it triggers controller rumble and reports the damage number. In multi-player PVE
/// it resolves the attacker's server id and reports the hit. The heroHit event is always raised
/// before the base damage logic.
/// </summary>
public override bool InjuredDam(HKAttackParams _attackParams)
{
if ((null != HKGuanQiaPlay.Instance && HKGuanQiaPlay.Instance.data != null && _attackParams != null))
{
HKApplicationEvent.Xbox360Shake(0.3f);
if ((null != HKGuanQiaPlay.Instance))
{
HKGuanQiaPlay.Instance.HeroInjured(_attackParams.dam.damNum);
}
}
if ((CommonTools.IsInMultiPVESceneForJuredDam(_attackParams.source))
&& _attackParams != null && !_attackParams.target.IsDead())
{
int _sourceId = _attackParams.source.Data.id;
// A monster 1450 reports its parentId, and another monster with a parent reports the parent's
// LocalId parsed as an int. A player reports its data id.
if (_attackParams.source is HKSpriteMonsterL)
{
if (_attackParams.source is HKMonster_1450)
{
_sourceId = ((HKMonster_1450)_attackParams.source).parentId;
}
else if (null != ((HKSpriteMonsterL)_attackParams.source).monsterParent)
{
_sourceId = int.Parse(((HKSpriteMonsterL)_attackParams.source).monsterParent.LocalId);
}
}
if (_attackParams.source is HKPlayerL)
{
_sourceId = ((HKPlayerL)_attackParams.source).Data.id;
}
// The target's LocalId must parse as an integer, or int.Parse throws.
int _targetId = int.Parse(_attackParams.target.LocalId);
int _spellId = _attackParams.spellL.Data.id;
// Elapsed time since the cast, cool_time minus the remaining cooldown, used only for the log.
float time = _attackParams.spellL.Data.cool_time - _attackParams.spellL.cdRts;
Log("技能经历时间 = " + time);
if ((HKApplicationEvent.IsInMultiPVEScene()))
{
HKRequestManager.getInstance().PlayerDam(_sourceId, _spellId, 1, _targetId);
}
HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().StopRevieSprite();
}
HKSingletonMonoBehaviour<HKEventController>.GetInstance().SendGlobleEvent("heroHit", _attackParams);
return base.InjuredDam(_attackParams);
}
public override void InjuredSound(HKAttackParams _attackParams)
{
base.InjuredSound(_attackParams);
if ((data.occupation == (int)HKSpriteDefine.HKPlayerState.Assassin))
{
HKAudio.Play("Sound_SpriteHit_Assassin", 1f);
}
else
{
if ((data.occupation == (int)HKSpriteDefine.HKPlayerState.Human))
{
// Range(0, 2) on ints excludes the maximum, so it yields 0 or 1 and each of the two sounds plays
// half the time.
int _rand = UnityEngine.Random.Range(0, 2);
if ((_rand == 0))
{
HKAudio.Play("Sound_Injure_with_man_1", 1f);
}
else
{
HKAudio.Play("Sound_Injure_with_man_2", 1f);
}
}
else
{
if ((data.occupation == (int)HKSpriteDefine.HKPlayerState.MoWu))
{
HKAudio.Play("Sound_SpriteHit_at_Hero_3", 1f);
}
}
}
}
/// <summary>
/// Plays the spell with a dash toward the target when conditions allow. It plays in place instead
/// when the spell is not a rush spell, in the 1V1 test scene, when the joystick is tilted, when no
/// enemy is found, or when the target is within DefaultAttackDistance or beyond SpellRushDistance.
/// Example: target 7 away with a default attack distance of 2 gives a dash of 5 at speed 18.
/// </summary>
public virtual void RushPlaySpell(int _spellId, float _transition = 0)
{
HKSpellDataBase _spellDataBase = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(_spellId);
if (_spellDataBase == null)
{
HKDebug.Error("无法获取技能模板", "HKDEBUG");
return;
}
HKSpellLocalData _local = HKSingletonMonoBehaviour<HKSpellLocalDataManager>.GetInstance().GetSpellLocalDataById(_spellId);
if ((null != _local))
{
if (!_local.isRushTarget)
{
PlaySpell(_spellId, 0f);
return;
}
}
if ((HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_1V1Test"))
{
PlaySpell(_spellId, 0.1f);
return;
}
if (HKJoystickListener.joystickAngle != 0)
{
PlaySpell(_spellId, 0.1f);
return;
}
HKSpriteL targetSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(HKTransform, SpellRushDistance, 180f, this, HKSpriteDefine.HKSpritePower.Enemy);
if ((null == targetSprite))
{
PlaySpell(_spellId, 0.1f);
return;
}
float between = Vector3.Distance(HKTransform.position, targetSprite.HKTransform.position);
if (between <= DefaultAttackDistance || between > SpellRushDistance)
{
PlaySpell(_spellId, 0.1f);
return;
}
HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.LookAt(targetSprite.transform);
HKSpellLocalData _spellLocalData = HKSingletonMonoBehaviour<HKSpellLocalDataManager>.GetInstance().GetSpellLocalDataById(_spellId);
string _animationName = _spellLocalData.actionName;
// The first '#' segment of the action name is the animation state held during the dash.
string[] _detailName = _animationName.Split('#');
if (_detailName.Length > 0)
{
string _animationName2 = _detailName[0];
if (string.IsNullOrEmpty(_animationName2))
{
HKDebug.Error("无法获取到动作名称", "HKDEBUG");
return;
}
if ((ActionPlayAction != null))
{
HKSpellDataL _spellDataL = GetSpellDataById(_spellId);
// The cooldown check comes before any dash, so a spell that is not ready neither moves nor plays
// effects.
if ((!_spellDataL.IsUse()))
{
return;
}
IsCanbeRun = false;
ActionPlayAction.PlayActionByName(_animationName2, 0f);
// Speed 0 freezes the pose while the hero dashes; the arrival callback sets it back to 1 before
// the spell plays.
HKAnimator.speed = 0;
HKEffectDataBase _effectData = new HKEffectDataBase();
_effectData.path = "FX/CH/COM/FX_CH_Com_DownDust_A";
_effectData.IsRelativelyCoordinate = true;
HKAudio.Play("roll", 1f);
HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_effectData, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);
HKEffectDataBase _effectData2 = new HKEffectDataBase();
_effectData2.path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_Man_Skill_Chongfeng_01";
_effectData2.IsRelativelyCoordinate = true;
HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_effectData2, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);
// An afterimage clone of the hero gets the occlusion shader (tinted in the Fire form) and is
// destroyed 0.6 s later.
GameObject cloneGo = HKToolsUtil.CreateBlurWithGameobject(HKTransform.gameObject, _animationName2);
HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(cloneGo, HKShaderDefine.HKShaderType.Occlusion, 1f, delegate (HKChangeShaderBase _changeShaderBase) 
{
if ((playerState == HKSpriteDefine.HKPlayerState.Fire && (null != _changeShaderBase)))
{
_changeShaderBase.color01 = new Color(0.38039216f, 0.11764706f, 0.007843138f);
}
}
);
vp_Timer.In(0.6f, delegate () 
{
UnityEngine.Object.Destroy(cloneGo);
}
);
// The dash stops DefaultAttackDistance short of the target. The callback then acts on the
// manager's current Hero, which plays the spell with the caller's transition time.
HKToolsUtil.RushMove(HKTransform, targetSprite.HKTransform, between - DefaultAttackDistance, 18f, delegate () 
{
float time = Vector3.Distance(HKTransform.position, targetSprite.HKTransform.position);
HKDebug.Log("between distance = " + time, "g", "HKDEBUG");
HKDebug.Log("移动完成", "g", "HKDEBUG");
HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKAnimator.speed = 1;
HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.PlaySpell(_spellId, _transition);
}
);
}
}
}
/// <summary>
/// Passes straight through to the base PlaySpell.
/// </summary>
public override HKSpellDataL PlaySpell(int _spellId, float _transitionTime = 0f)
{
return base.PlaySpell(_spellId, _transitionTime);
}
/**
* 是否禁止使用药水
*/
public bool IsDisableMedicine()
{
// True while the MEDICINE action is disabled on the hero.
return IsDisableAction(HKSpriteDefine.HKDisableAction.MEDICINE);
}
public override HKSpellDataL UnInstallSpellById(int _spellId)
{
// Clears the spell's shortcut key and removes the first entry with this id from its group. The
// averaged cooldown of the remaining entries is not recomputed.
HKSpellDataL _spellDataL = base.UnInstallSpellById(_spellId);
if ((_spellDataL != null))
{
HKSpellDefine.SpellShortKey _lastShortKey = _spellDataL.SpellShortKey;
_spellDataL.SpellShortKey = HKSpellDefine.SpellShortKey.None;
List<HKSpellDataL> _shortKeys = null;
if ((spellShortKeys.TryGetValue(_lastShortKey, out _shortKeys)))
{ int SYM = 0; for (; SYM < _shortKeys.Count; SYM++)  { HKSpellDataL _iDataL = _shortKeys[SYM];
{
if ((_iDataL.Data.id == _spellId))
{
_shortKeys.RemoveAt(SYM);
break;
}
}
}
}
}
return _spellDataL;
}
public override void UnloadAllSpell()
{
// Removes every key as well, so ContainsKey checks in the shortcut methods fail until
// UpdateSpellShortkeys rebuilds the groups.
base.UnloadAllSpell();
spellShortKeys.Clear();
}
public HKSpellDataL GetFirtSpellByGroupIndex(HKSpellDefine.SpellShortKey _shortKey)
{
// Returns the group's first spell, which carries the averaged cooldown, or null when there are no
// groups, the key is missing or the group is empty.
if ((spellShortKeys.Count <= 0))
{
return null;
}
List<HKSpellDataL> _shortKeys = null;
if ((spellShortKeys.TryGetValue(_shortKey, out _shortKeys) && _shortKeys.Count > 0))
{
return _shortKeys[0];
}
return null;
}
public List<HKSpellDataL> GetSpellGroupByGroupIndex(HKSpellDefine.SpellShortKey _shortKey)
{
// Returns the live list, not a copy, so changes made by the caller alter the hero's shortcut
// groups.
if ((spellShortKeys.Count <= 0))
{
return null;
}
List<HKSpellDataL> _shortKeys = null;
if ((spellShortKeys.TryGetValue(_shortKey, out _shortKeys) && _shortKeys.Count > 0))
{
return _shortKeys;
}
return null;
}
public virtual void UpdateSpellShortkeys(Dictionary<int, List<int>> _netShortKeys)
{
// Full rebuild: unloads every spell, then installs the server key map in ascending index order.
// Keys 3 and 1 are processed as 1, then 3. Spells whose occupation_id differs from the current
// playerState are skipped.
UnloadAllSpell();
List<int> _listKeys = new List<int>();

foreach (int item in _netShortKeys.Keys)
{
_listKeys.Add(item);
}
_listKeys.Sort();

foreach (int _iIndex in _listKeys)
{
int _index = _iIndex;
HKSpellDefine.SpellShortKey _shortKey = HKSpellDefine.TranslateIndexToShortKey(_index);
if ((_shortKey != HKSpellDefine.SpellShortKey.None))
{
List<HKSpellDataL> _shortKeys = null;
// The group is created even when none of its spells install, leaving a key with an empty list. The
// shortcut methods handle this through their Count > 0 checks.
if ((!spellShortKeys.TryGetValue(_shortKey, out _shortKeys)))
{
_shortKeys = new List<HKSpellDataL>();
spellShortKeys.Add(_shortKey, _shortKeys);
}
List<int> _iddList = null;
if ((_netShortKeys.TryGetValue(_index, out _iddList)))
{ int SYM = 0; for (; SYM < _iddList.Count; SYM++)  { int _id = _iddList[SYM];
{
int _tempId = _id;
HKSpellDataBase _spellDataBase = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(_tempId);
// GetSpellDataById must find every id in the map, because its result is used without a null check.
if ((_spellDataBase.occupation_id == (int)playerState))
{
InstallSpellDataById(_tempId);
}
}
}
}
}
}
}
public virtual void InstallNormalAttackSpell()
{ }
public void AddMercen(HKMercenL _mercenL)
{
// An existing entry with the same LocalId is replaced by the new mercenary.
if ((mercenLs.ContainsKey(_mercenL.LocalId)))
{
mercenLs.Remove(_mercenL.LocalId);
}
mercenLs.Add(_mercenL.LocalId, _mercenL);
}
public void RemoveMercen(string _mercenLocalId)
{
if ((mercenLs.ContainsKey(_mercenLocalId)))
{
mercenLs.Remove(_mercenLocalId);
}
}
public void HeroTransAction(HKSpriteDefine.HKPlayerState playerState)
{
// The transformation animation plays only while no turned state is active; the parameter is not
// read.
if ((currentPlayerState != HKSpriteDefine.HKPlayerState.None))
{
return;
}
if ((ActionPlayAction != null))
{
ActionPlayAction.PlayActionByName("STATE_OTHER.Trans", 0f);
}
}
public override bool RunAction(string _animationName, float _ratio = 1, bool _isForce = false)
{
// When the base accepts the run, revive handling stops and the camera follow is set to a height
// damping of 15.
if ((base.RunAction(_animationName, _ratio, _isForce)))
{
HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().StopRevieSprite();
HKSmoothFollow _smoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
if ((null != _smoothFollow))
{
_smoothFollow.heightDamping = 15;
}
return true;
}
return false;
}
public override void NetMessage_PlaySpell(int _spellId, HKSpriteL _target, float _angle)
{
base.NetMessage_PlaySpell(_spellId, _target, _angle);
}
/**
* 寻找敌人目标
*/
public HKSpriteL AttackFindTargetByNet(int _spellId)
{
// Spells without local data and the three listed ids get no target. Other spells search for an
// enemy within twice defaultAutoFindDistance and a 180-degree angle: 5 gives a radius of 10. A
// found enemy with LOCK disabled is not returned.
HKSpellLocalData _localData = HKSingletonMonoBehaviour<HKSpellLocalDataManager>.GetInstance().GetSpellLocalDataById(_spellId);
if ((null == _localData))
{
return null;
}
if ((_spellId == 1703 || _spellId == 3005 || _spellId == 2006))
{
return null;
}
else
{
HKHeroL Hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
if ((null != Hero))
{
HKSpriteL _targetAutoSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(HKTransform, _localData.defaultAutoFindDistance * 2, 180f, this, HKSpriteDefine.HKSpritePower.Enemy);
if ((null != _targetAutoSprite))
{
if ((!_targetAutoSprite.IsDisableAction(HKSpriteDefine.HKDisableAction.LOCK)))
{
return _targetAutoSprite;
}
}
}
}
return null;
}
public void SendAttackMessage(int _id, bool _force = false, float _delay = 0.1f)
{
// An unforced resend of the last id is dropped only while the joystick direction equals the
// current yaw; turning lets it through.
if ((_id == lastSendSpellId) && lastSendSpellId != -1 && !_force)
{
if ((HKJoystickListener.JoystickByCurrentCameraRotation() == HKTransform.localEulerAngles.y))
{
return;
}
}
HKSpellDataL _spellDataL = GetSpellDataById(_id);
if ((_spellDataL != null))
{
if ((!_spellDataL.IsUse()))
{
HKDebug.Log("CD还有 = " + _spellDataL.cdRts + " s", "g", "HKDEBUG");
return;
}
}
// Recorded before the delay, so a second call within the delay already sees this id as the last
// one sent.
lastSendSpellId = _id;
vp_Timer.In(_delay, delegate () 
{
HKSpriteL targetSprite = AttackFindTargetByNet(_id);
// Target type code sent to the server: 2 for a monster, 1 for a player, 0 when no target; the
// target id is -1 without a target.
int _targetType = 0;
if ((null != (targetSprite as HKSpriteMonsterL)))
{
_targetType = 2;
}
else
{
if ((null != (targetSprite as HKPlayerL)))
{
_targetType = 1;
}
}
int _targetId = -1;
if ((null != targetSprite))
{
_targetId = targetSprite.Data.id;
}
isCanbeRun = false;
float _angle = HKTransform.eulerAngles.y;
// The cast angle is the yaw after facing the target, or the joystick direction relative to the
// camera when no target was found.
if ((null != targetSprite))
{
HKToolsUtil.HKLookAtIgnoreY(HKTransform, targetSprite.HKTransform);
_angle = HKTransform.eulerAngles.y;
}
else
{
_angle = HKJoystickListener.JoystickByCurrentCameraRotation();
}
HKRequestManager.getInstance().attackPlaySkill(_id, (sbyte)_targetType, _targetId, _angle);
AddDisableAction(HKSpriteStateDisableActionDefine.SpellStart_DisableRotate);
}
, null);
}
/// <summary>
/// Refuses a turn into the current state. Otherwise it disables the joystick, plays the camera
/// effects, gives 3 s of Banlock and clears all buffs. The turned level comes from TurnedData and
/// defaults to 1. It expects Behavior to be assigned, because its sub-nodes are cleared without a
/// null check.
/// </summary>
public override HKPlayerL TurnPlayerState(HKSpriteDefine.HKPlayerState _state, byte _lv = 1)
{
if ((currentPlayerState == _state))
{
HKDebug.Error("和当前状态相同，无法进行变身", "HKDEBUG");
return null;
}
HKJoystickListener.joystickEnable = false;
TurnedEffectAbout();
HKDebug.Log(gameObject.name + "主角变身无敌三秒", "g", "HKDEBUG");
AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(3, delegate () 
{
RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
HKDebug.Log(gameObject.name + "主角解除无敌", "g", "HKDEBUG");
}
);
SpriteBuff.RemoveAllBuff();
HKTurnedDefine.HkTurnedItem _hkturnedItem = null;
int _turnedLv = 1;
TurnedData.turnedItems.TryGetValue(_state, out _hkturnedItem);
if ((_hkturnedItem != null))
{
HKTurnedDataBase _turnedDataBase = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData(_hkturnedItem.id);
_turnedLv = _turnedDataBase.turned_level;
}
HKPlayerL _playerL = base.TurnPlayerState(_state, (byte)_turnedLv);
Behavior.RemoveAllSubNodes();
HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, delegate () 
{
HKCommondSetting.IsHeroAutoInstance = HKCommondSetting.IsHeroAutoInstance;
}
);
return _playerL;
}
/// <summary>
/// Needs a model, the old sprite and a real state, otherwise it returns null. It makes sure the
/// model has HKHeroAR and HKHeroTurnedL, and initializes the turned sprite with the old sprite's
/// data and LocalId. It keeps the old sprite as humanPlayerL for ResumeHuman, then replaces the
/// turned sprite's spells with those TurnedData lists for this state.
/// </summary>
public override HKPlayerL BindLogicScript(HKPlayerL _oldSpriteL, HKSpriteDefine.HKPlayerState _state, GameObject _gameObject)
{
if ((null == _gameObject))
{
HKDebug.Error("变身时，缺少模型对象", "HKDEBUG");
return null;
}
if ((null == _oldSpriteL))
{
HKDebug.Error("缺少旧的变身数据对象", "HKDEBUG");
return null;
}
if ((_state == HKSpriteDefine.HKPlayerState.None))
{
return null;
}
if ((null == _gameObject.GetComponent<HKHeroAR>()))
{
_gameObject.AddComponent<HKHeroAR>();
}
HKHeroTurnedL _heroTurnedL = _gameObject.GetComponent<HKHeroTurnedL>();
if ((null == _heroTurnedL))
{
_heroTurnedL = _gameObject.AddComponent<HKHeroTurnedL>();
}
if ((null != _heroTurnedL))
{
_heroTurnedL.playerState = _state;
_heroTurnedL.Init(_oldSpriteL.Data, _oldSpriteL.LocalId);
_heroTurnedL.humanPlayerL = _oldSpriteL;
if ((_oldSpriteL.CurrentSpellDataL != null))
{
_oldSpriteL.CurrentSpellDataL = null;
}
_heroTurnedL.UnloadAllSpell();
Dictionary<int, int> _skillItemByType = TurnedData.GetTurnItem(_state);
Log("变身获取了技能：" + _skillItemByType.Count + "个");

foreach (KeyValuePair<int, int> iPair in _skillItemByType)
{
Log("变身学习了技能：" + iPair.Key + ":" + iPair.Value);
_heroTurnedL.LearnAndInstallByid(iPair.Key, iPair.Value);
}
}
return _heroTurnedL;
}
/// <summary>
/// Hides and parks the old form at the origin with its CharacterController off, buffs cleared and
/// stun ended. The new form becomes the Friendly Hero, the camera follows it at a field of view of
/// 70, and its hatred is cleared. The joystick comes back after 0.5 s. _newSpriteL must be an
/// HKHeroTurnedL, as the final cast requires.
/// </summary>
public override void TurnAfaterExecute(HKPlayerL _oldSpriteL, HKPlayerL _newSpriteL, HKTurnedDefine.HKTurnelement _turnElement)
{
base.TurnAfaterExecute(_oldSpriteL, _newSpriteL, _turnElement);
_oldSpriteL.ShowOrHideByMeshRender(false, true, true);
CharacterController _cCtrl = _oldSpriteL.HKTransform.GetComponent<CharacterController>();
_cCtrl.enabled = false;
_oldSpriteL.HKTransform.position = Vector3.zero;
_oldSpriteL.SpriteBuff.RemoveAllBuff();
_oldSpriteL.StunEnd();
_newSpriteL.power = HKSpriteDefine.HKSpritePower.Friendly;
HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero = (HKHeroL)_newSpriteL;
if ((null != ((HKHeroL)_newSpriteL).cameraAnchor))
{
HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = ((HKHeroL)_newSpriteL).cameraAnchor;
}
HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView = 70;
HKEventSystem.getInstance().broadcastEvent(1063, _turnElement.spellIconIndex);
HKAi_Behavior.ClearHatred(_oldSpriteL);
vp_Timer.In(0.5f, delegate () 
{
HKJoystickListener.joystickEnable = true;
}
);
if ((_newSpriteL.playerState == HKSpriteDefine.HKPlayerState.Light))
{
// The Light form heals 30% of its maximum HP after 0.1 s: hp_max 1000 gives 300.
vp_Timer.In(0.1f, delegate () 
{
_newSpriteL.AddSpriteHP((int) ((int)_newSpriteL.Data.hp_max * 0.3f));
}
);
}
((HKHeroTurnedL)_newSpriteL).ToLv1();
}
public override void TurnedPlayerExecute(HKPlayerL _oldSpriteL, HKPlayerL _newSpriteL)
{ }
/// <summary>
/// Plays the transformation sound for the given element after the base sound; states without a
/// branch play only the base sound.
/// </summary>
public override void TurnAudio(HKSpriteDefine.HKPlayerState state)
{
base.TurnAudio(state);
if (state == HKSpriteDefine.HKPlayerState.Fire)
{
HKAudio.Play("Sound_Hero_CH01_BianShen_Fire", 1f);
}
else if (state == HKSpriteDefine.HKPlayerState.Light)
{
HKAudio.Play("Sound_Hero_CH01_BianShen_Light", 1f);
}
else if (state == HKSpriteDefine.HKPlayerState.Wind)
{
HKAudio.Play("Sound_Hero_CH01_BianShen4", 1f);
}
else if (state == HKSpriteDefine.HKPlayerState.Poison)
{
HKAudio.Play("Sound_Hero_CH01_BianShen3", 1f);
}
else if (state == HKSpriteDefine.HKPlayerState.Ice)
{
HKAudio.Play("Sound_Hero_CH01_BianShen_Ice", 1f);
}
else if (state == HKSpriteDefine.HKPlayerState.Thunder)
{
HKAudio.Play("Sound_Hero_CH01_BianShen_Thunder", 1f);
}
}
/**
* 人形态进行恢复
*/
public override void ResumeHuman()
{
// Runs on the turned object and does nothing when no human form is stored. The human form takes
// over the turned object's position, rotation and parent, and becomes Hero again. It gets its
// shortcuts rebuilt from the server key map, and the camera goes back to a field of view of 60.
if ((null == humanPlayerL))
{
return;
}
if ((HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.CurrentSpellDataL != null))
{
HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.CurrentSpellDataL = null;
}
humanPlayerL.HKTransform.position = HKTransform.position;
humanPlayerL.HKTransform.localEulerAngles = HKTransform.localEulerAngles;
humanPlayerL.ShowOrHideByMeshRender(true, true, true);
CharacterController _cCtrl = humanPlayerL.HKTransform.GetComponent<CharacterController>();
_cCtrl.enabled = true;
if ((HKTransform.parent != null))
{
humanPlayerL.HKTransform.parent = HKTransform.parent;
}
HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero = (HKHeroL)humanPlayerL;
HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.UpdateSpellShortkeys(HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_keyDic);
if ((null != ((HKHeroL)humanPlayerL).cameraAnchor))
{
HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = ((HKHeroL)humanPlayerL).cameraAnchor;
}
HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView = 60;
HKEventSystem.getInstance().broadcastEvent(1063, playerState);
// In PvP and multi-player PVE the server is told the restored state; elsewhere HP is refilled to
// its maximum locally.
if ((HKApplicationEvent.IsInPvpScene() || HKApplicationEvent.IsInMultiPVEScene()))
{
HKRequestManager.getInstance().tellServerBianShen((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.playerState);
}
else
{
humanPlayerL.Data.hp = humanPlayerL.Data.hp_max;
}
// One second of Banlock on the restored human form.
humanPlayerL.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, delegate () 
{
humanPlayerL.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
});
humanPlayerL.Data.TurnedElement = HKSpriteDefine.HKPlayerState.None;
Behavior.RemoveAllSubNodes();
HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, delegate () 
{
HKCommondSetting.IsHeroAutoInstance = HKCommondSetting.IsHeroAutoInstance;
}
);
HKAi_Behavior.ClearHatred(this);
// The turned object is destroyed last, after control and the camera have moved back to the human
// form.
UnityEngine.Object.Destroy(HKTransform.gameObject);
}
private void TurnedEffectAbout()
{
// Tweens the field of view to 45 over 0.5 s, then from 50 back to the original value over 0.5 s,
// and adds a fast radial blur.
Camera _mainCanera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
if ((null != _mainCanera))
{
float _oldFov = _mainCanera.fieldOfView;
DOTween.To(delegate (float value) 
{
_mainCanera.fieldOfView = value;
}
, _oldFov, 45, 0.5f).OnComplete(delegate () 
{
DOTween.To(delegate (float value) 
{
_mainCanera.fieldOfView = value;
}
, 50, _oldFov, 0.5f);
}
);
HKSingletonMonoBehaviour<HKScreenEffectManager>.GetInstance().AddFullScreenEffect(_mainCanera, HKShaderDefine.HKScreenEffectType.HKSE_Blur_Radial_Fast, 1.2f, 0.075f, 0.6f);
}
}
public override void RefershEquipmentFX(GameObject _UIGameObject = null, List<HKItemDataL> _equipmentItems = null)
{
// The passed list is ignored: the role's current equipment from the item manager is always used.
_equipmentItems = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetRoleEquip();
base.RefershEquipmentFX(_UIGameObject, _equipmentItems);
}
public void DictionArrowSwitch(bool _on)
{
// Shows or hides the direction arrow; it does nothing if the arrow could not be found or loaded in
// Init.
if ((null != directionArrowFX))
{
directionArrowFX.SetActive(_on);
}
}
/**
* 根据服务器数据刷新主角身边跟随显示的佣兵
*/
public void RefreshFollowMercen()
{
// Removes the hero's current mercenaries, then spawns the first fighting mercenary if it may be
// shown in the main city. StartFollowTarget is called only when the follow component had to be
// added, not when the spawned object already has one.
HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemovePlayerMercenL(this); 
HKHeroL _playerL = this; 
HKMercenBaseData _mercenBaseData = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetFirstFightMercen();
if ((HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().IsShowInMainCity(_mercenBaseData)))
{
HKMercenL _mercenL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMercenInCity(_mercenBaseData.configId, _mercenBaseData.haloId, _playerL, _mercenBaseData.starServer);
if ((null != _mercenL))
{
_mercenL.serverID = _mercenBaseData.id;
HKMercenFollowPlayer _mercenFollowCop = _mercenL.GetComponent<HKMercenFollowPlayer>();
if ((null == _mercenFollowCop))
{
_mercenFollowCop = _mercenL.gameObject.AddComponent<HKMercenFollowPlayer>();
if (null != _mercenFollowCop)
{
_mercenFollowCop.StartFollowTarget(_playerL);
}
}
}
}
}
public bool IsInHideCircle()
{
// Only the Assassin occupation can be inside the circle, and only within 4 units of its centre: at
// 3.5 units this returns true, at 4.1 false.
if ((data.occupation != (int)HKSpriteDefine.HKPlayerState.Assassin))
{
return false;
}
if ((null == hideCircleGo))
{
return false;
}
float _distance = Vector3.Distance(HKTransform.position, hideCircleGo.transform.position);
HKDebug.Log("distance = " + _distance, "g", "HKDEBUG");
if ((_distance <= 4))
{
return true;
}
return false;
}
public static void ChangeEnterInstancePos(Vector3 _opstion)
{
enterInstancePos = _opstion;
}

public void ToAutoFightInInstance()
{
// Needs the auto-fight module open and an auto-fight scene. Outside a rift, only instances with
// instance_type 0 or 1 qualify. A behavior is created if missing, and each call appends another
// auto-instance node.
if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.AutoFight))
{
return;
}
if (CommonTools.IsInAutoFightScene())
{
if ((!CommonTools.IsInRift()))
{
HKInstanceModel _model = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data.dituId);
if ((_model == null || _model.instance_type > 1))
{
return;
}
}
if ((Behavior == null))
{
Behavior = new HKAi_Behavior(this);
Behavior.Enter();
}
Log("主角装配自动战斗Ai");
Data.attack_radius = 30;
// The behavior's attack radius is 80 in a rift and 30 elsewhere, while the data's attack_radius is
// always 30.
if (CommonTools.IsInRift())
{
Behavior.attack_radios = 80;
}
else
{
Behavior.attack_radios = 30;
}
Data.spell_link_odds = 1;
Behavior.AddSubNode(new HKAi_HeroAutoInstance(this));
}
}
public void ClearAi()
{
// Only in auto-fight scenes: a running hero is put back to idle and every AI sub-node is removed;
// Behavior must already exist.
if (CommonTools.IsInAutoFightScene())
{
Log("主角清空了Ai");
if ((IsRun()))
{
Idle();
}
Behavior.RemoveAllSubNodes();
}
}
/**
* 根据技能获取是否有减CD
*/
public float GetReduceCDBySkillId(int _skillId)
{
// Returns the cooldown reduction of the first equipped suit property that targets this skill with
// a non-zero value, or 0. Reductions from several suits are not added together.
List<int> _suitPropertys = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetSuitProperty();
{ int SYM = 0; for (; SYM < _suitPropertys.Count; SYM++)  { int _suitId = _suitPropertys[SYM];
{
item_suit_property _itemSuitPropert = HKSingletonMonoBehaviour<HKItemSuitPropertyDataManager>.GetInstance().GetItemSuitProperty(_suitId);
if ((_itemSuitPropert.skill_id == _skillId && _itemSuitPropert.skill_cd_del != 0))
{
return _itemSuitPropert.skill_cd_del;
}
}
}
}
return 0;
}
/**
* 根据最新的装备来刷新技能的Cd
*/
public void RefershCdByEquipment()
{
// Recomputes the cooldowns in the same way as InstallSpellDataById after equipment changes. Every
// entry's RunTimeCD is first set to 0, then the first entry gets the mean of (cool_time -
// reduction). IsCdZero is not touched. Example: 12 with reduction 4 and 8 with none gives (8 + 8)
// / 2 = 8.
foreach (KeyValuePair<HKSpellDefine.SpellShortKey, List<HKSpellDataL>> iPair in spellShortKeys)
{
List<HKSpellDataL> _shortKeys = iPair.Value;
if ((_shortKeys == null))
{
continue;
}
else
{
if ((_shortKeys.Count <= 0))
{
continue;
}
else
{
float _sumCd = 0;
{ int SYM = 0; for (; SYM < _shortKeys.Count; SYM++)  { HKSpellDataL _iDataL = _shortKeys[SYM];
{
if ((_iDataL == null))
{
continue;
}
_iDataL.RunTimeCD = 0;
float _reduceCD = GetReduceCDBySkillId(_iDataL.Data.id);
_sumCd += (_iDataL.Data.cool_time - _reduceCD);
}
}
}
HKSpellDataL _one = _shortKeys[0];
if ((_one != null))
{
_one.RunTimeCD = (_sumCd / _shortKeys.Count);
}
}
}
}
}
}
