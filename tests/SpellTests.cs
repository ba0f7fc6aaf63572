using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// The data and battle parts: the spell table loaded from Resources (tests/data/Assets/Resources/DataBaseTables/skill.json)
/// by HKSpellDataManager, and HKSpellFactory building each spell of a sprite from it.
/// </summary>
public class SpellTests
{
    private static string DataRoot([CallerFilePath] string here = "")
    {
        return Path.Combine(Path.GetDirectoryName(here), "data");
    }

    // The game's data folder points at tests/data only while the table loads (nothing else gets written there).
    private static HKSpellDataManager LoadTable()
    {
        var spells = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance();
        bool finished = false;
        string before = System.Environment.GetEnvironmentVariable("HKDataRoot");
        System.Environment.SetEnvironmentVariable("HKDataRoot", DataRoot());
        try
        {
            spells.LoadAllSpellData(() => finished = true);
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("HKDataRoot", before);
        }
        Assert.True(finished);
        return spells;
    }

    [Fact]
    public void SpellTableLoadsAndParsesItsRows()
    {
        HKSpellDataManager spells = LoadTable();

        Assert.Equal(2, spells.spellDatas.Count);
        HKSpellDataBase normal = spells.GetSpellDataById(1001);
        Assert.True(normal.IsNormalAttack);
        Assert.Equal(new Dictionary<int, float> { { 1002, 0.4f }, { 1003, 1f } }, normal.NextSpellDic);
        Assert.Equal(new List<int> { 11, 12 }, normal.RunesList);
        Assert.Equal(new List<int> { 1, 3 }, normal.SpellTypeList);
        Assert.False(spells.GetSpellDataById(1004).IsNormalAttack);
    }

    [Fact]
    public void FactoryBuildsTheSpellClassItsIdNames()
    {
        LoadTable();
        HKSpriteL owner = new GameObject("hero").AddComponent<HKSpriteL>();
        var factory = HKSingletonMonoBehaviour<HKSpellFactory>.GetInstance();

        HKSpellDataL sprint = factory.CreateSepllDataL(1004, owner);
        Assert.IsType<HKSpell_1004>(sprint);
        Assert.Same(owner, sprint.Owner);
        Assert.Equal(8000, sprint.RunTimeCD);

        Assert.IsType<HKSpellDataL>(factory.CreateSepllDataL(1001, owner));
    }

    [Fact]
    public void FactoryGivesNoSpellForAnEmptySlotAnUnknownIdOrNoOwner()
    {
        LoadTable();
        HKSpriteL owner = new GameObject("hero").AddComponent<HKSpriteL>();
        var factory = HKSingletonMonoBehaviour<HKSpellFactory>.GetInstance();

        Assert.Null(factory.CreateSepllDataL(-1, owner));
        Assert.Null(factory.CreateSepllDataL(5009, owner));
        Assert.Null(factory.CreateSepllDataL(1004, null));
    }

    [Fact]
    public void ShadowStarLeavesTheHeroFacingAsBefore()
    {
        HKSpriteL owner = new GameObject("hero").AddComponent<HKSpriteL>();
        owner.HKTransform = owner.transform;
        owner.HKTransform.localEulerAngles = new Vector3(0f, 30f, 0f);
        try
        {
            new HKSpell_2019(null, owner).AttackKeyFrame();

            Assert.Equal(30f, owner.HKTransform.localEulerAngles.y, 3);
        }
        finally
        {
            // The shadows' timers go with the scene.
            EngineLoop.Reset();
        }
    }

    // 5068's hits, every 0.2 s from its attack start, stop when its caster is forced to idle, which ends the spell with
    // no attack end; else they go on while the caster lives.
    [Fact]
    public void The5068HitsStopWhenItsCasterIsForcedToIdle()
    {
        HKSpellDataManager spells = LoadTable();
        HKSpriteL owner = new GameObject("monster").AddComponent<HKSpriteL>();
        HKSpell_5068 spell = new HKSpell_5068(spells.GetSpellDataById(1004), owner);
        var hits = (vp_Timer.Handle)typeof(HKSpell_5068).GetField("handle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spell);
        owner.CurrentSpellDataL = spell;

        spell.AttackStartEvent();
        Assert.True(hits.Active);
        owner.IdleForce();
        Assert.Null(owner.CurrentSpellDataL);
        Assert.False(hits.Active);
    }

    // 2013's hits, every 0.2 s from its attack start, stop too when the cast is cut off before its attack end.
    [Fact]
    public void The2013HitsStopWhenItsCasterIsForcedToIdle()
    {
        HKSpellDataManager spells = LoadTable();
        HKSpriteL owner = new GameObject("hero").AddComponent<HKSpriteL>();
        HKSpell_2013 spell = new HKSpell_2013(spells.GetSpellDataById(1004), owner);
        var hits = (vp_Timer.Handle)typeof(HKSpell_2013).GetField("timerHandle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spell);
        owner.CurrentSpellDataL = spell;

        spell.AttackStartEvent();
        Assert.True(hits.Active);
        owner.IdleForce();
        Assert.False(hits.Active);
    }

    private static HKSpriteL Sprite()
    {
        // The property table the game's start fills, which HKBuffProperty checks its id in.
        if (HKSpritePropertyDefine.PropertyType.Count == 0)
        {
            HKSpritePropertyDefine.InitProperty(null);
        }
        HKSpriteL sprite = new GameObject("monster").AddComponent<HKSpriteL>();
        sprite.Data = new HKSpriteData();
        sprite.Data.move_speed = 6f;
        sprite.Data.attack = 100;
        return sprite;
    }

    // A timed buff (time type 3) ticking on its interval holds its change and gives it back at its end.
    [Fact]
    public void TheSlowDownKeepsTheSpeedHalvedOverTicks()
    {
        HKSpriteL sprite = Sprite();
        var slow = new Buff_SlowDown(new HKBuffData { time_type = 3, continued_time = 10f, interval_time = 1f });

        slow.Execute(sprite, null);
        slow.BuffUpdate(1f);
        slow.BuffUpdate(2f);
        Assert.Equal(3f, (float)sprite.Data.move_speed);
        slow.Delete(sprite);
        Assert.Equal(6f, (float)sprite.Data.move_speed);
    }

    [Fact]
    public void TheMoveSpeedBuffAddsItsShareOfASpeedOf6()
    {
        HKSpriteL sprite = Sprite();
        var fast = new Buff_1010(new HKBuffData { time_type = 3, continued_time = 10f, parmams = "10" });

        fast.Execute(sprite, null);
        Assert.Equal(6.6f, (float)sprite.Data.move_speed, 3);
        fast.Delete(sprite);
        Assert.Equal(6f, (float)sprite.Data.move_speed, 3);
    }

    [Fact]
    public void TheAttackBuffHoldsOverTicksAndIsTakenBackAtItsEnd()
    {
        HKSpriteL sprite = Sprite();
        var attack = new HKBuffProperty(new HKBuffData { time_type = 3, continued_time = 10f, interval_time = 1f, parmams = "9|1|1|15" });

        attack.Execute(sprite, null);
        attack.BuffUpdate(1f);
        attack.BuffUpdate(2f);
        Assert.Equal(115, (int)sprite.Data.attack);
        attack.Delete(sprite);
        Assert.Equal(100, (int)sprite.Data.attack);
    }

    // Mode 2 takes a share of the attack of the sprite it is put on.
    [Fact]
    public void TheAttackBuffOfAShareOfAttackAddsItAtItsStart()
    {
        HKSpriteL sprite = Sprite();
        var attack = new HKBuffProperty(new HKBuffData { time_type = 3, continued_time = 10f, parmams = "9|2|1|0.1" });

        attack.Execute(sprite, null);
        Assert.Equal(110, (int)sprite.Data.attack);
    }
}
