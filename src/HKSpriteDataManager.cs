/*
 * Keeps an in-memory table of sprite data keyed by id. AddSpirteData fills it, GetSpriteDataById
 * reads it and ClearAllSpriteData empties it.
 */
using System.Collections.Generic;
/// <summary>
/// 精灵资源数据管理类
/// </summary>
public class HKSpriteDataManager : HKSingletonMonoBehaviour<HKSpriteDataManager>
{
    private readonly Dictionary<int, HKSpriteData> spriteDatas = new Dictionary<int, HKSpriteData>();

    public HKSpriteDataManager() { }


    public void AddSpirteData(HKSpriteData _data)
    {
        // Null entries are skipped. An entry whose id is already present is ignored, so the first
        // one added for an id stays until the table is cleared.
        if (_data != null && !spriteDatas.ContainsKey(_data.id))
        {
            spriteDatas.Add(_data.id, _data);
        }
    }


    public HKSpriteData GetSpriteDataById(int _spriteDataId)
    {
        HKSpriteData _spriteDataInf;
        if (spriteDatas.TryGetValue(_spriteDataId, out _spriteDataInf))
        {
            return _spriteDataInf;
        }
        // A missing id gives null rather than an exception, so callers must check the result.
        return null;
    }

    public void ClearAllSpriteData()
    {
        spriteDatas.Clear();
    }
}
