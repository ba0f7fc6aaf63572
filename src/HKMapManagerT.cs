/*
 * Reads the map list from map_config.json.json under GameResources.PathURL into mapList, keyed by
 * map_id. It then loads maps by id through a single HKMapLoad instance. Init must run before
 * LoadMap. LoadMap records the chosen Mapinfo as the current map before it starts the load in
 * FBGameMode. DestoryMap cleans up through the same loader.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理副本地图和副本的加载
/// </summary>
public class HKMapManagerT : HKSingletonMonoBehaviour<HKMapManagerT>
{
    private Mapinfo mapInfo;
    private readonly Dictionary<int, Mapinfo> mapList = new Dictionary<int, Mapinfo>();
    private readonly HKMapLoad mapload = new HKMapLoad();

    public void Init()
    {
        string url = GameResources.PathURL + "map_config.json.json";
        string stringJson = HKLocalFileLoad.ReadFileToStr(url);
        if (string.IsNullOrEmpty(stringJson))
        {
            HKDebug.Error("地图信息读取失败 Path = " + url);
            return;
        }

        var data = LitJson.JsonMapper.ToObject(stringJson);
        var dataArray = data["RECORDS"];
        // Add throws on a duplicate map_id. mapList is never cleared, so calling Init a second
        // time throws on the first record.
        for (int i = 0; i < dataArray.Count; i++)
        {
            var item = dataArray[i];
            var itemData = new Mapinfo();
            itemData.id = (int)item["map_id"];
            itemData.name = (string)item["map_name"];
            itemData.music = (string)item["map_music"];
            itemData.file = (string)item["map_file"];
            var strPoint = (string)item["borth_points"];
            // borth_points is an x:y:z string; for example, "1.5:0:-3" becomes (1.5, 0, -3).
            // float.Parse here uses the current culture, and fewer than three parts throws.
            var strPointArray = strPoint.Split(':');
            itemData.borthPoints = new Vector3(float.Parse(strPointArray[0]), float.Parse(strPointArray[1]), float.Parse(strPointArray[2]));
            mapList.Add(itemData.id, itemData);
        }

    }

    public void LoadMap(int _mapId)
    {
        Mapinfo _map;
        if (mapList.TryGetValue(_mapId, out _map))
        {
            mapInfo = _map;
            mapload.mapLoad(GameModeType.FBGameMode, _map.file);
        }
        else
        {
            // An unknown id only logs an error, and the previous current map stays in place.
            UnityEngine.Debug.LogError("地图" + _mapId + "不存在不能加载");
        }
    }

    public Mapinfo GetCurrMapInfo()
    {
        // Returns null until a LoadMap call finds its map id.
        return mapInfo;
    }

    public void DestoryMap()
    {
        // mapInfo is not reset here, so GetCurrMapInfo still returns the last loaded map.
        mapload.Clean();
    }
}

/// <summary>
/// Plain row for one map_config record, filled only by Init.
/// </summary>
public class Mapinfo
{
    public int id;
    public string name;
    public string music;
    public string file;
    public Vector3 borthPoints;
}
