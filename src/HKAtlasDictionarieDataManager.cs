/*
 * Loads the atlas index from the AtlasData.json resource into a name-keyed dictionary. LoadAllData
 * parses the "atlas" array, where each item holds a name and a list of icon names, and then
 * invokes its callback; GetAtlasByName looks up an atlas by name.
 */
using System.Collections.Generic;
using UnityEngine;
public class HKAltasData
{
    public string name;
    public List<string> icons = new List<string>();
    /// <summary>
    /// Linear search of the icon list by exact, case-sensitive name.
    /// </summary>
    public bool isIn(string iconName)
    {
        return icons.Contains(iconName);
    }
}
public class HKAtlasDictionarieDataManager : HKSingletonMonoBehaviour<HKAtlasDictionarieDataManager>
{
    private readonly Dictionary<string, HKAltasData> datas = new Dictionary<string, HKAltasData>();

    public void LoadAllData(System.Action _onLoad)
    {
        if (string.IsNullOrEmpty("AtlasData.json"))
        {
            HKDebug.Log("图集数据路径为NULL", "g", "HKDEBUG");
            return;
        }
        TextAsset txt = HKResLoad.GetInstance().Load("AtlasData.json", false, AssetBundleType.json) as TextAsset;
        if (null == txt)
        {
            HKDebug.Error("Resources下读取文本数据失败", "HKDEBUG");
            return;
        }
        string configStr = txt.text;
        LitJson.JsonData jsonObj = LitJson.JsonMapper.ToObject(configStr);
        LitJson.JsonData jsonArr = jsonObj["atlas"];
        for(int i=0;i<jsonArr.Count;i++)
        {
            LitJson.JsonData jsonChild = jsonArr[i];
            HKAltasData atlas = new HKAltasData();
            atlas.name =(string)jsonChild["altlas_name"] ;
            LitJson.JsonData icons = jsonChild["icons"];
            for(int j=0;j<icons.Count;j++)
            {
                LitJson.JsonData icon = icons[j];
                atlas.icons.Add((string)icon["icon_name"]);
            }
            // Dictionary.Add throws on a repeated atlas name, so a duplicate entry or a second
            // LoadAllData call stops the load before the callback runs.
            datas.Add(atlas.name,atlas);
        }
        if(null != _onLoad)
        {
            // The callback runs only after every atlas has been added; the early returns above
            // skip it.
            _onLoad();
        }
    }
    public HKAltasData GetAtlasByName(string atlasName)
    {
        HKAltasData atlas;
        if(datas.TryGetValue(atlasName,out atlas))
        {
            return atlas;
        }
        HKDebug.Log("[HK:<r>]找不到name为="+atlasName+"的图集", "g", "HKDEBUG");
        // atlas is still null after the failed lookup, so callers receive null.
        return atlas;
    }
}
