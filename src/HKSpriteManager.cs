/*
 * Creates, registers, looks up and removes the scene's sprites. The hero is held in a field and
 * cached per occupation in heroStates. Other players, monsters, mercenaries and NPCs each sit in a
 * dictionary keyed by a string local id. Creation methods load or pool a GameObject, add the AR
 * component and the logic component when missing, call Init with the data and local id, and then
 * record the result. AllSprites merges the hero, the hero's mercenaries and every dictionary into
 * one list, so id lookup, removal and the range queries all see the same set. Range queries filter
 * that list with IsTarget (camp, visibility, death) and then by distance and angle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 精灵管理：主角、其他玩家、怪物、佣兵、NPC、场景物件的创建、查找与移除
/// </summary>
public class HKSpriteManager : HKSingletonMonoBehaviour<HKSpriteManager>
{
    /// <summary>
    /// 当前角色id
    /// </summary>
    public static int heroId;

    /// <summary>
    /// None means no occupation has been chosen yet; CreateHero and HeroEnterMap both treat None as
    /// Human.
    /// </summary>
    private static HKSpriteDefine.HKPlayerState m_selectedHeroOcc = HKSpriteDefine.HKPlayerState.None;

    /// <summary>
    /// 当前选择的角色职业。选定职业(选角色进游戏、创建角色)时还没有主角就按它创建：
    /// 进主城(C100006)和创建角色回包要给已有的主角设数据
    /// </summary>
    public static HKSpriteDefine.HKPlayerState selectedHeroOcc
    {
        get
        {
            return m_selectedHeroOcc;
        }
        // Setting a non-None value builds a hero only when none exists. Choosing another
        // occupation while a hero exists leaves the old one in place; HeroEnterMap does the swap.
        // Setting None only stores the value.
        set
        {
            m_selectedHeroOcc = value;
            if (value != HKSpriteDefine.HKPlayerState.None && GetInstance().hero == null)
            {
                GetInstance().hero = GetInstance().CreateHero(value);
            }
        }
    }

    /// <summary>
    /// 其他玩家 key:角色id
    /// </summary>
    public Dictionary<string, HKPlayerL> otherPlayers = new Dictionary<string, HKPlayerL>();

    /// <summary>
    /// 怪物(含场景物件) key:localId
    /// </summary>
    public Dictionary<string, HKSpriteMonsterL> monsters = new Dictionary<string, HKSpriteMonsterL>();

    /// <summary>
    /// 可打破的物件(门、木桶等)
    /// </summary>
    public Dictionary<string, HKSpriteMonsterL> breakitems = new Dictionary<string, HKSpriteMonsterL>();

    /// <summary>
    /// 不属于主角的佣兵
    /// </summary>
    public Dictionary<string, HKMercenL> OthermerMercenLs = new Dictionary<string, HKMercenL>();

    /// <summary>
    /// 主城NPC
    /// </summary>
    public Dictionary<string, HKSpriteL> NPCs = new Dictionary<string, HKSpriteL>();

    /// <summary>
    /// 剧情NPC
    /// </summary>
    public Dictionary<string, HKPlotNpcL> PlotNpcLs = new Dictionary<string, HKPlotNpcL>();

    /// <summary>
    /// 各职业已创建的主角
    /// </summary>
    public Dictionary<HKSpriteDefine.HKPlayerState, HKHeroL> heroStates = new Dictionary<HKSpriteDefine.HKPlayerState, HKHeroL>();

    /// <summary>
    /// 当前对话的NPC
    /// </summary>
    public HKNpcL npcL;

    /// <summary>
    /// Cleared by RemoveSpriteById, swapped by ReplacePlayer, and replaced in HeroEnterMap when the
    /// occupation changes.
    /// </summary>
    private HKHeroL hero;

    /// <summary>
    /// 自动生成的localId
    /// </summary>
    private int localIdSeed = 1000000;

    /// <summary>
    /// 主角，还没有时为 null
    /// </summary>
    public HKHeroL Hero
    {
        get
        {
            return hero;
        }
        // Only swaps the field. heroStates is untouched, so CreateHero can still hand back the
        // hero cached for an occupation.
        set
        {
            hero = value;
        }
    }

    #region 主角

    /// <summary>
    /// Returns the cached hero for the occupation when one exists, so switching back to an earlier
    /// occupation reuses that model instead of loading a new one. The local id is heroId as a
    /// string; for example, heroId 5 gives "5".
    /// </summary>
    private HKHeroL CreateHero(HKSpriteDefine.HKPlayerState _occ)
    {
        if (_occ == HKSpriteDefine.HKPlayerState.None)
        {
            _occ = HKSpriteDefine.HKPlayerState.Human;
        }
        HKHeroL _hero;
        if (heroStates.TryGetValue(_occ, out _hero) && _hero != null)
        {
            return _hero;
        }
        // The `as` cast gives null for data that is not HKHeroData. In that case fresh data is
        // built carrying only id and occupation.
        HKSpriteData _data = HKSingletonMonoBehaviour<HKSpriteDataManager>.GetInstance().GetSpriteDataById(heroId) as HKHeroData;
        if (_data == null)
        {
            _data = new HKHeroData { id = heroId, occupation = (int)_occ };
        }
        GameObject _go = LoadPlayerModel(_occ);
        _hero = BindPlayer<HKHeroL, HKHeroAR>(_go, _data, heroId + string.Empty, _occ);
        _hero.power = HKSpriteDefine.HKSpritePower.Friendly;
        // 相机跟随点(变身形态在 HKHeroTurnedL.Init 里同样取模型的 CameraAnchor)
        _hero.cameraAnchor = HKFindTools.GetControlInChildren(_hero.HKTransform, "CameraAnchor");
        // 主角的行为管理器(变身、挂机清它的子节点，副本加死亡回调)，同体验关引导给的
        _hero.Behavior = new HKAi_Behavior(_hero);
        // Keeps the hero model alive across scene loads, which is what lets heroStates return it
        // on later map entries.
        DontDestroyOnLoad(_go);
        heroStates[_occ] = _hero;
        return _hero;
    }

    /// <summary>
    /// 主角进入地图
    /// </summary>
    public void HeroEnterMap(Vector3 _pos)
    {
        // A transformed hero (HKHeroTurnedL) is kept even when the chosen occupation differs. Any
        // other hero of the wrong occupation is hidden, not destroyed, and stays in heroStates.
        HKSpriteDefine.HKPlayerState _occ = selectedHeroOcc == HKSpriteDefine.HKPlayerState.None ? HKSpriteDefine.HKPlayerState.Human : selectedHeroOcc;
        // 职业变了换成该职业的主角
        if (hero != null && hero.playerState != _occ && !(hero is HKHeroTurnedL))
        {
            hero.ShowOrHideByMeshRender(false, true, false);
            hero = null;
        }
        if (hero == null)
        {
            hero = CreateHero(_occ);
        }
        // A new sprite UI is attached on every map entry.
        Hero.ShowOrHideByMeshRender(true);
        Hero.ui = HKSpriteUI.AddSpriteUI(Hero);
        Hero.HKTransform.position = _pos;
        // 本场景的主相机跟随主角
        HKSmoothFollow _smoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        // If there is no follow camera or no CameraAnchor, the camera keeps its previous target.
        if (_smoothFollow != null && Hero.cameraAnchor != null)
        {
            _smoothFollow.target = Hero.cameraAnchor;
        }
    }

    #endregion

    #region 玩家

    /// <summary>
    /// Path priority: the turn element's avatar for the occupation, then the fixed paths for
    /// Assassin and MoWu, otherwise null. When the loader returns nothing, an empty GameObject such
    /// as "Player_Human" is returned, so callers never receive null.
    /// </summary>
    private GameObject LoadPlayerModel(HKSpriteDefine.HKPlayerState _occ)
    {
        string _path = null;
        HKTurnedDefine.HKTurnelement _element = HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().GetTurnelement(_occ);
        if (_element != null)
        {
            _path = _element.avator;
        }
        else if (_occ == HKSpriteDefine.HKPlayerState.Assassin)
        {
            _path = "HKSprite/HKHero/CH_H002_Woman";
        }
        else if (_occ == HKSpriteDefine.HKPlayerState.MoWu)
        {
            _path = "HKSprite/HKHero/CH_H003_Wushi";
        }
        GameObject _go = HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath(_path);
        return _go != null ? _go : new GameObject("Player_" + _occ);
    }

    /// <summary>
    /// TAR is added only when no HKSpriteAR of any kind is present, so a prefab's existing AR is
    /// kept. An existing T is reused rather than duplicated. _localId may be null, which
    /// AddPlayerEnterMap passes for unregistered players.
    /// </summary>
    private T BindPlayer<T, TAR>(GameObject _go, HKSpriteData _data, string _localId, HKSpriteDefine.HKPlayerState _state)
        where T : HKPlayerL where TAR : HKSpriteAR
    {
        if (_go.GetComponent<HKSpriteAR>() == null)
        {
            _go.AddComponent<TAR>();
        }
        T _player = _go.GetComponent<T>();
        if (_player == null)
        {
            _player = _go.AddComponent<T>();
        }
        // Init 读取 playerState，需先设置
        _player.playerState = _state;
        _player.Init(_data, _localId);
        return _player;
    }

    /// <summary>
    /// 添加玩家
    /// </summary>
    /// <param name="_isTurned">是否以变身形态(data.TurnedElement)创建</param>
    /// <param name="_isSetId">是否设置id并记入其他玩家；否则由调用者自己负责删除</param>
    public HKPlayerL AddPlayerEnterMap(HKSpriteData _data, Vector3 _pos, bool _isTurned = false, bool _isSetId = true)
    {
        if (_data == null)
        {
            return null;
        }
        // With _isTurned set but TurnedElement None, creation falls through to the normal
        // occupation model.
        if (_isTurned && _data.TurnedElement != HKSpriteDefine.HKPlayerState.None)
        {
            return AddTurnedEnterMap(_data, _data.TurnedElement, _pos);
        }
        HKSpriteDefine.HKPlayerState _occ = (HKSpriteDefine.HKPlayerState)_data.occupation;
        // The local id is the data id as text; for example, id 42 gives "42". Without _isSetId it
        // is null. FindSpriteByLocalId never matches a null id, so RemoveSpriteL(player, true)
        // reaches its destroy-only branch for such a player.
        HKPlayerL _player = BindPlayer<HKPlayerL, HKPlayerAR>(LoadPlayerModel(_occ), _data, _isSetId ? _data.id + string.Empty : null, _occ);
        _player.HKTransform.position = _pos;
        if (_isSetId)
        {
            // A second player with the same id replaces the dictionary entry.
            otherPlayers[_player.LocalId] = _player;
        }
        return _player;
    }

    /// <summary>
    /// 添加变身形态的玩家
    /// </summary>
    public HKPlayerL AddTurnedEnterMap(HKSpriteData _data, HKSpriteDefine.HKPlayerState _state, Vector3 _pos)
    {
        // Unlike LoadPlayerModel, there is no empty-object fallback: a missing turn element or
        // model returns null.
        HKTurnedDefine.HKTurnelement _element = HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().GetTurnelement(_state);
        if (_data == null || _element == null)
        {
            return null;
        }
        GameObject _go = HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath(_element.avator);
        if (_go == null)
        {
            return null;
        }
        HKPlayerTurnedL _player = BindPlayer<HKPlayerTurnedL, HKSpriteAR>(_go, _data, _data.id + string.Empty, _state);
        _player.HKTransform.position = _pos;
        otherPlayers[_player.LocalId] = _player;
        return _player;
    }

    /// <summary>
    /// 添加竞技场机器人
    /// </summary>
    public HKPlayerL AddPVPRobot(HKSpriteData _data, Vector3 _pos, string _equipIds, string _name)
    {
        if (_data == null)
        {
            return null;
        }
        HKSpriteDefine.HKPlayerState _occ = (HKSpriteDefine.HKPlayerState)_data.occupation;
        HKSpritePVpRobotL _robot = BindPlayer<HKSpritePVpRobotL, HKPlayerAR>(LoadPlayerModel(_occ), _data, _data.id + string.Empty, _occ);
        _robot.HKTransform.position = _pos;
        _robot.gameObject.name = _name;
        // Clothing comes from the equipment id string, which is resolved by HKItemDataManager.
        ChangeClothByIds(_robot, _equipIds);
        otherPlayers[_robot.LocalId] = _robot;
        return _robot;
    }

    /// <summary>
    /// 添加天梯机器人
    /// </summary>
    public HKPlayerL AddLadderRobot(HKSpriteData _data, Vector3 _pos, List<HKItemDataL> _items, string _skill)
    {
        // The data's avatarid is passed as the equipment id string and m_name_i18n as the object
        // name. A null _data gives null, because AddPVPRobot rejects it.
        HKPlayerL _robot = AddPVPRobot(_data, _pos, _data == null ? null : _data.avatarid, _data == null ? null : _data.m_name_i18n);
        if (_robot == null)
        {
            return null;
        }
        if (_items != null && _items.Count > 0)
        {
            _robot.RefershEquipmentFX(null, _items);
        }
        // 技能 "id,level#id,level"
        if (!string.IsNullOrEmpty(_skill))
        {
            // Example: "101,3#102" learns 101 at level 3 and 102 at level 1. An empty pair, such
            // as the tail of "101,3#", fails the id parse and is skipped.
            foreach (string _pair in _skill.Split('#'))
            {
                string[] _kv = _pair.Split(',');
                int _id, _level = 1;
                if (_kv.Length > 0 && int.TryParse(_kv[0], out _id))
                {
                    if (_kv.Length > 1)
                    {
                        // A failed parse sets _level to 0, so "101,x" learns skill 101 at level 0,
                        // not 1.
                        int.TryParse(_kv[1], out _level);
                    }
                    _robot.LearnAndInstallByid(_id, _level);
                }
            }
        }
        return _robot;
    }

    private void ChangeClothByIds(HKPlayerL _player, string _equipIds)
    {
        List<HKItemDataBase> _items = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataByIds(_equipIds);
        // A null item list becomes an empty array, so ChangeCloth still runs with no items.
        HKClothManager.ChangeCloth(_player.gameObject, _items != null ? _items.ToArray() : new HKItemDataBase[0], _player.playerState);
    }

    /// <summary>
    /// 给展示用的模型换装
    /// </summary>
    public void BindCompoentWithMonster(HKSpriteData _data, GameObject _go, string _equipIds)
    {
        if (_data == null || _go == null)
        {
            return;
        }
        // Changes only the given object's clothing; nothing is registered in any dictionary.
        List<HKItemDataBase> _items = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataByIds(_equipIds);
        HKClothManager.ChangeCloth(_go, _items != null ? _items.ToArray() : new HKItemDataBase[0], (HKSpriteDefine.HKPlayerState)_data.occupation);
    }

    /// <summary>
    /// 给展示用的模型绑定职业光效
    /// </summary>
    public static void bindShowEffect(HKSpriteDefine.HKPlayerState _state, GameObject _go)
    {
        // Clears any turned effect on the object first, then adds the one for _state.
        HKClothManager.RemoveTurnedEffect(_go);
        HKClothManager.AddTurnedEffect(_go, _state, 11);
    }

    /// <summary>
    /// 变身/恢复时替换角色
    /// </summary>
    public void ReplacePlayer(HKPlayerL _old, HKPlayerL _new)
    {
        // If the old sprite is the hero and the new one is an HKHeroL, only the hero field changes
        // and heroStates is left unchanged. Otherwise, a registered other player is re-keyed under
        // the new sprite's own id. Neither object is destroyed here.
        if (_old == null || _new == null)
        {
            return;
        }
        if (_old == hero && _new is HKHeroL)
        {
            hero = (HKHeroL)_new;
            return;
        }
        if (!string.IsNullOrEmpty(_old.LocalId) && otherPlayers.ContainsKey(_old.LocalId))
        {
            otherPlayers.Remove(_old.LocalId);
            otherPlayers[_new.LocalId] = _new;
        }
    }

    /// <summary>
    /// 查找玩家(主角或其他玩家)
    /// </summary>
    public HKSpriteL FindPlayrById(string _id)
    {
        // The hero is checked first. _id must not be null when it reaches otherPlayers, since
        // Dictionary.TryGetValue throws on a null key.
        if (hero != null && hero.LocalId == _id)
        {
            return hero;
        }
        HKPlayerL _player;
        otherPlayers.TryGetValue(_id, out _player);
        return _player;
    }

    /// <summary>
    /// 回收离开视野的玩家及其佣兵
    /// </summary>
    public void RecoverOtherPlayer(HKSpriteL _sprite)
    {
        // Mercenaries are destroyed before their owner, while the owner's mercenLs can still be
        // read.
        if (_sprite == null)
        {
            return;
        }
        if (_sprite is HKPlayerL)
        {
            RemovePlayerMercenL((HKPlayerL)_sprite);
        }
        RemoveSpriteL(_sprite, true);
    }

    /// <summary>
    /// 删除所有其他玩家
    /// </summary>
    public void RemoveAllOtherPlayer()
    {
        // Iterates a copy because each recovery removes entries from otherPlayers. The final Clear
        // drops entries that were not removed, for example ones whose sprite was already
        // destroyed.
        foreach (HKPlayerL _player in new List<HKPlayerL>(otherPlayers.Values))
        {
            RecoverOtherPlayer(_player);
        }
        otherPlayers.Clear();
    }

    /// <summary>
    /// 显示或隐藏一个玩家
    /// </summary>
    public void ShowOrHideOhterPlyaer(HKSpriteL _player, bool _show, bool _withMercen)
    {
        if (_player == null)
        {
            return;
        }
        // isShow false also makes IsTarget reject the sprite, so hidden players are skipped by the
        // range queries.
        _player.isShow = _show;
        _player.ShowOrHideByMeshRender(_show, true, _show);
        if (_player.ui != null)
        {
            _player.ui.HideName(!_show, true);
        }
        HKPlayerL _playerL = _player as HKPlayerL;
        if (_withMercen && _playerL != null)
        {
            foreach (HKMercenL _mercen in _playerL.mercenLs.Values)
            {
                // Recurses with _withMercen false, so only one level of mercenaries is affected.
                ShowOrHideOhterPlyaer(_mercen, _show, false);
            }
        }
    }

    /// <summary>
    /// 显示或隐藏所有其他玩家
    /// </summary>
    public void ShowOrHideOtherPlayers(bool _show, bool _withMercen)
    {
        foreach (HKPlayerL _player in otherPlayers.Values)
        {
            ShowOrHideOhterPlyaer(_player, _show, _withMercen);
        }
    }

    #endregion

    #region 怪物

    /// <summary>
    /// Pre-increment, so the first generated id is "1000001", then "1000002", and so on.
    /// </summary>
    private string NewLocalId()
    {
        return (++localIdSeed).ToString();
    }

    /// <summary>
    /// 添加怪物
    /// </summary>
    /// <param name="_localId">-1 时自动生成</param>
    /// <param name="isBoss">为true时直接出现，不播放出生动作</param>
    public HKSpriteMonsterL AddMonsterEnterMap(int _monsterId, Vector3 _pos, Vector3 _euler, int _localId = -1, bool isBoss = false)
    {
        HKMonsterData _data = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetMonsterDataById(_monsterId);
        if (_data == null)
        {
            HKDebug.Error("没有找到怪物数据 id = " + _monsterId);
            return null;
        }
        return AddMonsterEnterMap(_data, _pos, _euler, _localId, isBoss);
    }

    /// <summary>
    /// An id already in monsters only moves that monster: rotation is not reapplied and Birth is
    /// not replayed. With _localId -1 a fresh id is generated each time, so that branch is never
    /// taken.
    /// </summary>
    public HKSpriteMonsterL AddMonsterEnterMap(HKMonsterData _data, Vector3 _pos, Vector3 _euler, int _localId = -1, bool isBoss = false)
    {
        if (_data == null)
        {
            return null;
        }
        string _id = _localId == -1 ? NewLocalId() : _localId.ToString();
        HKSpriteMonsterL _monster;
        // 已在场景中的怪物只更新位置
        if (monsters.TryGetValue(_id, out _monster) && _monster != null)
        {
            _monster.HKTransform.position = _pos;
            return _monster;
        }
        GameObject _go = HKSingletonMonoBehaviour<HKInstancePool>.GetInstance().GetFreeSprite(_data.avatarid);
        if (_go == null)
        {
            HKDebug.Error("没有找到怪物模型 avatar = " + _data.avatarid);
            return null;
        }
        // The pooled object is activated before its components are bound.
        _go.SetActive(true);
        _monster = BindMonster(_go, _data, _id);
        _monster.HKTransform.position = _pos;
        _monster.HKTransform.localEulerAngles = _euler;
        // SelfAngleY is taken from the spawn yaw (_euler.y).
        _monster.SelfAngleY = _euler.y;
        // Bosses skip hiding and Birth and are visible at once.
        if (!isBoss)
        {
            // 出生动作开始时重新显示
            _monster.ShowOrHideByMeshRender(false);
            _monster.Birth();
        }
        return _monster;
    }

    /// <summary>
    /// GetComponent&lt;HKSpriteMonsterL&gt; also finds subclasses, so a prefab's own monster type,
    /// or an HKMonster_Static added by AddSceneItemEnterMap, is kept. A door is listed in both
    /// monsters and breakitems under the same id, and RemoveSpriteById clears both.
    /// </summary>
    private HKSpriteMonsterL BindMonster(GameObject _go, HKSpriteData _data, string _localId)
    {
        if (_go.GetComponent<HKSpriteAR>() == null)
        {
            _go.AddComponent<HKSpriteAR>();
        }
        HKSpriteMonsterL _monster = _go.GetComponent<HKSpriteMonsterL>();
        if (_monster == null)
        {
            _monster = _go.AddComponent<HKSpriteMonsterL>();
        }
        // 池中取回的怪物不带上一次死亡的禁用行为
        _monster.ClearAllDisableActions();
        _monster.Init(_data, _localId);
        monsters[_localId] = _monster;
        if (_monster is HKMonster_Door)
        {
            breakitems[_localId] = _monster;
        }
        return _monster;
    }

    /// <summary>
    /// 添加一个不出生、没有行为的怪物(天梯核心)
    /// </summary>
    public HKSpriteMonsterL AddEmptyMonsterEnterMap(HKMonsterData _data, Vector3 _pos)
    {
        return AddMonsterEnterMap(_data, _pos, Vector3.zero, -1, true);
    }

    /// <summary>
    /// 所有世界怪物
    /// </summary>
    public List<HKSpriteL> GetAllWorldMonsters()
    {
        // Builds a new list on each call; null checks skip entries whose object was destroyed.
        List<HKSpriteL> _result = new List<HKSpriteL>();
        foreach (HKSpriteMonsterL _monster in monsters.Values)
        {
            if (_monster != null && _monster.isWorldMonster)
            {
                _result.Add(_monster);
            }
        }
        return _result;
    }

    /// <summary>
    /// 添加场景物件
    /// </summary>
    public HKSpriteL AddSceneItemEnterMap(int _configId, Vector3 _pos, Quaternion _rotation, SpriteLoadType _loadType = SpriteLoadType.ScnenItem)
    {
        HKMonsterData _data = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetSceneItemDataById(_configId);
        if (_data == null)
        {
            return null;
        }
        GameObject _go = HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByName(_data.avatarid, _loadType);
        if (_go == null)
        {
            return null;
        }
        // HKMonster_Static is added only when the prefab has no monster component, so prefabs with
        // their own subclass keep it. AddCoinBoxEnterMap_Dungeon depends on this when it casts to
        // HKMonster_CoinBox.
        if (_go.GetComponent<HKSpriteMonsterL>() == null)
        {
            _go.AddComponent<HKMonster_Static>();
        }
        HKSpriteMonsterL _item = BindMonster(_go, _data, NewLocalId());
        // 怪物都带行为(关闭怪物AI、密室事件退出时清理怪物都要读它)；要战斗的物件由调用者换上自己的
        _item.Behavior = new HKAi_Behavior(_item);
        // Uses localRotation, not the world rotation.
        _item.HKTransform.position = _pos;
        _item.HKTransform.localRotation = _rotation;
        return _item;
    }

    /// <summary>
    /// 地下城金币机关
    /// </summary>
    public HKMonster_CoinBox AddCoinBoxEnterMap_Dungeon(HKDungeonModelBaseData _data)
    {
        // If the created item is not an HKMonster_CoinBox, the cast gives null and m_modelObject
        // is left unchanged.
        HKMonster_CoinBox _coinBox = AddSceneItemEnterMap(1451, DungeonPosition(_data), Quaternion.identity) as HKMonster_CoinBox;
        if (_coinBox != null)
        {
            _data.m_modelObject = _coinBox.gameObject;
        }
        return _coinBox;
    }

    /// <summary>
    /// 地下城其他机关
    /// </summary>
    public void AddJiGuanEnterMap_Dungeon(HKDungeonModelBaseData _data)
    {
        Vector3 _pos = DungeonPosition(_data);
        // The trap object goes into no dictionary, so id lookup and RemoveSpriteById never see it.
        GameObject _go = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().CreateTrapModelObject(_data.m_trapType);
        if (_go != null)
        {
            _go.transform.position = _pos;
            _data.m_modelObject = _go;
        }
    }

    /// <summary>
    /// Priority: the existing model's position (the cell lookup is skipped), then the grid cell for
    /// room and indices, then the origin. Once m_modelObject is set, later calls return that
    /// object's current position.
    /// </summary>
    private Vector3 DungeonPosition(HKDungeonModelBaseData _data)
    {
        HKDragObjectItem _cell = _data.m_modelObject == null ? HKSingletonMonoBehaviour<HKDragCellitemManager>.GetInstance().GetCellItem(_data.m_roomId, _data.m_indexH, _data.m_indexV) : null;
        return _data.m_modelObject != null ? _data.m_modelObject.transform.position : _cell != null ? _cell.transform.position : Vector3.zero;
    }

    /// <summary>
    /// buff 触发物
    /// </summary>
    public BuffTriggerEffect AddBuffTriggerEffectEnterMap(Table_LszcBuffOddsModel _model, Vector3 _pos, float _size)
    {
        if (_model == null)
        {
            return null;
        }
        // For example, _size 2 gives a 2×2×2 trigger box centred on _pos. Nothing is registered
        // with the manager.
        GameObject _go = new GameObject("BuffTrigger_" + _model.buff_id);
        _go.transform.position = _pos;
        BoxCollider _collider = _go.AddComponent<BoxCollider>();
        _collider.isTrigger = true;
        _collider.size = Vector3.one * _size;
        BuffTriggerEffect _buff = _go.AddComponent<BuffTriggerEffect>();
        _buff.SetData(_model);
        return _buff;
    }

    /// <summary>
    /// 重置所有NPC的进入状态，_exceptNpc 除外
    /// </summary>
    public void ResetAllNpclEnterState(HKNpcL _exceptNpc)
    {
        foreach (HKSpriteL _sprite in NPCs.Values)
        {
            // NPCs holds HKSpriteL values, so entries that are not HKNpcL are skipped.
            HKNpcL _npc = _sprite as HKNpcL;
            if (_npc != null && _npc != _exceptNpc)
            {
                _npc.ResetEnterState();
            }
        }
    }

    #endregion

    #region 佣兵

    /// <summary>
    /// MyPlayerL is set before Init. With an owner, the mercenary takes the owner's power and is
    /// stored in owner.mercenLs under _localId, replacing any entry with that id.
    /// </summary>
    private HKMercenL CreateMercenL(HKSpriteData _model, string _localId, Vector3 _pos, Vector3 _euler, HKPlayerL _owner)
    {
        if (_model == null)
        {
            return null;
        }
        GameObject _go = HKResLoad.GetInstance().Load(_model.avatarid, true, AssetBundleType.Prefab, "HKSprite/HKMonster", false) as GameObject;
        if (_go == null)
        {
            return null;
        }
        if (_go.GetComponent<HKSpriteAR>() == null)
        {
            _go.AddComponent<HKSpriteAR>();
        }
        HKMercenL _mercen = _go.GetComponent<HKMercenL>();
        if (_mercen == null)
        {
            _mercen = _go.AddComponent<HKMercenL>();
        }
        _mercen.MyPlayerL = _owner;
        _mercen.Init(_model.HKClone(), _localId);
        _mercen.HKTransform.position = _pos;
        _mercen.HKTransform.localEulerAngles = _euler;
        if (_owner != null)
        {
            _mercen.power = _owner.power;
            _owner.mercenLs[_localId] = _mercen;
        }
        return _mercen;
    }

    /// <summary>
    /// 添加主角(或指定玩家)出战的佣兵
    /// </summary>
    public HKMercenL AddMercenEnterMap(HKPlayerL _owner, HKMercenBaseData _data, Vector3 _pos, Vector3 _euler, HKMercenBaseData _serverData, HKSpriteDefine.HKSpritePower _power = HKSpriteDefine.HKSpritePower.Friendly)
    {
        if (_data == null || _serverData == null)
        {
            return null;
        }
        // The local id is "__" plus the server id; for example, server id 7 gives "__7".
        HKMercenL _mercen = CreateMercenL(_data.model, "__" + _serverData.id, _pos, _euler, _owner);
        if (_mercen == null)
        {
            return null;
        }
        _mercen.serverID = _serverData.id;
        _mercen.m_netMercen = _serverData.m_netMercen;
        HKSpriteData _spriteData = _mercen.Data;
        // Server values overwrite the template stats. hp equals hp_max, so the mercenary enters at
        // full health.
        _spriteData.level = _serverData.level;
        _spriteData.hp_max = _serverData.hp;
        _spriteData.hp = _serverData.hp;
        _spriteData.attack = _serverData.attack;
        _spriteData.defence = _serverData.defense;
        _spriteData.critical = _serverData.critical;
        _spriteData.critical_break = _serverData.critical_break;
        _spriteData.critical_multiple = _serverData.critical_multiple;
        _spriteData.critical_break_multiple = _serverData.critical_break_multiple;
        // Each spellData entry is a spell id mapped to its level.
        foreach (KeyValuePair<int, int> _spell in _serverData.spellData)
        {
            _mercen.LearnAndInstallByid(_spell.Key, _spell.Value);
        }
        // Owned mercenaries live only in the owner's mercenLs, take the owner's power, and ignore
        // _power. Ownerless ones take _power and go into OthermerMercenLs.
        if (_owner == null)
        {
            _mercen.power = _power;
            OthermerMercenLs[_mercen.LocalId] = _mercen;
        }
        _mercen.ui.Init(_mercen);
        _mercen.Birth();
        return _mercen;
    }

    public HKMercenL AddMercenEnterMap(HKMercenBaseData _data, Vector3 _pos, Vector3 _euler, HKMercenBaseData _serverData, HKSpriteDefine.HKSpritePower _power)
    {
        return AddMercenEnterMap(null, _data, _pos, _euler, _serverData, _power);
    }

    public HKMercenL AddMercenEnterMap(HKMercenBaseData _data, Vector3 _pos, Vector3 _euler, HKSpriteDefine.HKSpritePower _power)
    {
        // The same data serves as both template and server data.
        return AddMercenEnterMap(null, _data, _pos, _euler, _data, _power);
    }

    /// <summary>
    /// 地下城中防守的佣兵
    /// </summary>
    public HKMercenL AddMercenEnterMap_Dungeon(HKDungeonModelBaseData _data)
    {
        // Dungeon defenders are enemies with zero rotation. Storing m_modelObject makes later
        // DungeonPosition calls return this mercenary's position.
        HKMercenL _mercen = AddMercenEnterMap(_data.m_mercenBaseData, DungeonPosition(_data), Vector3.zero, HKSpriteDefine.HKSpritePower.Enemy);
        if (_mercen != null)
        {
            _data.m_modelObject = _mercen.gameObject;
        }
        return _mercen;
    }

    /// <summary>
    /// 副本中其他玩家的佣兵
    /// </summary>
    public HKMercenL AddOtherMercenLInInstance(int _modelId, int _haloId, HKPlayerL _owner, int _mercenId, byte _teamId, byte _grade)
    {
        HKMercenModel _model = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(_modelId, _grade);
        // Spawns at the owner's position, or at the origin without an owner.
        Vector3 _pos = _owner != null ? _owner.HKTransform.position : Vector3.zero;
        HKMercenL _mercen = CreateMercenL(_model, _mercenId.ToString(), _pos, Vector3.zero, _owner);
        if (_mercen == null)
        {
            return null;
        }
        _mercen.serverID = _mercenId;
        // Registered in OthermerMercenLs whatever the owner, unlike AddMercenInCity.
        OthermerMercenLs[_mercen.LocalId] = _mercen;
        return _mercen;
    }

    /// <summary>
    /// 主城中跟随玩家的佣兵
    /// </summary>
    public HKMercenL AddMercenInCity(int _modelId, int _haloId, HKPlayerL _owner, int _star)
    {
        HKMercenModel _model = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(_modelId, _star);
        if (_model == null || _owner == null)
        {
            return null;
        }
        // For example, owner "42" and model 3001 give the id "42_3001". The spawn point is one
        // unit behind the owner, since forward has length 1, facing the owner's direction. The
        // hero's city mercenaries stay only in hero.mercenLs, which AllSprites already covers.
        HKMercenL _mercen = CreateMercenL(_model, _owner.LocalId + "_" + _modelId, _owner.HKTransform.position - _owner.HKTransform.forward, _owner.HKTransform.localEulerAngles, _owner);
        if (_mercen != null && _owner != hero)
        {
            OthermerMercenLs[_mercen.LocalId] = _mercen;
        }
        return _mercen;
    }

    /// <summary>
    /// 界面展示用的佣兵模型，不记入管理
    /// </summary>
    public HKMercenL AddMercenToUI(int _modelId, int _grade, string _layerName)
    {
        HKMercenModel _model = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(_modelId, _grade);
        // A null local id means id lookup never finds this mercenary, so RecoverMercenl destroys
        // it through RemoveSpriteL's destroy-only branch.
        HKMercenL _mercen = CreateMercenL(_model, null, Vector3.zero, Vector3.zero, null);
        if (_mercen == null)
        {
            return null;
        }
        _mercen.m_netMercen = false;
        _mercen.isGravity = false;
        int _layer = LayerMask.NameToLayer(_layerName);
        // GetComponentsInChildren without arguments skips inactive children, so only active
        // objects are moved to the layer.
        foreach (Transform _child in _mercen.GetComponentsInChildren<Transform>())
        {
            _child.gameObject.layer = _layer;
        }
        return _mercen;
    }

    /// <summary>
    /// 回收界面展示的佣兵
    /// </summary>
    public void RecoverMercenl(HKMercenL _mercen)
    {
        if (_mercen == null)
        {
            return;
        }
        _mercen.SafeRecoverEvent();
        RemoveSpriteL(_mercen, true);
    }

    /// <summary>
    /// 删除玩家所有的佣兵
    /// </summary>
    public void RemovePlayerMercenL(HKPlayerL _player)
    {
        if (_player == null)
        {
            return;
        }
        // Iterates a copy because RemoveSpriteById removes each mercenary from MyPlayerL.mercenLs
        // during the loop.
        foreach (HKMercenL _mercen in new List<HKMercenL>(_player.mercenLs.Values))
        {
            RemoveSpriteL(_mercen, true);
        }
        _player.mercenLs.Clear();
    }

    /// <summary>
    /// 显示或隐藏主角跟随的佣兵
    /// </summary>
    public void ShowOrHideHeroFollowMercen(bool _show)
    {
        if (hero == null)
        {
            return;
        }
        foreach (HKMercenL _mercen in hero.mercenLs.Values)
        {
            ShowOrHideOhterPlyaer(_mercen, _show, false);
        }
    }

    #endregion

    #region 查找与删除

    /// <summary>
    /// 按localId查找精灵
    /// </summary>
    public HKSpriteL FindSpriteByLocalId(string _localId)
    {
        // Linear scan; the first match wins in the order hero, hero's mercenaries, other players,
        // monsters, other mercenaries, NPCs, plot NPCs. A null or empty id returns null.
        if (string.IsNullOrEmpty(_localId))
        {
            return null;
        }
        foreach (HKSpriteL _sprite in AllSprites(true))
        {
            if (_sprite.LocalId == _localId)
            {
                return _sprite;
            }
        }
        return null;
    }

    /// <summary>
    /// 场景中的精灵，_withNpc 时包括NPC
    /// </summary>
    private List<HKSpriteL> AllSprites(bool _withNpc)
    {
        List<HKSpriteL> _result = new List<HKSpriteL>();
        if (hero != null)
        {
            _result.Add(hero);
            _result.AddRange(hero.mercenLs.Values);
        }
        foreach (HKPlayerL _player in otherPlayers.Values)
        {
            _result.Add(_player);
        }
        foreach (HKSpriteMonsterL _monster in monsters.Values)
        {
            _result.Add(_monster);
        }
        foreach (HKMercenL _mercen in OthermerMercenLs.Values)
        {
            _result.Add(_mercen);
        }
        if (_withNpc)
        {
            _result.AddRange(NPCs.Values);
            foreach (HKPlotNpcL _npc in PlotNpcLs.Values)
            {
                _result.Add(_npc);
            }
        }
        // Unity's overloaded == also treats destroyed objects as null, so they are dropped along
        // with real nulls.
        _result.RemoveAll(s => s == null);
        return _result;
    }

    /// <summary>
    /// 从管理中移除精灵，_isDestroy 时同时销毁对象
    /// </summary>
    public void RemoveSpriteById(string _localId, bool _isDestroy = false)
    {
        HKSpriteL _sprite = FindSpriteByLocalId(_localId);
        if (_sprite == null)
        {
            return;
        }
        // Removing the hero also drops its heroStates entry, so CreateHero builds a new one for
        // that occupation.
        if (_sprite == hero)
        {
            hero = null;
            heroStates.Remove(((HKHeroL)_sprite).playerState);
        }
        // Removing a missing key is a no-op, so the id is simply stripped from every dictionary
        // without checking which one held it.
        otherPlayers.Remove(_localId);
        monsters.Remove(_localId);
        breakitems.Remove(_localId);
        OthermerMercenLs.Remove(_localId);
        NPCs.Remove(_localId);
        PlotNpcLs.Remove(_localId);
        HKMercenL _mercen = _sprite as HKMercenL;
        if (_mercen != null && _mercen.MyPlayerL != null)
        {
            _mercen.MyPlayerL.mercenLs.Remove(_localId);
        }
        // Listeners are always removed. Destroy, done only on request, takes effect at the end of
        // the frame.
        _sprite.RemoveEventListener();
        if (_isDestroy)
        {
            Destroy(_sprite.gameObject);
        }
    }

    /// <summary>
    /// 移除精灵，没有记入管理的精灵只在 _isDestroy 时销毁
    /// </summary>
    public void RemoveSpriteL(HKSpriteL _sprite, bool _isDestroy = false)
    {
        if (_sprite == null)
        {
            return;
        }
        // The identity check keeps a different sprite that shares the id from being removed.
        // Unregistered sprites, for example a UI mercenary with a null id, are only destroyed.
        if (FindSpriteByLocalId(_sprite.LocalId) == _sprite)
        {
            RemoveSpriteById(_sprite.LocalId, _isDestroy);
        }
        else if (_isDestroy)
        {
            Destroy(_sprite.gameObject);
        }
    }

    /// <summary>
    /// Dead, hidden and self are rejected first. Without an owner, the camp must equal _powerOwner.
    /// In Enemy mode a hunt-kill target always counts; otherwise the camps must differ and neither
    /// may be Neutrality. For example, a Friendly owner passes an Enemy sprite but not a Neutrality
    /// one. In Friendly mode the camp must match the owner's. Any other mode requires an exact
    /// match with _powerOwner.
    /// </summary>
    private static bool IsTarget(HKSpriteL _sprite, HKSpriteL _owner, HKSpriteDefine.HKSpritePower _powerOwner)
    {
        if (_sprite.IsDead() || !_sprite.isShow || _sprite == _owner)
        {
            return false;
        }
        if (_owner == null)
        {
            return _sprite.power == _powerOwner;
        }
        if (CommonTools.IsMonsterNotKillCrystalForRift(_owner, _sprite))
        {
            return false;
        }
        if (_powerOwner == HKSpriteDefine.HKSpritePower.Enemy)
        {
            if (CommonTools.IsHuntKillTarget(_owner, _sprite))
            {
                return true;
            }
            return _sprite.power != _owner.power
                && _sprite.power != HKSpriteDefine.HKSpritePower.Neutrality
                && _owner.power != HKSpriteDefine.HKSpritePower.Neutrality;
        }
        if (_powerOwner == HKSpriteDefine.HKSpritePower.Friendly)
        {
            return _sprite.power == _owner.power;
        }
        return _sprite.power == _powerOwner;
    }

    /// <summary>
    /// 以 tansform 为中心，在 [minRange, range] 距离、前方 angle 角度内查找
    /// </summary>
    public List<HKSpriteL> FindSpritesByTransform(Transform tansform, float minRange, float range, float angle, HKSpriteL owner, HKSpriteDefine.HKSpritePower powerOwner)
    {
        List<HKSpriteL> _result = new List<HKSpriteL>();
        if (tansform == null)
        {
            return _result;
        }
        foreach (HKSpriteL _sprite in AllSprites(false))
        {
            if (!IsTarget(_sprite, owner, powerOwner))
            {
                continue;
            }
            Vector3 _offset = _sprite.HKTransform.position - tansform.position;
            // The outer bound subtracts the model radius but minRange uses the raw distance. For
            // example, a sprite 5.5 away with radius 0.8 passes range 5, because 4.7 ≤ 5.
            float _distance = _offset.magnitude - _sprite.modelRadius;
            if (_distance > range || _offset.magnitude < minRange)
            {
                continue;
            }
            // Vector3.Angle returns 0 to 180, so angle is the allowed deviation from forward: 90
            // covers the front half and 180 every direction. Sprites almost on the centre skip the
            // angle test.
            if (_offset.sqrMagnitude > 0.0001f && Vector3.Angle(tansform.forward, _offset) > angle)
            {
                continue;
            }
            _result.Add(_sprite);
        }
        return _result;
    }

    public List<HKSpriteL> FindSpritesByTransform(Transform tansform, float range, float angle, HKSpriteL owner, HKSpriteDefine.HKSpritePower powerOwner)
    {
        return FindSpritesByTransform(tansform, 0f, range, angle, owner, powerOwner);
    }

    /// <summary>
    /// 范围内最近的一个
    /// </summary>
    public HKSpriteL FindSpriteByTransformWithOne(Transform tansform, float range, float angle, HKSpriteL owner, HKSpriteDefine.HKSpritePower powerOwner)
    {
        // Nearest is by centre distance, without the radius adjustment used in the range test.
        return FindSpriteWithMinDistanceByList(FindSpritesByTransform(tansform, range, angle, owner, powerOwner), tansform);
    }

    /// <summary>
    /// 范围内最近的一个精灵，不分阵营
    /// </summary>
    public HKSpriteL FindSpriteByDistanceAndAngleOnlyOne(Transform _transform, float _distance, float _angle)
    {
        List<HKSpriteL> _list = new List<HKSpriteL>();
        foreach (HKSpriteL _sprite in AllSprites(false))
        {
            // No camp or visibility filter; only the sprite owning _transform and dead sprites are
            // skipped.
            if (_sprite.HKTransform != _transform && !_sprite.IsDead() && HKFindTools.inSectorRange(_transform, _sprite.HKTransform, _distance, _angle))
            {
                _list.Add(_sprite);
            }
        }
        return FindSpriteWithMinDistanceByList(_list, _transform);
    }

    /// <summary>
    /// 列表中离 _transform 最近的
    /// </summary>
    public HKSpriteL FindSpriteWithMinDistanceByList(List<HKSpriteL> _list, Transform _transform)
    {
        HKSpriteL _result = null;
        float _min = float.MaxValue;
        if (_list == null || _transform == null)
        {
            return null;
        }
        foreach (HKSpriteL _sprite in _list)
        {
            if (_sprite == null)
            {
                continue;
            }
            float _distance = Vector3.Distance(_sprite.HKTransform.position, _transform.position);
            // The strict comparison keeps the earlier list entry on a tie.
            if (_distance < _min)
            {
                _min = _distance;
                _result = _sprite;
            }
        }
        return _result;
    }

    /// <summary>
    /// 按攻击范围类型查找：Line {宽, 长}，Sector {半径, 角度}，Round {半径}，Point {距离}(最近一个)
    /// </summary>
    public List<HKSpriteL> GetSpriteByParams(Transform tansform, HKSpellDefine.AttackRangeType rangeType, float[] rangeParams, HKSpriteL owner, HKSpriteDefine.HKSpritePower powerOwner)
    {
        // Line and Sector read two parameters and the other types read one; a shorter array
        // throws.
        switch (rangeType)
        {
            case HKSpellDefine.AttackRangeType.Line:
                {
                    List<HKSpriteL> _result = new List<HKSpriteL>();
                    float _halfWidth = rangeParams[0] / 2f;
                    // Searches the front half out to the length, then keeps sprites whose local
                    // lateral offset minus radius fits half the width. For example, with width 2,
                    // a sprite at x 1.3 with radius 0.5 gives 0.8 ≤ 1 and is kept.
                    foreach (HKSpriteL _sprite in FindSpritesByTransform(tansform, rangeParams[1], 90f, owner, powerOwner))
                    {
                        Vector3 _local = tansform.InverseTransformPoint(_sprite.HKTransform.position);
                        if (Mathf.Abs(_local.x) - _sprite.modelRadius <= _halfWidth)
                        {
                            _result.Add(_sprite);
                        }
                    }
                    return _result;
                }
            case HKSpellDefine.AttackRangeType.Sector:
                // rangeParams[1] is passed directly as the maximum angle from forward.
                return FindSpritesByTransform(tansform, rangeParams[0], rangeParams[1], owner, powerOwner);
            case HKSpellDefine.AttackRangeType.Round:
                return FindSpritesByTransform(tansform, rangeParams[0], 180f, owner, powerOwner);
            // Point and any unlisted type return the single nearest target in any direction, or an
            // empty list.
            default:
                {
                    List<HKSpriteL> _result = new List<HKSpriteL>();
                    HKSpriteL _one = FindSpriteByTransformWithOne(tansform, rangeParams[0], 180f, owner, powerOwner);
                    if (_one != null)
                    {
                        _result.Add(_one);
                    }
                    return _result;
                }
        }
    }

    #endregion
}
