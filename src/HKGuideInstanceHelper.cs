/*
 * Handles guide steps in dungeons and trials, using HKTaskNoviceDataManager for guide IDs and
 * HKGuideManager to start guides. AddLordTrap subscribes BianShenGuide to the trap callback, which
 * starts the transform guide when trap 47 loads. FinishStep and FinishStep_AutoFight later turn
 * monster AI back on and remove that subscription. GuideClickSkill turns monster AI off on a first
 * trial entry, and FinishStep_ShiLian turns it back on when the matching step finishes. Each
 * finish method acts on only one guide ID and sub-step.
 */
using System.Collections.Generic;

///
/// <summary> 副本引导
/// 
/// 
/// </summary>
public class HKGuideInstanceHelper : HKSingletonMonoBehaviour<HKGuideInstanceHelper>
{
    private HKSpellDataL m_spellDataL;
    public int m_currentMonsterQun = -1;
    public int m_currentJiguanId = -1;
    public HKGuideInstanceHelper()
    {
    }

    /// <summary>
    /// 主城高亮指引
    /// </summary>
    /// <param name="_guideBaseModel"></param>
    /// <returns></returns>
    public string GuideHighlightInMainCity(HKGuideBaseModel _guideBaseModel)
    {
        // The result is an empty string unless the step is the transform guide at sub-step 2 or
        // the dungeon guide at sub-step 6. Both of those give the label of the open transform
        // item.
        string _strText = string.Empty;
        //北方和东方变身引导
        if (_guideBaseModel.id == HKTaskNoviceDataManager.GetInstance().m_bianshenGuideId && _guideBaseModel.subseq_index == 2)
        {
            _strText =  GetOpenTurnedItemName();
        }
        else if (_guideBaseModel.id == HKTaskNoviceDataManager.GetInstance().m_dungeonOfGuideId && _guideBaseModel.subseq_index == 6)
        {
            _strText =  GetOpenTurnedItemName();
        }
        return _strText;
    }

    /// <summary>
    /// 获取开启的变身道具的名字
    /// </summary>
    /// <returns></returns>
    private string GetOpenTurnedItemName()
    {
        // Maps each transform state to the label used as the highlight target. With several open
        // items, the last one in turnedItems enumeration order wins; with none, the result stays
        // empty.
        Dictionary<HKSpriteDefine.HKPlayerState, string> _dic = new Dictionary<HKSpriteDefine.HKPlayerState, string>() 
        {
              {HKSpriteDefine.HKPlayerState.Fire , "3 Fire" },
              {HKSpriteDefine.HKPlayerState.Ice , "0 Ice"},
              {HKSpriteDefine.HKPlayerState.Light , "1 Light"},
             {HKSpriteDefine.HKPlayerState.Wind , "2 Wind"},
             {HKSpriteDefine.HKPlayerState.Poison , "4 poison"},
             {HKSpriteDefine.HKPlayerState.Thunder , "5 Thunder"},
        };
        string _guideTurnedButton = string.Empty;
        foreach (HKTurnedDefine.HkTurnedItem item in HKSpriteManager.GetInstance().Hero.TurnedData.turnedItems.Values)
        {
            if (item.IsOpen)
            {
                _guideTurnedButton = _dic[item.turnedType];
            }
        }
        return _guideTurnedButton;
    }

    /// <summary>
    /// 
    /// 完成某个引导步骤
    /// </summary>
    /// <param name="_guideBaseModel"></param>
    public void FinishStep(HKGuideBaseModel _guideBaseModel)
    {
        //选完指引
        if (_guideBaseModel.id == HKTaskNoviceDataManager.GetInstance().m_bianshenGuideId && _guideBaseModel.subseq_index == 2)
        {
            // Completing transform guide sub-step 2 turns monster AI back on and unsubscribes
            // BianShenGuide, so trap 47 does not start that guide again.
            HKAi_Behavior.MonsterAi = true;
            RemoveLoadTrap();
        }
    }


    /// <summary>
    /// 完成某个引导步骤,引导任务寻路
    /// </summary>
    /// <param name="_guideBaseModel"></param>
    public void FinishStep_AutoFight(HKGuideBaseModel _guideBaseModel)
    {
        //选完指引
        if (_guideBaseModel.id == HKTaskNoviceDataManager.GetInstance().m_autofightGuideId && _guideBaseModel.subseq_index == 1)
        {
            // This does the same as FinishStep, and also sets HKJoystickListener.isStopAnimation,
            // but for the auto-fight guide at sub-step 1.
            HKJoystickListener.isStopAnimation = true;
            HKAi_Behavior.MonsterAi = true;
            RemoveLoadTrap();
            HKDebug.Log("引导完成","g","HKDEBUG");
        }
    }

    /// <summary>
    /// 完成某个引导步骤,引导武僧实战
    /// </summary>
    /// <param name="_guideBaseModel"></param>
    public void FinishStep_ShiLian(HKGuideBaseModel _guideBaseModel)
    {
        if (_guideBaseModel.id == HKTaskNoviceDataManager.GetInstance().m_guideClickSkillId && _guideBaseModel.subseq_index == 2)
        {
            // Undoes the MonsterAi = false set by GuideClickSkill once the click-skill guide
            // reaches sub-step 2.
            HKAi_Behavior.MonsterAi = true;
        }
    }

    /// <summary>
    /// 完成某个引导步骤,引导客栈布阵
    /// </summary>
    /// <param name="_guideBaseModel"></param>
    public void FinishStep_Dungeon(HKGuideBaseModel _guideBaseModel)
    {
        //选完指引
        if (_guideBaseModel.id == HKTaskNoviceDataManager.GetInstance().m_dungeonArrangeGuide && _guideBaseModel.subseq_index == 3)
        {
            // Only writes a log line; no state changes for the arrange guide.
            HKDebug.Log("引导完成","g","HKDEBUG");
        }
    }

    /// <summary>
    /// 添加变身引导
    /// </summary>
    public void AddLordTrap()
    {
        // Subscribes only when CanBianShenGuide is true. Each call adds one more subscription.
        bool _canBianShenGuide = HKTaskNoviceDataManager.GetInstance().CanBianShenGuide();
        if (_canBianShenGuide)
        {
            HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_LordTrap += BianShenGuide;
        }
    }

    /// <summary>
    /// 去掉变身这些的引导
    /// </summary>
    private void RemoveLoadTrap()
    {
        // With no subscribers there is nothing to remove.
        if (HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_LordTrap == null)
        {
            return;
        }
        // GetInvocationList returns an array, so removing inside the loop is allowed. Each entry
        // whose method is named BianShenGuide triggers one -= of this instance's handler, so
        // repeated subscriptions are all removed.
        foreach (var item in HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_LordTrap.GetInvocationList())
        {
            if (item.Method.Name == "BianShenGuide")
            {
                HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_LordTrap -= BianShenGuide;
            }
        }
    }

    /// <summary>
    /// 变身引导
    /// </summary>
    /// <param name="_trapBase"></param>
    private void BianShenGuide(HKTrapBase _trapBase)
    {
        // Only trap 47 starts the transform guide. Its guide ID is marked as wanted first, and
        // then guide 1 is started.
        if (_trapBase.config.ID == 47)
        {
            HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().WantGuideTaskNovice(HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_bianshenGuideId);
            HKGuideManager.GetInstance().StartGuide(1);
        }
    }

    /// <summary>
    /// 引导点击技能
    /// </summary>
    public void GuideClickSkill()
    {
        // Runs only on a first trial entry with GuideFlag set. Monster AI stays off until
        // FinishStep_ShiLian.
        if (HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().isFirstEnter && HKApplicationDefine.GuideFlag)
        {
            HKAi_Behavior.MonsterAi = false;
            HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().WantGuideTaskNovice(HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_guideClickSkillId);
            HKGuideManager.GetInstance().StartGuide(1);
        }
    }


    /// <summary>
    /// 客栈布阵指引
    /// </summary>
    public void DungeonArrangeGuide()
    {
        // Starts the arrange guide only when Root_Guide exists.
        if (HKGuideManager.GetInstance().Root_Guide != null)
        {
            HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().WantGuideTaskNovice(HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_dungeonArrangeGuide);
            HKGuideManager.GetInstance().StartGuide(1);
        }
    }
}
