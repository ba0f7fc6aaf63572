/*
 * Shows the reward popup after a trial wave or after skipped waves, and reveals it step by step.
 * SetData bumps the manager's showLogNum, and ShowData waits 0 or 2 seconds, then drops out if
 * another SetData came in meanwhile. Otherwise it pauses skill cooldowns and runs ShowWin.
 * ShowTitle, ShowTreasure and ShowRewardItems each schedule their fades at the running totalDelay
 * and add to it. Reward widgets are then faded in groups of up to six, and only after the last
 * group are the close and item colliders enabled. Close hides the popup, calls SkillCDTimePause
 * with true and requests the next monsters.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 试炼战斗日志
/// </summary>
public class HKShiLianFightLog : MonoBehaviour 
{
    public GameObject closeObj;
    public GameObject titleObj;
    
    public UIWidget treasureObj;
    public UIWidget goodsObj;
    
    public UILabel labelTitle;
    public ParticleSystem ShengliParticleSystem;
    
    public UILabel labelRewardExp;
    public UITable tableReward;
    public UILabel labelTips;
    
    public GameObject rewardItemPrefab;
    /// <summary>
    /// Pool of reward item views under tableReward. ShowRewardItems grows it when needed and never
    /// shrinks it; surplus entries are hidden instead.
    /// </summary>
    public List<HKRewardItem> rewardItemList = new List<HKRewardItem>();
    /// <summary>
    /// Index of the next pooled particle in particleList. ShowWin resets it to 0 and each
    /// ShowParticleSystem call advances it.
    /// </summary>
    public int currParticleCount = 0;
    public List<ParticleSystem> particleList = new List<ParticleSystem>();
    /// <summary>
    /// Queue of reward widgets still to fade in. RewardTween removes them from the front in groups
    /// of up to six.
    /// </summary>
    public List<UIWidget> widgetItemList = null;
    
    /// <summary>
    /// Running delay in seconds for the reveal. ShowWin resets it to 0, and each step schedules at
    /// the current value before adding its own length.
    /// </summary>
    public float totalDelay = 1f;
    public float alphaDuration = 0.1f;
    
    /// <summary>
    /// Selects the skipped-wave values (skipRound, skipReward) over the current wave's round and
    /// currRoundReward for title, exp and items.
    /// </summary>
    private bool isSkip = false;
    
    void Awake()
    {
        UIEventListener.Get(closeObj).onClick += Close;
        HideResultWidget();
    }
    
    void Start()
	{
	}
    
    /// <summary>
    /// 关闭战斗日志
    /// </summary>
    /// <param name="_go"></param>
    public void Close(GameObject _go)
    {
        // Returns at once when already hidden, so a repeated close neither repeats the
        // SkillCDTimePause call nor requests another wave.
        if (gameObject.activeInHierarchy == false)  return;
        gameObject.SetActive(false);

        //开启技能CD计时
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SkillCDTimePause(true, true);
        //请求下一波怪物
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().RequestAddMonster();
    }

    public void SetData(bool _isSkip = false)
    {
        // Each call stamps a new number. A ShowData callback still waiting from an earlier call
        // compares its captured number with this one and gives up.
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().showLogNum++;
        this.isSkip = _isSkip;

        HideResultWidget();
        ShowData(HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().showLogNum);
    }

    void ShowData(int _showLogNum)
    {
        // Skipped waves show at once and a normal wave shows after 2 seconds. The popup is also
        // dropped if the ShiLianFightButton window is no longer open by then.
        vp_Timer.In(isSkip ? 0 : 2,delegate() 
        {
            if (_showLogNum != HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().showLogNum)
                return;

            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.ShiLianFightButton))
                return;

            //关闭技能CD计时
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SkillCDTimePause(false, true);

            gameObject.SetActive(true);
            ShowWin();
        });
    }

    void ShowWin()
    {
        // With the default alphaDuration of 0.1 the timeline runs: title effect at 0, title fade
        // at 0.3, treasure at 0.4, exp label at 0.5 and reward items from 0.6. Each step reads
        // totalDelay before adding its own length, so the three calls must stay in this order.
        totalDelay = 0f;
        currParticleCount = 0;

        ShowTitle();
        ShowTreasure();
        ShowRewardItems();
    }

    /// <summary>
    /// 隐藏结果
    /// </summary>
    void HideResultWidget()
    {
        BoxCollider2D collider2D = closeObj.GetComponent<BoxCollider2D>();
        if (collider2D != null)
        {
            // The close collider stays off until ChangeCloseObjClick turns it back on at the end
            // of the reveal.
            collider2D.enabled = false;
        }
        treasureObj.alpha = 0;
        goodsObj.alpha = 0;
        
        labelTitle.alpha = 0;
        labelRewardExp.alpha = 0;
        labelTips.alpha = 0;
        
        for (int i = 0; i < rewardItemList.Count; i++)
        {
            UIWidget widget = rewardItemList[i].GetComponent<UIWidget>();
            widget.alpha = 0.01f;
        }
    }

    /// <summary>
    /// 展示标题
    /// </summary>
    void ShowTitle()
    {
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(totalDelay, () =>
                                    {
                                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(ShengliParticleSystem, false, false);
                                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(ShengliParticleSystem, true, false);
                                    });
        totalDelay += 0.3f;

        // In skip mode the title is rewritten only when skipRound is above 0; otherwise it keeps
        // its previous text. ShowTreasure treats the exp label the same way.
        if (isSkip)
        {
            int _skipRound = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().skipRound;
            if (_skipRound > 0)
            {
                labelTitle.text = string.Format("[c7e8ef]跳过波数: [2fdcd6]{0}",_skipRound);
            }
        }
        else
        {
            int _round = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().round;
            labelTitle.text = string.Format("[c7e8ef]第 [2fdcd6]{0}[-] 波奖励",_round);
        }

        TweenAlpha alpha = TweenAlpha.Begin(labelTitle.gameObject,alphaDuration,1);
        alpha.delay = totalDelay;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(alpha.delay, () =>
        {
            ShowParticleSystem(labelTitle.transform);
            HKAudio.Play("Sound_UI_Role_PropertyUpgrade", 1f);
        });
        
        totalDelay += alphaDuration;
    }

    /// <summary>
    /// 展示宝箱
    /// </summary>
    void ShowTreasure()
    {
        TweenAlpha alpha = TweenAlpha.Begin(treasureObj.gameObject, alphaDuration, 1);
        alpha.delay = totalDelay;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(alpha.delay, () =>
        {
            HKAudio.Play("Sound_UI_Role_PropertyUpgrade", 1f);
        });
        totalDelay += alphaDuration;

        if (isSkip)
        {
            int _skipRound = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().skipRound;
            if (_skipRound > 0)
            {
                labelRewardExp.text = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetExpForTotal(_skipRound).ToString();
            }
        }
        else
        {
            int _round = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().round;
            labelRewardExp.text = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetExpForCurrRound(_round).ToString();
        }

        alpha = TweenAlpha.Begin(labelRewardExp.gameObject, alphaDuration, 1);
        alpha.delay = totalDelay;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(alpha.delay, () =>
        {
            ShowParticleSystem(labelRewardExp.transform);
            HKAudio.Play("Sound_UI_Role_PropertyUpgrade", 1f);
        });
        
        totalDelay += alphaDuration;
    }

    /// <summary>
    /// 展示奖励物品
    /// </summary>
    void ShowRewardItems()
    {
        goodsObj.alpha = 1;

        Dictionary<int, int> rewardDict = new Dictionary<int,int>();
        // When skipping with a skipRound of 0 the dictionary stays empty, so no items show and the
        // close step is scheduled straight away.
        if (isSkip)
        {
            int _skipRound = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().skipRound;
            if (_skipRound > 0)
            {
                rewardDict = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().skipReward;
            }
        }
        else
        {
            rewardDict = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().currRoundReward;
        }
        
        widgetItemList = new List<UIWidget>();
        HKRewardItem item;
        GameObject itemObj;
        UIWidget widget;
        
        // Reward fades are timed from this captured value. totalDelay keeps growing per widget,
        // but RewardTween starts the groups from itemTotalDelay.
        float itemTotalDelay = totalDelay;
        int index = 0;
        foreach (KeyValuePair<int, int> iter in rewardDict)
        {
            index++;
            
            // The n-th reward reuses rewardItemList[n - 1]. A new prefab copy under tableReward is
            // added only when n passes the pool size.
            if (index > rewardItemList.Count)
            {
                itemObj = Instantiate(rewardItemPrefab);
                itemObj.transform.parent = tableReward.transform;
                itemObj.transform.localScale = Vector3.one;
                itemObj.transform.localPosition = Vector3.zero;

                item = itemObj.GetComponent<HKRewardItem>();
                rewardItemList.Add(item);
            }
            else
            {
                item = rewardItemList[index - 1];
            }
            
            widget = item.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.alpha = 0.01f;
                // Item colliders stay off until ChangeCloseObjClick enables them, so items can't
                // be clicked during the reveal.
                if (widget.gameObject.collider2D != null)
                {
                    widget.gameObject.collider2D.enabled = false;
                }
                widgetItemList.Add(widget);

                totalDelay += alphaDuration;
            }
            
            item.gameObject.SetActive(true);
            item.name = string.Empty + index;
            item.SetShowInfo(iter.Key, iter.Value, false, true, true);
        }

        // Pool entries past the reward count are hidden. For example, a pool of 8 with 5 rewards
        // hides entries 5 to 7.
        for (int i = rewardDict.Count, length = rewardItemList.Count; i < length; i++)
        {
            rewardItemList[i].gameObject.SetActive(false);
        }

        tableReward.repositionNow = true;

        if (widgetItemList.Count > 0)
        {
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(itemTotalDelay,() =>
                {
                    OnSpringComplete();
                });
        }
        else
        {
            ChangeCloseObjClick(itemTotalDelay);
        }
    }

    private void OnSpringComplete()
    {
        if (widgetItemList.Count > 0)
        {
            RewardTween();
        }
    }

    void RewardTween()
    {
        int count = 0;
        // Takes at most six widgets off the front and fades them alphaDuration apart, then
        // schedules the next group after that group's showTime. With 14 widgets and alphaDuration
        // 0.1, the groups are 6, 6 and 2, and each full group starts the next one 0.6 s later. The
        // last group passes 0.2 to ChangeCloseObjClick.
        if (widgetItemList.Count > 6)
        {
            count = 6;
        }
        else
        {
            count = widgetItemList.Count;
        }

        List<UIWidget> tempWidgetItem = widgetItemList.GetRange(0,count);
        widgetItemList.RemoveRange(0, count);

        UIWidget widget;
        TweenAlpha alpha;
        float showTime = 0;
        for (int i = 0; i < tempWidgetItem.Count; i++)
        {
            widget = tempWidgetItem[i];
            alpha = TweenAlpha.Begin(widget.gameObject, alphaDuration, 1);
            alpha.delay = showTime;

            HKRewardItem item = widget.GetComponent<HKRewardItem>();
            if(item != null)
            {
                item.ShowIntoPar(showTime);
            }

            showTime += alphaDuration;
        }

        if (widgetItemList.Count > 0)
        {
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(showTime, () =>
            {
                RewardTween();
            });
        }
        else
        {
            ChangeCloseObjClick(showTime);
        }
    }
    
    void ChangeCloseObjClick(float showTime)
    {
        // The tips label fades in after showTime, counted from this call. The colliders come on
        // once that fade has had alphaDuration to finish.
        labelTips.alpha = 0;

        TweenAlpha alpha = TweenAlpha.Begin(labelTips.gameObject, alphaDuration, 1);
        alpha.delay = showTime;
        totalDelay += alphaDuration;

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(showTime + alphaDuration, () =>
        {
            BoxCollider2D collider2D = closeObj.GetComponent<BoxCollider2D>();
            if (collider2D != null)
            {
                collider2D.enabled = true;
            }

            // The collider of every pooled item is enabled, including the hidden ones.
            foreach (HKRewardItem item in rewardItemList)
            {
                if (item.gameObject.collider2D != null)
                {
                    item.gameObject.collider2D.enabled = true;
                }
            }
        });
    }

    public void ShowParticleSystem(Transform tr)
    {
        HKAudio.Play("Sound_UI_Role_PropertyUpgrade", 1f);
        
        ParticleSystem ps = null;
        // Destroyed particles compare equal to null in Unity and are pruned first, so the index
        // below lands only on live entries.
        for (int i = particleList.Count - 1; i >= 0; i--)
        {
            if (particleList[i] == null)
            {
                particleList.RemoveAt(i);
            }
        }
        
        if (particleList.Count > currParticleCount)
        {
            ps = particleList[currParticleCount];
        }
        
        // When the pool is used up, a copy of the first particle is added. The pool therefore
        // grows only when one ShowWin needs more effects than it holds; each ShowWin needs two,
        // one for the title and one for the exp label.
        if (ps == null)
        {
            GameObject itemObj = Instantiate(particleList[0].gameObject);
            ps = itemObj.GetComponent<ParticleSystem>();

            particleList.Add(ps);
        }
        
        currParticleCount++;

        ps.transform.parent = tr;
        ps.transform.localScale = Vector3.one;
        ps.transform.localPosition = Vector3.one;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(ps, true, false);
    }
}
