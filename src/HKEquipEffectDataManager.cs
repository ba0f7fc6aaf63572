/*
 * Builds and serves hard-coded appearance-effect tables for three player classes (Human, Assassin,
 * MoWu). LoadEquipEffectInfo fills three of the four dictionaries. Per class it stores a list of
 * effect entries in EquipEffectDic and a list of bone names in effectBindNamesDic. Per outfit part
 * name it stores a list of effect asset paths, each bound to a named bone, in fashionEffectDic. It
 * then calls an optional callback. The getters only read these dictionaries, so
 * LoadEquipEffectInfo must run first, and it must run only once per instance, because every insert
 * uses Dictionary.Add.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 穿戴时特效信息配置管理
/// </summary>
public class HKEquipEffectDataManager : HKSingletonMonoBehaviour<HKEquipEffectDataManager>
{
    /// <summary>
    /// 职业婚前特效组
    /// </summary>
    public Dictionary<HKSpriteDefine.HKPlayerState, List<EquipEffectInfo>> EquipEffectDic = new Dictionary<HKSpriteDefine.HKPlayerState, List<EquipEffectInfo>>();
    /// <summary>
    /// 按职业存放骨骼挂点集
    /// </summary>
    public Dictionary<HKSpriteDefine.HKPlayerState, List<string>> effectBindNamesDic = new Dictionary<HKSpriteDefine.HKPlayerState, List<string>>();
    /// <summary>
    /// 婚后时装特效组
    /// </summary>
    public Dictionary<string, List<HKEffectDataBase>> fashionEffectDic = new Dictionary<string, List<HKEffectDataBase>>();
    /// <summary>
    /// 常规情况下装备特效
    /// </summary>
    public Dictionary<string, List<HKEffectDataBase>> defaultEffectDic = new Dictionary<string, List<HKEffectDataBase>>();
    /// <summary>
    /// 加载特效信息
    /// </summary>
    public void LoadEquipEffectInfo(System.Action _onLoad = null)
    {
        #region 战士特效信息
        // The warrior group uses three parallel arrays that InitEffect reads by shared index, so
        // entry i pairs _effectNames[i] with _effectBindNames[i] and _effectBindPosArray[i].
        // Reordering one array without the others attaches effects to the wrong bones. The
        // "$level" token is stored exactly as written, because nothing in this class replaces it.
        string[] _effectNames =
            {
            //战士
            "FX_CH_H001_$level_Glow_01",
            "FX_CH_H001_$level_Glow_02",
            "FX_CH_H001_$level_Glow_03",
            "FX_CH_H001_$level_Glow_03",
            "FX_CH_H001_$level_Glow_04_L",
            "FX_CH_H001_$level_Glow_04_R"
            };
        // These strings are matched against bone or transform names in the character rig, so
        // spelling and spaces must match the model exactly.
        string[] _effectBindNames =
            {
            "Weapon_control_R",
            "Weapon_control_R01",
            "Bip001 L UpperArm",
            "Bip001 R UpperArm",
            "Bip001 L Clavicle",
            "Bip001 R Clavicle"
            };
        // Each tag marks its entry as a weapon-side or Cost-side effect, by the same index as the
        // two arrays above.
        EffectBindPos[] _effectBindPosArray =
            {
            EffectBindPos.Weapon,
            EffectBindPos.Weapon,
            EffectBindPos.Cost,
            EffectBindPos.Cost,
            EffectBindPos.Cost,
            EffectBindPos.Cost
            };
        // Besides returning the entry list, InitEffect also adds a copy of _effectBindNames to
        // effectBindNamesDic under the same class, so this one call fills two dictionaries.
        List<EquipEffectInfo> _effectInfo = InitEffect(_effectNames, _effectBindNames, _effectBindPosArray, HKSpriteDefine.HKPlayerState.Human);
        // Dictionary.Add throws ArgumentException if Human is already a key, which is why a second
        // call to LoadEquipEffectInfo on the same instance fails here.
        EquipEffectDic.Add(HKSpriteDefine.HKPlayerState.Human, _effectInfo);
        #endregion
        #region 刺客特效信息
        // The locals are reassigned rather than mutated. InitEffect has already copied the
        // previous bind names into a new list and stored the strings in new entry objects, so the
        // warrior data stays unchanged.
        _effectNames = new string[]
        {
            //刺客
            "FX_CH_H002_$level_Glow_01",
            "FX_CH_H002_$level_Glow_01",
            "FX_CH_H002_$level_Glow_03",
            "FX_CH_H002_$level_Glow_03",
            "FX_CH_H002_$level_Glow_04_L",
            "FX_CH_H002_$level_Glow_04_R"
        };
        // This rig uses the "Bip01" bone prefix, while the warrior uses "Bip001", so each class
        // needs its own bind-name set and the names cannot be shared.
        _effectBindNames = new string[]
        {
            "Bip01 Prop1",
            "Bip01 Prop3",
            "Bip01 L UpperArm",
            "Bip01 R UpperArm",
            "Bip01 L Clavicle",
            "Bip01 R Clavicle"
        };
        _effectBindPosArray = new EffectBindPos[]
        {
            EffectBindPos.Weapon,
            EffectBindPos.Weapon,
            EffectBindPos.Cost,
            EffectBindPos.Cost,
            EffectBindPos.Cost,
            EffectBindPos.Cost
        };
        // The assassin group gives six entries: two Weapon-tagged ones on the Prop bones, followed
        // by four Cost-tagged ones on the arms and clavicles.
        _effectInfo = InitEffect(_effectNames, _effectBindNames, _effectBindPosArray, HKSpriteDefine.HKPlayerState.Assassin);
        EquipEffectDic.Add(HKSpriteDefine.HKPlayerState.Assassin, _effectInfo);
        #endregion
        #region 武士特效信息
        // The MoWu group follows the same parallel-array rule. InitEffect takes the entry count
        // from _effectBindNames, so that array decides how many entries this class gets.
        _effectNames = new string[]
        {
            //武士
            "FX_CH_H003_$level_Glow_01",
            "FX_CH_H003_$level_Glow_03",
            "FX_CH_H003_$level_Glow_03",
            "FX_CH_H003_$level_Glow_04_L",
            "FX_CH_H003_$level_Glow_04_R",
            "FX_CH_H003_$level_Glow_05",
            "FX_CH_H003_$level_Glow_06"
        };
        _effectBindNames = new string[]
        {
            "Bip001 Prop1",
            "Bip001 L UpperArm",
            "Bip001 R UpperArm",
            "Bip001 L Clavicle",
            "Bip001 R Clavicle"
        };
        _effectBindPosArray = new EffectBindPos[]
        {
            EffectBindPos.Weapon,
            EffectBindPos.Cost,
            EffectBindPos.Cost,
            EffectBindPos.Cost,
            EffectBindPos.Cost,
            EffectBindPos.Weapon,
            EffectBindPos.Cost
        };
        // This call registers the MoWu bind-name list in effectBindNamesDic before its entries are
        // added to EquipEffectDic.
        _effectInfo = InitEffect(_effectNames, _effectBindNames, _effectBindPosArray, HKSpriteDefine.HKPlayerState.MoWu);
        EquipEffectDic.Add(HKSpriteDefine.HKPlayerState.MoWu, _effectInfo);
        #endregion
        #region 时装配置信息

        // From here on, each fashionEffectDic key is an outfit part name, and each value is the
        // list of effects to spawn for it. Every effect has a full asset path under FX/CH and the
        // bone named by bindName. Because effectBindPosType is BindName, the bone is found by that
        // string, not by an EffectBindPos tag.
        List<HKEffectDataBase> effectList001 = new List<HKEffectDataBase>();
        HKEffectDataBase effect001 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit02_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Weapon_control_R01"
        };
        effectList001.Add(effect001);
        // Keys are looked up by exact string in GetFashionEffectDataBase, so this key must match
        // the part name that callers pass, after any prefix before a single '/' has been stripped.
        fashionEffectDic.Add("CH_H001_VIP_Suit02_Weapon01", effectList001);

        List<HKEffectDataBase> effectList002 = new List<HKEffectDataBase>();
        HKEffectDataBase effect002_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit02_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Head"
        };
        // A Chest entry can hold several effects. Here one goes on the head and a left/right pair
        // goes on the forearms, and all of them are spawned for the one part.
        effectList002.Add(effect002_1);
        HKEffectDataBase effect002_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit02_03_L",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 L Forearm"
        };
        effectList002.Add(effect002_2);
        HKEffectDataBase effect002_3 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit02_03_R",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 R Forearm"
        };
        effectList002.Add(effect002_3);
        // The Chest list holds three effects, added in the order head, left forearm, right
        // forearm, and readers see them in that order.
        fashionEffectDic.Add("CH_H001_VIP_Suit02_Chest", effectList002);

        List<HKEffectDataBase> effectList003 = new List<HKEffectDataBase>();
        HKEffectDataBase effect003 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit03_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Weapon_control_R01"
        };
        effectList003.Add(effect003);
        fashionEffectDic.Add("CH_H001_VIP_Suit03_Weapon01", effectList003);

        List<HKEffectDataBase> effectList004 = new List<HKEffectDataBase>();
        HKEffectDataBase effect004_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit03_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Head"
        };
        effectList004.Add(effect004_1);
        HKEffectDataBase effect004_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit03_03_L",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 L UpperArm"
        };
        // This chest set binds its side effects to the upper arms rather than the forearms, so the
        // bone names vary per suit and cannot be assumed from the pattern.
        effectList004.Add(effect004_2);
        HKEffectDataBase effect004_3 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit03_03_R",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 R UpperArm"
        };
        effectList004.Add(effect004_3);
        fashionEffectDic.Add("CH_H001_VIP_Suit03_Chest", effectList004);

        List<HKEffectDataBase> effectList005 = new List<HKEffectDataBase>();
        HKEffectDataBase effect005 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit04_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Weapon_control_R01"
        };
        effectList005.Add(effect005);
        fashionEffectDic.Add("CH_H001_VIP_Suit04_Weapon01", effectList005);

        List<HKEffectDataBase> effectList006 = new List<HKEffectDataBase>();
        HKEffectDataBase effect006_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit04_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Head"
        };
        effectList006.Add(effect006_1);
        HKEffectDataBase effect006_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit04_03_L",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 L Forearm"
        };
        effectList006.Add(effect006_2);
        HKEffectDataBase effect006_3 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit04_03_R",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 R Forearm"
        };
        effectList006.Add(effect006_3);
        fashionEffectDic.Add("CH_H001_VIP_Suit04_Chest", effectList006);

        List<HKEffectDataBase> effectList007 = new List<HKEffectDataBase>();
        HKEffectDataBase effect007 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit05_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Weapon_control_R01"
        };
        effectList007.Add(effect007);
        fashionEffectDic.Add("CH_H001_VIP_Suit05_Weapon01", effectList007);

        List<HKEffectDataBase> effectList008 = new List<HKEffectDataBase>();
        HKEffectDataBase effect008_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit05_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Head"
        };
        effectList008.Add(effect008_1);
        HKEffectDataBase effect008_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit05_03_L",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 L Forearm"
        };
        effectList008.Add(effect008_2);
        HKEffectDataBase effect008_3 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit05_03_R",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 R Forearm"
        };
        effectList008.Add(effect008_3);
        fashionEffectDic.Add("CH_H001_VIP_Suit05_Chest", effectList008);

        List<HKEffectDataBase> effectList009 = new List<HKEffectDataBase>();
        HKEffectDataBase effect009 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit06_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Head"
        };
        effectList009.Add(effect009);
        // This key has no part suffix such as _Weapon01 or _Chest, so it only matches a caller
        // that passes the bare suit name.
        fashionEffectDic.Add("CH_H001_VIP_Suit06", effectList009);

        List<HKEffectDataBase> effectList010 = new List<HKEffectDataBase>();
        HKEffectDataBase effect010 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_VIP_Suit07_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Weapon_control_R01"
        };
        effectList010.Add(effect010);
        fashionEffectDic.Add("CH_H001_VIP_Suit07_Weapon01", effectList010);

        List<HKEffectDataBase> effectList011 = new List<HKEffectDataBase>();
        HKEffectDataBase effect011_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit02_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Prop1"
        };
        // The same asset path is listed twice with different bones (Prop1 and Prop3), so one
        // effect asset gets two separate bind entries, one per bone.
        effectList011.Add(effect011_1);
        HKEffectDataBase effect011_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit02_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Prop3"
        };
        effectList011.Add(effect011_2);
        // This compound key holds two '/' characters and an '&'. Splitting it on '/' gives three
        // parts, so GetFashionEffectDataBase keeps the whole string and finds this entry only when
        // given the full key exactly.
        fashionEffectDic.Add("CH_H002_VIP_Suit02/CH_H002_VIP_Suit02_Weapon01&CH_H002_VIP_Suit02/CH_H002_VIP_Suit02_Weapon02", effectList011);

        List<HKEffectDataBase> effectList012 = new List<HKEffectDataBase>();
        HKEffectDataBase effect012_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit02_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Head"
        };
        effectList012.Add(effect012_1);
        HKEffectDataBase effect012_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit02_03_L",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 L Forearm"
        };
        effectList012.Add(effect012_2);
        HKEffectDataBase effect012_3 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit02_03_R",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 R Forearm"
        };
        effectList012.Add(effect012_3);
        fashionEffectDic.Add("CH_H002_VIP_Suit02_Chest", effectList012);

        List<HKEffectDataBase> effectList013 = new List<HKEffectDataBase>();
        HKEffectDataBase effect013_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit03_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Prop1"
        };
        effectList013.Add(effect013_1);
        HKEffectDataBase effect013_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit03_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Prop3"
        };
        effectList013.Add(effect013_2);
        fashionEffectDic.Add("CH_H002_VIP_Suit03/CH_H002_VIP_Suit03_Weapon01&CH_H002_VIP_Suit03/CH_H002_VIP_Suit03_Weapon02", effectList013);

        List<HKEffectDataBase> effectList014 = new List<HKEffectDataBase>();
        HKEffectDataBase effect014_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit03_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Spine1"
        };
        // The centre effect of this chest set binds to "Bip01 Spine1" rather than a head bone, so
        // a rig without that exact bone name has nowhere to attach it.
        effectList014.Add(effect014_1);
        HKEffectDataBase effect014_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit03_03_L",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 L Forearm"
        };
        effectList014.Add(effect014_2);
        HKEffectDataBase effect014_3 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit03_03_R",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 R Forearm"
        };
        effectList014.Add(effect014_3);
        fashionEffectDic.Add("CH_H002_VIP_Suit03_Chest", effectList014);

        List<HKEffectDataBase> effectList015 = new List<HKEffectDataBase>();
        HKEffectDataBase effect015_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit04_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Prop1"
        };
        effectList015.Add(effect015_1);
        HKEffectDataBase effect015_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit04_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Prop3"
        };
        effectList015.Add(effect015_2);
        // This follows the same two-bone, one-asset weapon pattern as the Suit02 and Suit03
        // entries, under a compound key that must be passed in full.
        fashionEffectDic.Add("CH_H002_VIP_Suit04/CH_H002_VIP_Suit04_Weapon01&CH_H002_VIP_Suit04/CH_H002_VIP_Suit04_Weapon02", effectList015);

        List<HKEffectDataBase> effectList016 = new List<HKEffectDataBase>();
        HKEffectDataBase effect016_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit04_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Spine1"
        };
        effectList016.Add(effect016_1);
        HKEffectDataBase effect016_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit04_03_L",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 L Forearm"
        };
        effectList016.Add(effect016_2);
        HKEffectDataBase effect016_3 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit04_03_R",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 R Forearm"
        };
        effectList016.Add(effect016_3);
        fashionEffectDic.Add("CH_H002_VIP_Suit04_Chest", effectList016);

        List<HKEffectDataBase> effectList017 = new List<HKEffectDataBase>();
        HKEffectDataBase effect017_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit05_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Prop1"
        };
        effectList017.Add(effect017_1);
        HKEffectDataBase effect017_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit05_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Prop3"
        };
        effectList017.Add(effect017_2);
        fashionEffectDic.Add("CH_H002_VIP_Suit05/CH_H002_VIP_Suit05_Weapon01&CH_H002_VIP_Suit05/CH_H002_VIP_Suit05_Weapon02", effectList017);

        List<HKEffectDataBase> effectList018 = new List<HKEffectDataBase>();
        HKEffectDataBase effect018_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit05_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Spine1"
        };
        effectList018.Add(effect018_1);
        HKEffectDataBase effect018_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit05_03_L",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 L Forearm"
        };
        effectList018.Add(effect018_2);
        HKEffectDataBase effect018_3 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit05_03_R",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 R Forearm"
        };
        effectList018.Add(effect018_3);
        fashionEffectDic.Add("CH_H002_VIP_Suit05_Chest", effectList018);

        List<HKEffectDataBase> effectList019 = new List<HKEffectDataBase>();
        HKEffectDataBase effect019_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit07_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Prop1"
        };
        effectList019.Add(effect019_1);
        HKEffectDataBase effect019_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/FX_CH_H002_VIP_Suit07_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip01 Prop3"
        };
        effectList019.Add(effect019_2);
        fashionEffectDic.Add("CH_H002_VIP_Suit07/CH_H002_VIP_Suit07_Weapon01&CH_H002_VIP_Suit07/CH_H002_VIP_Suit07_Weapon02", effectList019);

        List<HKEffectDataBase> effectList020 = new List<HKEffectDataBase>();
        HKEffectDataBase effect020 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit02_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Prop1"
        };
        effectList020.Add(effect020);
        // The Wushi weapon effect binds to "Bip001 Prop1", the same bone that the MoWu group above
        // uses for its first Weapon-tagged entry.
        fashionEffectDic.Add("CH_H003_VIP_Suit02_Weapon01", effectList020);

        List<HKEffectDataBase> effectList021 = new List<HKEffectDataBase>();
        HKEffectDataBase effect021_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit02_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Head"
        };
        effectList021.Add(effect021_1);
        HKEffectDataBase effect021_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit02_03_L",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 L Forearm"
        };
        effectList021.Add(effect021_2);
        HKEffectDataBase effect021_3 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit02_03_R",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 R Forearm"
        };
        effectList021.Add(effect021_3);
        fashionEffectDic.Add("CH_H003_VIP_Suit02_Chest", effectList021);

        List<HKEffectDataBase> effectList022 = new List<HKEffectDataBase>();
        HKEffectDataBase effect022 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit03_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Prop1"
        };
        effectList022.Add(effect022);
        fashionEffectDic.Add("CH_H003_VIP_Suit03_Weapon01", effectList022);

        List<HKEffectDataBase> effectList023 = new List<HKEffectDataBase>();
        HKEffectDataBase effect023 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit03_03_L",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 L Forearm"
        };
        effectList023.Add(effect023);
        // This Chest list holds a single left-forearm effect, so callers must not assume every
        // Chest entry has three effects.
        fashionEffectDic.Add("CH_H003_VIP_Suit03_Chest", effectList023);

        List<HKEffectDataBase> effectList024 = new List<HKEffectDataBase>();
        HKEffectDataBase effect024 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit04_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Prop1"
        };
        effectList024.Add(effect024);
        fashionEffectDic.Add("CH_H003_VIP_Suit04_Weapon01", effectList024);

        List<HKEffectDataBase> effectList025 = new List<HKEffectDataBase>();
        HKEffectDataBase effect025_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit04_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Head"
        };
        effectList025.Add(effect025_1);
        HKEffectDataBase effect025_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit04_03_L",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 L Forearm"
        };
        effectList025.Add(effect025_2);
        HKEffectDataBase effect025_3 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit04_03_R",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 R Forearm"
        };
        effectList025.Add(effect025_3);
        fashionEffectDic.Add("CH_H003_VIP_Suit04_Chest", effectList025);

        List<HKEffectDataBase> effectList026 = new List<HKEffectDataBase>();
        HKEffectDataBase effect026 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit05_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Prop1"
        };
        effectList026.Add(effect026);
        fashionEffectDic.Add("CH_H003_VIP_Suit05_Weapon01", effectList026);

        List<HKEffectDataBase> effectList027 = new List<HKEffectDataBase>();
        HKEffectDataBase effect027_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit05_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Head"
        };
        effectList027.Add(effect027_1);
        HKEffectDataBase effect027_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit05_03_L",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 L Forearm"
        };
        effectList027.Add(effect027_2);
        HKEffectDataBase effect027_3 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit05_03_R",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 R Forearm"
        };
        effectList027.Add(effect027_3);
        fashionEffectDic.Add("CH_H003_VIP_Suit05_Chest", effectList027);

        List<HKEffectDataBase> effectList028 = new List<HKEffectDataBase>();
        HKEffectDataBase effect028_1 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit06_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Prop1"
        };
        effectList028.Add(effect028_1);
        HKEffectDataBase effect028_2 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit06_02",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Head"
        };
        effectList028.Add(effect028_2);
        // This bare suit key carries two effects, one on the weapon bone and one on the head, in a
        // single list.
        fashionEffectDic.Add("CH_H003_VIP_Suit06", effectList028);

        List<HKEffectDataBase> effectList029 = new List<HKEffectDataBase>();
        HKEffectDataBase effect029 = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_VIP_Suit07_01",
            effectBindPosType = EffectBindPosType.BindName,
            bindName = "Bip001 Prop1"
        };
        effectList029.Add(effect029);
        // This is the last fashion entry. The fashion table is keyed only by these strings, not by
        // class, so a key added for one class is visible to lookups from any class.
        fashionEffectDic.Add("CH_H003_VIP_Suit07_Weapon01", effectList029);
        #endregion
        // The callback runs synchronously, after every dictionary has been filled. If any Add
        // above throws, it is never reached.
        if (_onLoad != null)
        {
            _onLoad();
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <returns></returns>
    private List<EquipEffectInfo> InitEffect(string[] _effectNames, string[] _effectBindNames, EffectBindPos[] _effectBindPosArray, HKSpriteDefine.HKPlayerState _playerState)
    {
        // If any of the three arrays is null, the method returns null before it touches
        // effectBindNamesDic, so no bind names are registered for that class.
        if (_effectNames == null || _effectBindNames == null || _effectBindPosArray == null)
        {
            return null;
        }
        // The array is copied into a new list, so the stored list does not share storage with the
        // caller's array.
        List<string> _list = new List<string>();
        _list.AddRange(_effectBindNames);
        // This is Add and not an indexer set, so registering the same class twice throws
        // ArgumentException.
        effectBindNamesDic.Add(_playerState, _list);
        List<EquipEffectInfo> _equipEffectInfoList = new List<EquipEffectInfo>();
        // The loop count comes from _effectBindNames alone. _effectNames and _effectBindPosArray
        // must be at least that long or the indexing throws IndexOutOfRangeException, and any
        // trailing entries past that length are not read.
        for (int i = 0; i < _effectBindNames.Length; i++)
        {
            string _bindName = _effectBindNames[i];
            string _effectName = _effectNames[i];
            EffectBindPos _effectBindPos = _effectBindPosArray[i];

            // Each entry copies the three values that share index i. For example, at i = 0 of the
            // warrior arrays, the name is "FX_CH_H001_$level_Glow_01", the bone is
            // "Weapon_control_R" and the tag is Weapon.
            EquipEffectInfo _effectInfo = new EquipEffectInfo()
            {
                effectName = _effectName,   //特效名称
                equipBindName = _bindName,  //特效挂点
                bindPos = _effectBindPos    //特效标签
            };

            _equipEffectInfoList.Add(_effectInfo);
        }
        // The returned list keeps the array order, so index positions in it match the stored
        // bind-name list for the same class.
        return _equipEffectInfoList;
    }
    /// <summary>
    /// 按照玩家获取武器特效组
    /// </summary>
    public List<EquipEffectInfo> GetEffectEquipInfo(HKSpriteDefine.HKPlayerState _occ)
    {
        List<EquipEffectInfo> _list = null;
        // The stored list itself is returned, not a copy, because List is a reference type. A
        // caller that edits it changes the shared table.
        if (EquipEffectDic.TryGetValue(_occ, out _list))
        {
            return _list;
        }
        // The result is null for a class that has no entry, including every class before
        // LoadEquipEffectInfo has run.
        return null;
    }
    /// <summary>
    /// 获取装备名称
    /// </summary>
    public string GetEquipNameByLevel(int _level)
    {
        // Only exact values match. For example, 1 gives "Suit02" and 30 gives "Suit05", while any
        // value between the listed ones, such as 15, falls to default and returns null.
        switch (_level)
        {
            case 1: //时装名称
                return "Suit02";
            case 10:
                return "Suit03";
            case 20:
                return "Suit04";
            case 30:
                return "Suit05";
            case 40:
                return "Suit06";
            // Level 50 maps to "Suit08" and level 60 maps to "Suit07", so the suit number does not
            // rise with level at these two cases.
            case 50:
                return "Suit08";
            case 60:
                return "Suit07";
            default:
                // Callers must handle null for every unlisted level, zero and negative values
                // included.
                return null;
        }
    }
    /// <summary>
    /// 按照职业获取装备挂点
    /// </summary>
    public List<string> GetEquipBindNamesByOcc(HKSpriteDefine.HKPlayerState _occ)
    {
        List<string> _list = null;
        // This returns the same list that InitEffect built, so edits made by a caller persist. The
        // result is null if the class was never registered.
        if (effectBindNamesDic.TryGetValue(_occ, out _list))
        {
            return _list;
        }
        return null;
    }
    /// <summary>
    /// 按照职业时装字段获取时装特效组
    /// </summary>
    public List<HKEffectDataBase> GetFashionEffectDataBase(string _suit)
    {
        // A null _suit throws NullReferenceException here. For example,
        // "CH_H003_VIP_Suit02/CH_H003_VIP_Suit02_Chest" splits into two parts and becomes
        // "CH_H003_VIP_Suit02_Chest". "CH_H003_VIP_Suit06" has no '/', stays one part and is used
        // unchanged.
        string[] strings = _suit.Split('/');
        // Only a split into exactly two parts strips the prefix. Strings with two or more '/'
        // characters, like the compound weapon keys, are kept whole so they can match those full
        // keys.
        if (strings.Length == 2)
        {
            _suit = strings[1];
        }
        List<HKEffectDataBase> _result = null;
        // The lookup uses the dictionary's default string comparer, so it is case-sensitive and
        // ordinal, and a part name differing only in case returns null.
        if (fashionEffectDic.TryGetValue(_suit, out _result))
        {
            return _result;
        }
        // The result is null when no fashion entry exists for the name, so callers must treat null
        // as "no effects" rather than assume a list.
        return null;
    }
}
//武器特效信息保存
public class EquipEffectInfo
{
    /// <summary>
    /// 特效名称
    /// </summary>
    public string effectName;
    /// <summary>
    /// 武器上挂点
    /// </summary>
    public string equipBindName;
    /// <summary>
    /// 特效标签
    /// </summary>
    public EffectBindPos bindPos;
}
