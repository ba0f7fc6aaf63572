/*
 * Loads boy, girl and prefix name lists from JSON assets and builds random hero names from them.
 * Each asset is parsed with LitJson, reading the name string of every record in its RECORDS array.
 * A name is a first part, taken with even chance from the prefix list or the gender's own list,
 * followed by a second entry from the gender's list. Names can only be built after a successful
 * load.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class RandomHeroNameManager : HKSingletonMonoBehaviour<RandomHeroNameManager>
{
    private readonly List<string> list_boy_name = new List<string>();
    private readonly List<string> list_gril_name = new List<string>();
    private readonly List<string> list_prefix_name = new List<string>();

    public void loadAllRandomHeroName(System.Action _loadFinishEvent = null)
    {
        // The girl, boy and prefix assets are checked in that order, and parsing starts only when
        // all three exist. A missing file therefore leaves every list untouched and the callback
        // uncalled.
        TextAsset girlAsset = HKResLoad.GetInstance().Load("name_gril.json", false, AssetBundleType.json, null, false) as TextAsset;
        if (null == girlAsset)
        {
            HKDebug.Error("不存在女孩名随机文件", "HKDEBUG");
        }
        else
        {
            TextAsset boyAsset = HKResLoad.GetInstance().Load("name_boy.json", false, AssetBundleType.json, null, false) as TextAsset;
            if (null == boyAsset)
            {
                HKDebug.Error("不存在男孩名随机文件", "HKDEBUG");
            }
            else
            {
                TextAsset prefixAsset = HKResLoad.GetInstance().Load("name_prefix.json", false, AssetBundleType.json, null, false) as TextAsset;
                if (null == prefixAsset)
                {
                    HKDebug.Error("不存在前缀名随机文件", "HKDEBUG");
                }
                else
                {
                    // The lists are not cleared, so loading again appends each name a second time.
                    JsonData boyJson = JsonMapper.ToObject(boyAsset.ToString());
                    JsonData boyRecords = boyJson["RECORDS"];
                    for (int index = 0; index < boyRecords.Count; ++index)
                    {
                        JsonData record = boyRecords[index];
                        // The string cast requires each record's name field to hold a string.
                        this.list_boy_name.Add((string)record["name"]);
                    }
                    JsonData girlJson = JsonMapper.ToObject(girlAsset.ToString());
                    JsonData girlRecords = girlJson["RECORDS"];
                    for (int index = 0; index < girlRecords.Count; ++index)
                    {
                        JsonData record = girlRecords[index];
                        this.list_gril_name.Add((string)record["name"]);
                    }
                    JsonData prefixJson = JsonMapper.ToObject(prefixAsset.ToString());
                    JsonData prefixRecords = prefixJson["RECORDS"];
                    for (int index = 0; index < prefixRecords.Count; ++index)
                    {
                        JsonData record = prefixRecords[index];
                        this.list_prefix_name.Add((string)record["name"]);
                    }
                    if (null == _loadFinishEvent)
                        return;
                    _loadFinishEvent();
                }
            }
        }
    }

    public string getBoyName()
    {
        // A new Random is made on every call, seeded from the system clock.
        System.Random random = new System.Random();
        // Next(0, 2) returns 0 or 1, so the prefix list is used about half the time.
        bool usePrefix = random.Next(0, 2) == 1;
        string str;
        if (usePrefix)
        {
            // With an empty list Next returns 0 and the index throws, so the lists must be loaded
            // first.
            int index = random.Next(0, this.list_prefix_name.Count);
            str = this.list_prefix_name[index];
        }
        else
        {
            int index = random.Next(0, this.list_boy_name.Count);
            str = this.list_boy_name[index];
        }
        // Drawn independently of the first part, so without a prefix the result joins two boy
        // names, possibly the same one twice. For example, prefix "A" and name "B" give "AB".
        int nameIndex = random.Next(0, this.list_boy_name.Count);
        return str + this.list_boy_name[nameIndex];
    }

    public string getGrilName()
    {
        System.Random random = new System.Random();
        bool usePrefix = random.Next(0, 2) == 1;
        string str;
        if (usePrefix)
        {
            int index = random.Next(0, this.list_prefix_name.Count);
            str = this.list_prefix_name[index];
        }
        else
        {
            int index = random.Next(0, this.list_gril_name.Count);
            str = this.list_gril_name[index];
        }
        int nameIndex = random.Next(0, this.list_gril_name.Count);
        return str + this.list_gril_name[nameIndex];
    }
}
