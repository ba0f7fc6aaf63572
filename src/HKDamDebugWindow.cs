/*
 * Debug panel that spawns a monster from the id typed into a label, then totals the damage that
 * monster takes, per skill and as damage per second. State goes from Waitting to Locking in
 * AddMonster, to Counting in BeginCount, back to Locking in StopCount, and to Waitting in
 * ResetCount, which OnOpen calls. AddOneDam is fed with hits. It records a hit only while counting
 * and only when the hit lands on the spawned target, and each recorded hit rebuilds every
 * per-skill row.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class HKDamDebugWindow : HKUIWindowBase
{
    public HKUIKeyValueUnit TotalDamunit;
    public HKUIKeyValueUnit Dps;
    public UIGrid SkillsDamRoot;
    public HKUIKeyValueUnit SkillDampre;

    public GameObject[] Windows;
    public GameObject[] Buttons;

    public UILabel MonsterIdUILabel;

    /// <summary>
    /// Keyed by spell id; each entry keeps the first HKSpellDataBase seen for that id plus the
    /// running damage sum.
    /// </summary>
    private Dictionary<int, DamUnit> SkillsDamDict = new Dictionary<int, DamUnit>();

    private int TotalDam;
    private float DPS;

    /// <summary>
    /// Set only by BeginCount. TotalDam is not cleared by StopCount, so after a stop and restart
    /// the carried total is divided by the time since the latest start.
    /// </summary>
    private float BeginTime;


    private enum MyState
    {
        None,
        Waitting,
        Locking,
        Counting
    }

    private class DamUnit
    {
        public HKSpellDataBase Skill;
        public int DamNum;
    }

    private HKSpriteL Target;
    private MyState mState;
    public static HKDamDebugWindow instance;
    public bool IsWork;

    #region Inerface

    public void AddOneDam(HKSpriteData _from, HKSpriteData _to, HKSpellDataBase _spellData, int _damNum)
    {
        if (mState != MyState.Counting) return;

        if (Target == null) return;

        // Compares the hit's receiver with the spawned monster's data object, so damage to any
        // other sprite is ignored.
        if (Target.Data != _to) return;

        if (SkillsDamDict.ContainsKey(_spellData.id))
        {
            SkillsDamDict[_spellData.id].DamNum += _damNum;
        }
        else
        {
            SkillsDamDict[_spellData.id] = new DamUnit()
            {
                DamNum = _damNum,
                Skill = _spellData
            };
        }

        TotalDam += _damNum;

        // Integer total over elapsed seconds: 900 damage taken 4.5 s after BeginCount gives a DPS
        // of 200.
        DPS = TotalDam / (Time.time - BeginTime);

        //刷新UI
        OnUpdateInfo();
    }

    public void AddMonster()
    {
        var idStr = MonsterIdUILabel.text;
        try
        {

            // A non-numeric or out-of-range id throws here, as does any failure while spawning;
            // each such case ends in the catch, which shows a tip.
            int id = int.Parse(idStr);
            var myPlayer = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;

            var target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(id,
                myPlayer.HKTransform.position, myPlayer.HKTransform.localEulerAngles, -1, isBoss: true);
            target.Behavior = new HKAi_Behavior(target);
            target.Behavior.Enter();
            // The monster's AI behaviour is entered and then stripped of all its sub-nodes before
            // it becomes the counting target.
            target.Behavior.RemoveAllSubNodes();
            mState = MyState.Locking;
            Target = target;

            Windows[1].gameObject.SetActive(true);
            Windows[0].gameObject.SetActive(false);

            Buttons[0].gameObject.SetActive(true);
            Buttons[1].gameObject.SetActive(false);
        }
        catch
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请输入正确的怪物ID", isNowSend: false);
        }
    }

    public void BeginCount()
    {
        IsWork = true;

        mState = MyState.Counting;
        BeginTime = Time.time;

        Buttons[0].gameObject.SetActive(false);
        Buttons[1].gameObject.SetActive(true);
        Buttons[2].gameObject.SetActive(false);
    }

    public void StopCount()
    {
        IsWork = false;

        mState = MyState.Locking;
        Buttons[0].gameObject.SetActive(false);
        Buttons[1].gameObject.SetActive(false);
        Buttons[2].gameObject.SetActive(true);
    }

    public void ResetCount()
    {
        // Dead is called on the old target before the reference is dropped; the reset then clears
        // the rows, totals and per-skill sums and switches back to the id-entry window.
        if (Target != null) Target.Dead();
        Target = null;
        mState = MyState.Waitting;

        Buttons[0].gameObject.SetActive(true);

        TotalDamunit.SetData("受伤总量：", "0");
        Dps.SetData("每秒受伤：", "0");

        Windows[1].gameObject.SetActive(false);
        Windows[0].gameObject.SetActive(true);

        HKFindTools.DestoryAllChildren(SkillsDamRoot.transform);
        SkillsDamDict.Clear();
        TotalDam = 0;
        DPS = 0;
    }
    #endregion

    public override void OnOpen()
    {
        // Publishes the open window through the static field; it is set on each open and never
        // cleared here.
        instance = this;
        ResetCount();
    }

    public override void OnUpdateInfo()
    {
        //刷新血条伤害信息
        TotalDamunit.SetData("受伤总量：", TotalDam.ToString());
        Dps.SetData("每秒受伤：", DPS.ToString("F2"));

        // Every refresh destroys and re-creates one row per skill. Shares are taken of TotalDam,
        // so 250 out of 1000 shows as "250 (25.00 %)" under the invariant culture.
        HKFindTools.DestoryAllChildren(SkillsDamRoot.transform);
        foreach (var item in SkillsDamDict.Values)
        {
            var temp = NGUITools.AddChild(SkillsDamRoot.gameObject, SkillDampre.gameObject);
            var go = temp.GetComponent<HKUIKeyValueUnit>();

            var kv = item.DamNum + " (" + (item.DamNum / (float)TotalDam).ToString("P", CultureInfo.InvariantCulture) + ")";
            go.SetData(item.Skill.skill_name_i18n, kv);
            temp.gameObject.SetActive(true);
        }
        SkillsDamRoot.repositionNow = true;
        base.OnUpdateInfo();

    }
}
