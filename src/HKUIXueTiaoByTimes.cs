/*
 * A health bar for monsters with damage_type 1, where each remaining hit point is one block in a
 * UIGrid, up to 20 blocks. Init divides the background width evenly between hp_max blocks and
 * fills them. Every half second RefreshXuetiao matches the block count to the current hp, removing
 * blocks from the end or adding them. Removed blocks are kept inactive under PoolRoot and reused
 * before new ones are cloned from XuePre.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKUIXueTiaoByTimes : MonoBehaviour
{
    //血的预制件
    public UISprite XuePre;
    //血条底板
    public UISprite Background;

    public UIGrid XueRoot;
    private HKSpriteL Target;
    //血条小块的宽度
    private float length;
    //回收处
    public Transform PoolRoot;
    //更新时间
    private float lastUpdateTime = 0;
    private List<UISprite> PoolList = new List<UISprite>();
    private List<UISprite> XueKuai = new List<UISprite>();

    public void Init(HKSpriteL _spriteL)
    {
        if (_spriteL.Data.damage_type != 1)
        {
            return;
        }
        // Returning here leaves Target null, so Update never changes the bar.
        if ((int)_spriteL.Data.hp_max > 20)
        {
            HKDebug.Error("怪物" + _spriteL.Data.modelId + "的血条类型按次数计算，但血值却填写了:" + _spriteL.Data.hp_max);
            return;
        }
        Target = _spriteL;
        // A background 200 wide with hp_max 8 gives blocks 25 wide.
        length = Background.localSize.x/(int) _spriteL.Data.hp_max;
        XueRoot.cellWidth = length;
        // Any existing children of the grid go back to the pool before the full set of blocks is
        // added.
        GC();
        AddHp((int) _spriteL.Data.hp_max);
        XueRoot.repositionNow = true;
    }
    //扣除血
    public void DevHp(int _times = 1)
    {
        // GC takes each block out of XueKuai, so the count shrinks in step with i, and
        // XueKuai[i-1] is always the current last block.
        for (int i = XueKuai.Count; i > 0; --i )
        {
            if (_times <= 0)
            {
                return;
            }
            GC(XueKuai[i-1]);
            _times--;
        }
    }
    //添加血
    public void AddHp(int _times = 1)
    {
        int times = _times;
        UISprite newPic = null;
        for (int i = 0; i < PoolList.Count; i++)
        {
            if (times <= 0)
            {
                break;
            }
            newPic = PoolList[i];
            newPic.gameObject.SetActive(true);
            // The int cast truncates the width: 200 / 3 gives 66.
            newPic.width = (int)length;
            newPic.transform.parent = XueRoot.transform;
            XueKuai.Add(newPic);
            // Remove shifts the later entries down and i-- cancels the loop's increment, so every
            // pass takes whatever is now at index 0.
            PoolList.Remove(newPic);
            i--;
            times--;
        }
        if (times > 0)
        {
            for (; times > 0; times--)
            {
                // Once the pool is empty, each remaining block is cloned from the prefab under the
                // grid.
                newPic = NGUITools.AddChild(XueRoot.gameObject, XuePre.gameObject).GetComponent<UISprite>();
                newPic.gameObject.SetActive(true);
                newPic.width = (int)length;
                newPic.transform.parent = XueRoot.transform;
                XueKuai.Add(newPic);
            }
           
        }
        XueRoot.repositionNow = true;
    }
    //回收
    public void GC(UISprite _target)
    {
        if (XueKuai.Contains(_target))
        {
            XueKuai.Remove(_target);
        }
        // The sprite is added to the pool whether or not it was an active block.
        PoolList.Add(_target);
        _target.gameObject.SetActive(false);
        _target.transform.parent = PoolRoot;
    }

    public void GC()
    {
        // Every UISprite returned by HKFindTools.GetAllChildren for the grid is pooled.
        var list = HKFindTools.GetAllChildren(XueRoot.transform);
        UISprite TmpPic; 
        foreach (var i in list)
        {
            TmpPic = i.GetComponent<UISprite>();
            if (TmpPic != null)
            {
                GC(TmpPic);
            }
        }
        
    }

    //刷新
    public void Update()
    {
        // Limits refreshes to one every half second of game time.
        if (Time.time - lastUpdateTime < 0.5f)
        {
            return;
        }
        lastUpdateTime = Time.time;
        RefreshXuetiao();
    }

    public void RefreshXuetiao()
    {
        if (Target == null)
        {
            return;
        }
        if ((int) Target.Data.hp != XueKuai.Count)
        {
            if (XueKuai.Count > (int)Target.Data.hp )
            {
                // For example, 7 blocks and an hp of 5 remove the last 2 blocks.
                DevHp(XueKuai.Count - (int)Target.Data.hp);
                
            }
            else
            {
                AddHp((int)Target.Data.hp - XueKuai.Count);
            }
        }
        
    }
}
