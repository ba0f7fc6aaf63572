/*
 * Builds instanceStarsBoxModels, which groups star box rows by chapter_id, from the
 * instance_stars_box table, and answers lookups over it. LoadAllData takes the table from
 * HKResLoad.LoadConfig or, when that returns null, from Resources. It runs AnalysisData on each
 * row and appends the row to its chapter's list in table order. LoadAllData does not clear the
 * dictionary, so ReLoadAllData clears it first. GetSliderValue turns a chapter star count into a
 * progress value from those lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class HKInstanceStarBoxDataManager : HKSingletonMonoBehaviour<HKInstanceStarBoxDataManager>
{
    public Dictionary<int, List<InstanceStarsBox>> instanceStarsBoxModels = new Dictionary<int, List<InstanceStarsBox>>();

    public void ReLoadAllData()
    {
        instanceStarsBoxModels.Clear();
        LoadAllData(delegate ()
        {
            HKDebug.Log("重新加载关卡数据完成", "g");
        });
    }

    public void LoadAllData(Action _action)
    {
        if (string.IsNullOrEmpty("DataBaseTables/instance_stars_box"))
        {
            return;
        }

        HKTableInstanceStarsBox table = (HKTableInstanceStarsBox)HKResLoad.GetInstance().LoadConfig("instance_stars_box");
        if (null == table)
        {
            // This is the fallback when the config loader returns null. table is dereferenced next
            // without a further null check.
            table = Resources.Load<HKTableInstanceStarsBox>("DataBaseTables/instance_stars_box");
        }

        //解析HKTableInstanceStarsBox
        if (table.Datas.Count > 0)
        {
            foreach (var data in table.Datas)
            {
                // Each row is prepared with AnalysisData before it is stored, so stored rows are
                // already analysed.
                data.AnalysisData();
                List<InstanceStarsBox> tempBox;
                if (instanceStarsBoxModels.TryGetValue(data.chapter_id, out tempBox))
                {
                    tempBox.Add(data);
                }
                else
                {
                    tempBox = new List<InstanceStarsBox>();
                    tempBox.Add(data);
                    instanceStarsBoxModels.Add(data.chapter_id, tempBox);
                }
            }
        }

        if (_action!=null)
        {
            _action();
        }
       
    }
    //根据章节ID返回对应的星星补给箱数据
    public List<InstanceStarsBox> GetStarsBoxsByChapterId(int _chapterId)
    {
        List<InstanceStarsBox> tempBoxs = null;
        // A chapter with no boxes yields null, and GetSliderValue checks for that.
        if (instanceStarsBoxModels.TryGetValue(_chapterId, out tempBoxs))
        {
            return tempBoxs;
        }
        return tempBoxs;
    }
    //根据id返回对应机关宝箱
    public InstanceStarsBox GetStarsBoxById(int _id)
    {
        InstanceStarsBox tempBox = null;
        // A linear scan over every chapter list returns the first box whose id matches, or null if
        // none does.
        int[] chapterIds = instanceStarsBoxModels.Keys.ToArray();
        for (int i = 0; i < chapterIds.Length; i++)
        {
            List<InstanceStarsBox> chapterBoxes = instanceStarsBoxModels[chapterIds[i]];

            for (int j = 0; j < chapterBoxes.Count; j++)
            { 
                tempBox = chapterBoxes[j];
                if (tempBox.id == _id)
                {
                    return tempBox;
                }
            }
          
        }
        return null;
    }

    //获取滑动条对应的值
    public float GetSliderValue(int _id, int _star)
    {
        List<InstanceStarsBox> _boxes = GetStarsBoxsByChapterId(_id);
        if (_boxes!=null)
        {
            // Expects a non-empty list ordered by rising need_stars. At or below the first box's
            // need_stars, the bar is empty.
            if (_star <= _boxes[0].need_stars)
            {
                return 0;
            }
            else
            {
                float currentValue = 0.0f;
                int currentMinStars = _boxes[0].need_stars;
                int compareStars = _star - currentMinStars;
                int count = 0;
                var compareList = new List<int>();
                // compareList holds the gaps between the need_stars of consecutive boxes, so it
                // has one entry fewer than the box count.
                for (int i = 0; i < _boxes.Count; i++)
                {
                    if (i + 1 < _boxes.Count)
                    {
                        compareList.Add((_boxes[i + 1].need_stars - _boxes[i].need_stars));
                    }
                }
                for (int i = 0; i < compareList.Count; i++)
                {
                    if (compareStars >= compareList[i])
                    {
                        compareStars -= compareList[i];
                        count += 1;
                    }
                    else
                    {
                        break;
                    }
                }
                // Each fully covered gap is worth 0.25, so a chapter with five boxes reaches 1.0
                // at the last box.
                currentValue = 0.25f * count;
                if (compareStars>0 && count < compareList.Count)
                {
                    // This adds partial credit for the current gap. Example: need_stars 10, 20,
                    // 35, 50 with _star 30 give gaps 10, 15, 15. The 20 stars past the first box
                    // cover the first gap (count 1) and leave 10, so the result is 0.25 + 10/15 *
                    // 0.25 ≈ 0.417.
                    currentValue += compareStars * 1.0f / compareList[count] * 0.25f;
                }
                return currentValue;
            }
        }
        // An unknown chapter yields 0.
        return 0;
    }

}
