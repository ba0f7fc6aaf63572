/*
 * Loads the translation_field table and indexes every row three ways: by id, by its Chinese text
 * translation_item, and by its localized text translation_item_i18n. The two
 * GetTranslationFielByType overloads use the text indexes to map a string from one language's text
 * to the other's. LoadAllSpellData must run before lookups, or every lookup misses.
 */
#region using 区域
using System;
using System.Collections.Generic;
using System.Linq;
using Ixion;
#endregion
/// <summary>
/// 翻译数据管理
/// </summary>
public class HKTranslationFieldDataManager : HKSingletonMonoBehaviour<HKTranslationFieldDataManager>
{
    /// <summary>
    /// Rows indexed by their numeric id.
    /// </summary>
    public Dictionary<int, TranslationField> translationFieldDatas = new Dictionary<int, TranslationField>();

    /// <summary>
    /// Rows indexed by translation_item, used when the source text is Chinese.
    /// </summary>
    public Dictionary<string, TranslationField> translationFieldDatasCn = new Dictionary<string, TranslationField>();
    /// <summary>
    /// Rows indexed by translation_item_i18n, used when the source text is in the other language.
    /// </summary>
    public Dictionary<string, TranslationField> translationFieldDatasYn = new Dictionary<string, TranslationField>();


    private void Start()
    {
    }
    /// <summary>
    /// 加载翻译数据
    /// </summary>
    public void LoadAllSpellData(Action _loadFinishEvent)
    {
        if (string.IsNullOrEmpty("DataBaseTables/translation_field"))
        {
            return;
        }
        // All three indexes are cleared before loading, so a reload never mixes old and new rows.
        translationFieldDatas.Clear();
        translationFieldDatasCn.Clear();
        translationFieldDatasYn.Clear();

        var tableModel = (HKTableTranslationField)HKResLoad.GetInstance().LoadConfig("translation_field");

        if (null == tableModel)
        {
            tableModel = UnityEngine.Resources.Load<HKTableTranslationField>("DataBaseTables/translation_field");
        }
        // An empty table logs and returns without the callback, leaving all three indexes empty.
        if (tableModel.Datas.Count <= 0)
        {
            HKDebug.Log ("无法加载技能对象" );
            return;
        }
        foreach (TranslationField data in tableModel.Datas)
        {
            // Each index keeps the first row for its key independently. For example, two rows
            // sharing a translation_item but with different ids both land in the id index, but
            // only the first lands in the Chinese index.
            if (!translationFieldDatas.ContainsKey(data.id))
            {
                translationFieldDatas.Add(data.id, data);
            }
            if (!translationFieldDatasCn.ContainsKey(data.translation_item))
            {
                translationFieldDatasCn.Add(data.translation_item, data);
            }
            if (!translationFieldDatasYn.ContainsKey(data.translation_item_i18n))
            {
                translationFieldDatasYn.Add(data.translation_item_i18n, data);
            }
        }
        HKDebug.Log ("技能加载完成 当前技能数量 = " + translationFieldDatas.Count);
        if (null != _loadFinishEvent)
        {
            _loadFinishEvent();
        }
    }
    /// <summary>
    /// 获取对应类型的翻译内容
    /// </summary>
    /// <param name="_type">翻译类型 国语 外语 </param>
    /// <param name="_contents">文本</param>
    /// <param name="_translate">转换类型</param>
    public string GetTranslationFielByType(HKApplicationDefine.LeaguageType _type, string _contents, bool _translate)
    {            
            TranslationField _data = null;
        
        // The source type picks the index: League_Cn looks the text up as Chinese, and every other
        // type looks it up as localized text. When _translate is false, the same-language text of
        // the matched row is returned.
        if (_type == HKApplicationDefine.LeaguageType.League_Cn)
        {
            if (translationFieldDatasCn.TryGetValue(_contents, out _data))
            {
                // For example, Cn with _translate=true returns the localized text of the row whose
                // Chinese text matches _contents.
                return _translate ? _data.translation_item_i18n : _data.translation_item;
            }
        }
        else
        {
            if (translationFieldDatasYn.TryGetValue(_contents, out _data))
            {
                return _translate ? _data.translation_item : _data.translation_item_i18n;
            }
        }
        // Unmatched text gives null rather than the input. A null _contents makes the Dictionary
        // lookup throw.
        return null;
    }

    /// <summary>
    /// 获取对应类型的翻译内容
    /// </summary>
    /// <param name="_oldType">旧语言类型</param>
    /// <param name="_newType">新语言类型</param>
    public string GetTranslationFielByType(HKApplicationDefine.LeaguageType _oldType,HKApplicationDefine.LeaguageType _newType, string _contents)
    {
        TranslationField _data = null;

        // Only the Cn to En and En to Cn pairs are handled. Any other combination, including the
        // same language on both sides, returns null.
        if (_oldType == HKApplicationDefine.LeaguageType.League_Cn && _newType == HKApplicationDefine.LeaguageType.League_En)
        {
            if (translationFieldDatasCn.TryGetValue(_contents, out _data))
            {
                return _data.translation_item_i18n;
            }
        }
        else
        {
            if (_oldType == HKApplicationDefine.LeaguageType.League_En && _newType == HKApplicationDefine.LeaguageType.League_Cn)
            {
                if (translationFieldDatasYn.TryGetValue(_contents, out _data))
                {
                    return _data.translation_item;
                }
            }
        }
        return null;
    }
}
