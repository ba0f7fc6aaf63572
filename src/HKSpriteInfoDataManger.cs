/*
 * Builds an id-to-model lookup from the sprite_info table and answers lookups from it. It first
 * asks HKResLoad for the config and falls back to the copy under Resources when that yields null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 精灵信息数据管理器
/// </summary>
public class HKSpriteInfoDataManger : HKSingletonMonoBehaviour<HKSpriteInfoDataManger>
{

    public Dictionary<int, SpriteInfoModel> Datas = new Dictionary<int, SpriteInfoModel>();

    public HKSpriteInfoDataManger() { }
    public void LoadAllData(System.Action _onLoad = null)
    {
        // A direct cast through object throws InvalidCastException for a non-null result of
        // another type, so only a null result reaches the fallback.
        HKTableSpriteInfoModel _spriteModel = (HKTableSpriteInfoModel)(object)HKResLoad.GetInstance().LoadConfig("sprite_info");

        if (_spriteModel == null)
        {
            _spriteModel = Resources.Load<HKTableSpriteInfoModel>("DataBaseTables/sprite_info");
        }

        // The table is cleared even when neither source produced it, so a failed load leaves Datas
        // empty instead of keeping the previous contents.
        Datas.Clear();
        if (null != _spriteModel && _spriteModel.Datas.Count > 0)
        {
            for (int i = 0; i < _spriteModel.Datas.Count; i++)
            {
                SpriteInfoModel _model = _spriteModel.Datas[i];
                if (_model == null)
                {
                    continue;
                }

                // Null rows are skipped and only the first row for each id is kept.
                if (!Datas.ContainsKey(_model.id))
                {
                    Datas.Add(_model.id, _model);
                }

            }
        }

        // The callback runs whether or not any rows were loaded.
        if (_onLoad != null)
        {
            _onLoad();
        }

    }


    /// <summary>
    /// 获取
    /// </summary>
    public SpriteInfoModel GetSpriteInfoModel(int _id)
    {
        if (Datas.ContainsKey(_id))
        {
            return Datas[_id];
        }
        return null;
    }
}
