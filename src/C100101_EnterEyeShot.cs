/*
 * Reads a message announcing that another player has entered the hero's view. The reader fills a
 * ProtocolDefine_100101 field by field and snaps its position with HKToolsUtil.FindPlayerPoint. If
 * a hero exists, the record goes to the hero's AddPlayerEnterHeroEyes, and the shared
 * HKApplicationEvent.currentPlayerCount is raised in either case. The record later serves the
 * spawned HKPlayerL: it builds base stats, turns its parallel avatar, gem and strengthen strings
 * into item records, and applies animator, clothes, equipment effects, mercenary, head info and
 * visibility. The reads must keep the exact order and width of the wire layout, since each Read
 * call consumes the next bytes of the stream.
 */
using System.Collections.Generic;
using HKNetCore;
using UnityEngine;

public class C100101_EnterEyeShot
{
    public C100101_EnterEyeShot()
    {

    }

    static int layerId = LayerMask.NameToLayer("HKMeshGround");

    //100101
    public static void parseData()
    {
        // Fields are read strictly in wire order. Each optional block below is present only when
        // the flag byte before it is 1, so those flag reads decide how many bytes the rest of the
        // message uses.
        ProtocolDefine_100101 EynshootAddPlayer = new ProtocolDefine_100101();

        //角色id
        EynshootAddPlayer.playerId = HKNetWorkMessageBack.ReadInt();
        //角色名称
        EynshootAddPlayer.playerName = HKNetWorkMessageBack.ReadString();
        HKDebug.Log("player enter eyes = "+EynshootAddPlayer.playerId,"g","HKDEBUG");
        // No separate localized name is read, so the localized name starts out equal to the raw
        // name.
        EynshootAddPlayer.playerNamei18n = EynshootAddPlayer.playerName;
        //等级
        EynshootAddPlayer.level = HKNetWorkMessageBack.ReadShort();
        //职业
        EynshootAddPlayer.occ = HKNetWorkMessageBack.ReadByte();
        //X
        EynshootAddPlayer.x = HKNetWorkMessageBack.ReadFloat();
        //Y
        EynshootAddPlayer.y = HKNetWorkMessageBack.ReadFloat();
        //Z
        EynshootAddPlayer.z = HKNetWorkMessageBack.ReadFloat();
        HKDebug.Log(string.Format("100101，角色名称：{0}，位置：{1},{2},{3}",EynshootAddPlayer.playerName,EynshootAddPlayer.x,EynshootAddPlayer.y,EynshootAddPlayer.z), "g", "HKDEBUG");
        // The raw server coordinates, already logged above, are replaced by the point
        // FindPlayerPoint returns for them.
        Vector3 vec = HKToolsUtil.FindPlayerPoint(new Vector3(EynshootAddPlayer.x, EynshootAddPlayer.y, EynshootAddPlayer.z));
        EynshootAddPlayer.x = vec.x;
        EynshootAddPlayer.y = vec.y;
        EynshootAddPlayer.z = vec.z;
        //最大血量
        EynshootAddPlayer.hp_max = HKNetWorkMessageBack.ReadInt();
        //当前血量
        EynshootAddPlayer.hp = HKNetWorkMessageBack.ReadInt();
        //速度
        EynshootAddPlayer.move_speed = HKNetWorkMessageBack.ReadFloat();
        //avatar(不能为空)
        EynshootAddPlayer.avatar = HKNetWorkMessageBack.ReadString();
        //VIP等级
        EynshootAddPlayer.vip_level = HKNetWorkMessageBack.ReadByte();
        //宝石数据
        EynshootAddPlayer.stoneInfo = HKNetWorkMessageBack.ReadString();
        //解析强化信息
        EynshootAddPlayer.strengthenInfo = HKNetWorkMessageBack.ReadString();
        //是否副本中玩家
        EynshootAddPlayer.isInInstance = HKNetWorkMessageBack.ReadByte() == 1 ? true : false;
        //副本中玩家的战斗数据
        if (EynshootAddPlayer.isInInstance)
        {
            // These three ints are on the wire only when the in-instance flag byte was 1;
            // otherwise the fields keep 0.
            EynshootAddPlayer.instance_defence = HKNetWorkMessageBack.ReadInt();
            EynshootAddPlayer.instance_critical_break = HKNetWorkMessageBack.ReadInt();
            EynshootAddPlayer.instance_critical_break_multiple = HKNetWorkMessageBack.ReadInt();
        }
        //佣兵数据
        EynshootAddPlayer.isHaveMercen = HKNetWorkMessageBack.ReadByte() == 1 ? true : false;
        if (EynshootAddPlayer.isHaveMercen)
        {
            // The mercenary block is three ints then two bytes, read only when its flag byte was
            // 1.
            EynshootAddPlayer.mercen_id = HKNetWorkMessageBack.ReadInt();
            EynshootAddPlayer.mercen_modelId = HKNetWorkMessageBack.ReadInt();
            EynshootAddPlayer.mercen_haloId = HKNetWorkMessageBack.ReadInt();
            EynshootAddPlayer.mercen_star = HKNetWorkMessageBack.ReadByte();
            EynshootAddPlayer.mercen_leve = HKNetWorkMessageBack.ReadByte();
        }
        //称号
        EynshootAddPlayer.player_title = HKNetWorkMessageBack.ReadInt();
        //公会名称
        EynshootAddPlayer.player_guildName = HKNetWorkMessageBack.ReadString();

        // The element is read as a signed byte, so it can be negative, in the range -128 to 127.
        EynshootAddPlayer.player_element = HKNetWorkMessageBack.ReadSbyte();

        //执行添加
        if(null!= HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
        {
            // If no hero exists yet, the parsed record is not handed on, but the counter below is
            // still raised.
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.AddPlayerEnterHeroEyes(EynshootAddPlayer);
        }

        // This counter is raised for every enter message; the leave handler lowers it.
        HKApplicationEvent.currentPlayerCount++;
        HKDebug.Log("玩家进入视野测试 - TEST" + HKApplicationEvent.currentPlayerCount, "g", "HKDEBUG");
    }
}

/// <summary>
/// One player's enter-view data, filled either by parseData or by the test helper. Its x, y and z
/// hold the adjusted point when it came from parseData.
/// </summary>
public class ProtocolDefine_100101
{
    public int playerId;
    public string playerName;
    public string playerNamei18n;
    public int level;
    public int occ;
    public float x;
    public float y;
    public float z;
    public int hp_max;
    public int hp;
    public float move_speed;
    public string avatar;
    public int vip_level;
    public string stoneInfo;
    public string strengthenInfo;
    /// <summary>
    /// Gates the three instance_ fields: they carry data only when this is true.
    /// </summary>
    public bool isInInstance;
    public int instance_defence;
    public int instance_critical_break;
    public int instance_critical_break_multiple;
    /// <summary>
    /// Gates the mercen_ fields, which carry data only when this is true.
    /// </summary>
    public bool isHaveMercen;
    public int mercen_id;
    public int mercen_modelId;
    public int mercen_haloId;
    public int mercen_star;
    public int mercen_leve;
    public int player_title;
    public string player_guildName;
    public int player_element;
    /// <summary>
    /// Set only by GetunqiItems, when an item is a fashion suit in the matching slot; otherwise
    /// null, or the value from an earlier call.
    /// </summary>
    public HKItemDataL ShowFashionWeapon;
    public HKItemDataL ShowFashionCoat ;
    public HKItemDataL ShowFashionWing ;
    public HKPlayerData CreatePlayerData()
    {
        // Copies identity, names, level, occupation, hp, speed, VIP level and the avatar string
        // into a new HKPlayerData.
        HKPlayerData baseData = new HKPlayerData
        {
            id = playerId,
            m_name = playerName,
            m_name_i18n = playerNamei18n,
            level = level,
            occupation = occ,
            hp_max = hp_max,
            hp = hp,
            move_speed = move_speed,
            VipLevel = vip_level,
            avatarid = avatar
        };

        // Instance combat stats are copied only when the flag was set; otherwise HKPlayerData
        // keeps its own values.
        if (isInInstance)
        {
            baseData.defence = instance_defence;
            baseData.critical_break = instance_critical_break;
            baseData.critical_break_multiple = instance_critical_break_multiple;
        }

        return baseData;
    }

    /// <summary>
    /// 初始化角色的动画控制器
    /// 主城不走这个
    /// </summary>
    /// <param name="_playerL"></param>
    public void InitPlayerL(HKPlayerL _playerL)
    {
        if (null!=_playerL)
        {
            // In the main city the controller is left alone and only root motion is switched off.
            // Elsewhere the occupation's controller is fetched with false as the first argument
            // and assigned.
            if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_MainCity")
            {
                _playerL.animator.applyRootMotion = false;
            }
            else 
            {
                Object controller = HKSingletonMonoBehaviour<HKAniControllerManager>.GetInstance().GetActOrMainCityControllerByOcc(false,_playerL.Data.occupation);
                _playerL.animator.runtimeAnimatorController = (RuntimeAnimatorController)controller;
            }
        }
    }

    /// <summary>
    /// 数据转换
    /// </summary>
    /// <returns></returns>
    public List<HKItemDataL> GetunqiItems()
    { 
        // The three strings are parallel comma lists, where index i of each belongs to the same
        // item. Example: avatar "101,102", stoneInfo "5;6,", strengthenInfo "3,0" yield item 101
        // with gems [5,6] and grade 3, and item 102 with no gems and grade 0.
        string[] equips = avatar.Split(',');
        string[] gems = stoneInfo.Split(',');
        string[] sttregths = strengthenInfo.Split(',');
        List<HKItemDataL> items = new List<HKItemDataL>();

        if (equips.Length <= 0 || gems.Length <= 0)
        {
            HKDebug.Log("角色没有装备", "g", "HKDEBUG");
            return null;
        }

        // Any length mismatch among the three lists returns null instead of a partial list.
        // RefershEquipEffect treats null as nothing to apply.
        if (equips.Length != gems.Length)
        {
            HKDebug.Log("装备长度和宝石长度不符合", "g", "HKDEBUG");
            return null;
        }

        if (equips.Length != sttregths.Length)
        {
            HKDebug.Log("装备长度和强化信息长度不符合", "g", "HKDEBUG");
            return null;
        }

        for (int i = 0; i < equips.Length; i++)
        {
            string equip = equips[i];
            string gem = gems[i];
            string sttregth = sttregths[i];
            int equipId;
            // Entries that fail int parsing, and ids missing from item data, are skipped. The
            // result can therefore be shorter than the lists.
            if (int.TryParse(equip, out equipId))
            {
                HKItemDataBase item = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(equipId) as HKItemDataBase;
                if (item == null)
                {
                    HKDebug.Error("获取装备基础信息失败 = " + equipId, "HKDEBUG");
                    continue;
                }
                HKItemDataL itemL = new HKItemDataL();
                itemL.itemModelId = item.id;
                itemL.itemModel = item;
                // The slot comes from the item data, not from the entry's index in the list.
                itemL.postion = (short)item.equipment_position;

                //解析强化等级
                int strengthen;
                // An unparseable strengthen entry leaves the grade at its default.
                if (int.TryParse(sttregth, out strengthen))
                {
                    itemL.strengthenGrade = strengthen;
                }

                //解析宝石
                if (!string.IsNullOrEmpty(gem))
                {
                    // Gems within one item are separated by ';', and non-numeric parts are
                    // dropped, so "5;x;6" gives [5,6].
                    string[] gemIds = gem.Split(';');
                    if (gemIds.Length > 0)
                    {
                        List<int> gemIdList = new List<int>();
                        for (int j = 0; j < gemIds.Length; j++)
                        {
                            string gemId = gemIds[j];
                            int gid;
                            if (int.TryParse(gemId, out gid))
                            {
                                gemIdList.Add(gid);
                            }
                        }
                        itemL.StoneIds = gemIdList.ToArray();
                    }
                }

                // Fashion suit pieces are also kept by slot in the Show fields. If two pieces
                // share a slot, the later one wins.
                if (item.kind == HKItemDefine.ItemKind.FashionSuit)
                {
                    if (item.equipment_position == (int)HKItemDefine.ItemPostion.FASHION_WEAPON)
                    {
                        ShowFashionWeapon = itemL;
                    }
                    else if (item.equipment_position == (int)HKItemDefine.ItemPostion.FASHION_COAT)
                    {
                        ShowFashionCoat = itemL;
                    }
                    else if (item.equipment_position == (int)HKItemDefine.ItemPostion.FASHION_WING)
                    {
                        ShowFashionWing = itemL;
                    }
                }

                items.Add(itemL);
            }
        }

        return items;
    }

    /// <summary>
    /// The item list is rebuilt from the strings on each call. A null player or a null list returns
    /// before the player is touched.
    /// </summary>
    public void RefershEquipEffect(HKPlayerL _playerL)
    {
        if (null == _playerL)
        {
            return;
        }

        List<HKItemDataL> items = this.GetunqiItems();
        if (null == items)
        {
            return;
        }
        // Wings are hidden before anything is reapplied, so with an empty item list they stay
        // hidden.
        HKPlayerL.WingShowOrHide(_playerL.transform, -1, false);
        if (items.Count > 0)
        {
            // The Show fields are read only after GetunqiItems, because that call is what sets
            // them.
            _playerL.FashionCoat = ShowFashionCoat;
            _playerL.FashionWeapon = ShowFashionWeapon;
            _playerL.FashionWing = ShowFashionWing;
            _playerL.RefershEquipmentFX(null, items);
        }
    }
    /// <summary>
    /// Clothes come from the player data's avatarid, not from this record's avatar field. A null
    /// lookup dresses the player with an empty item array.
    /// </summary>
    public void ChangePlayerCloth(HKPlayerL _playerL)
    {
        List<HKItemDataBase> itemList = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataByIds(_playerL.Data.avatarid);
        if (itemList != null)
        {
            // The list is passed by ref, so ReplaceFashionEquip can change it before it is turned
            // into an array.
            HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().ReplaceFashionEquip(ref itemList);
            HKClothManager.ChangeCloth(_playerL.gameObject, itemList.ToArray(), (HKSpriteDefine.HKPlayerState)_playerL.Data.occupation);
        }
        else
        {
            HKClothManager.ChangeCloth(_playerL.gameObject, new HKItemDataBase[0], (HKSpriteDefine.HKPlayerState)_playerL.Data.occupation);
        }
    }

    //在主城为玩家添加跟随的佣兵
    public  void AddMercenByPlayer(HKPlayerL _playerl)
    {
       if (null == _playerl)
        {
            return;
        }
        if (!isHaveMercen)
        {
            return;
        }
        string sceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
       HKDebug.Log("scene name = "+sceneName,"g","HKDEBUG");
        // The mercenary is placed only when HKApplicationEvent.InCity() is true, and only at star
        // 3 or above.
        if (HKApplicationEvent.InCity())
        {
            //城市才可以显示佣兵（临时方案）
            if (mercen_star<3)//3星才显示（临时方案）
            {
                HKDebug.Log("佣兵星级小于3，不显示", "g", "HKDEBUG");
                return;
            }

           // A follow component is added and started only when the mercenary has none. An existing
           // component is left as it is, without StartFollowTarget being called.
           HKMercenL mercenL= HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMercenInCity(mercen_modelId,mercen_haloId,_playerl,mercen_star);
            if (null!= mercenL)
            {
                HKMercenFollowPlayer followPlay = mercenL.GetComponent<HKMercenFollowPlayer>();
                if (null == followPlay)
                {
                  followPlay= mercenL.gameObject.AddComponent<HKMercenFollowPlayer>();
                    if (null != followPlay)
                    {
                        followPlay.StartFollowTarget(_playerl);
                    }
                }
            }
        }
        else if (HKApplicationEvent.IsInMultiPVEScene ())
        {

        }
    }

    //初始化玩家头顶公会称号
    public void initPlayerHeadInfo(HKPlayerL _playerl)
    {
        if (null == _playerl)
        {
            return;
        }

        // Title and guild name are set before ui.Init, so the head UI sees them.
        _playerl.TitleId = player_title;
        _playerl.GuildName = player_guildName;

        _playerl.Data.m_element = player_element;

        if (_playerl.ui != null)
        {
            _playerl.ui.Init(_playerl);
        }
    }

    //玩家进入视野结束事件
    public void PlayerEnterEndEvent(HKPlayerL _playerl)
    {
        if (null == _playerl)
        {
            return;
        }
        //隐藏其他玩家
        bool isHide = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_talkWithSomethingOfTask;
        if (isHide)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().ShowOrHideOhterPlyaer(_playerl, false, true);
        }

        // In a multi-player PVE scene, entered players are marked friendly.
        if (HKApplicationEvent.IsInMultiPVEScene())
        {
            _playerl.power = HKSpriteDefine.HKSpritePower.Friendly;
        }
    }
}
