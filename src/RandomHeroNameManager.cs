using LitJson;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random character names built from three JSON lists, each read from an array under "RECORDS"
/// whose items have a "name" field.
/// </summary>
public class RandomHeroNameManager : HKSingletonMonoBehaviour<RandomHeroNameManager>
{
    private readonly List<string> list_boy_name = new List<string>();
    private readonly List<string> list_gril_name = new List<string>();
    private readonly List<string> list_prefix_name = new List<string>();

    /// <summary>
    /// Stops at the first missing file without calling the callback, so all three lists stay empty.
    /// </summary>
    public void loadAllRandomHeroName(System.Action _loadFinishEvent = null)
    {
        TextAsset textAsset1 = HKResLoad.GetInstance().Load("name_gril.json", false, AssetBundleType.json, (string)null, false) as TextAsset;
        if ((Object)null == (Object)textAsset1)
        {
            HKDebug.Error((object)"不存在女孩名随机文件", "HKDEBUG");
        }
        else
        {
            TextAsset textAsset2 = HKResLoad.GetInstance().Load("name_boy.json", false, AssetBundleType.json, (string)null, false) as TextAsset;
            if ((Object)null == (Object)textAsset2)
            {
                HKDebug.Error((object)"不存在男孩名随机文件", "HKDEBUG");
            }
            else
            {
                TextAsset textAsset3 = HKResLoad.GetInstance().Load("name_prefix.json", false, AssetBundleType.json, (string)null, false) as TextAsset;
                if ((Object)null == (Object)textAsset3)
                {
                    HKDebug.Error((object)"不存在前缀名随机文件", "HKDEBUG");
                }
                else
                {
                    JsonData jsonData1 = JsonMapper.ToObject(textAsset2.ToString());
                    JsonData jsonData2 = jsonData1["RECORDS"];
                    for (int index = 0; index < jsonData2.Count; ++index)
                    {
                        JsonData jsonData3 = jsonData2[index];
                        this.list_boy_name.Add((string)jsonData3["name"]);
                    }
                    JsonData jsonData4 = JsonMapper.ToObject(textAsset1.ToString());
                    JsonData jsonData5 = jsonData4["RECORDS"];
                    for (int index = 0; index < jsonData5.Count; ++index)
                    {
                        JsonData jsonData3 = jsonData5[index];
                        this.list_gril_name.Add((string)jsonData3["name"]);
                    }
                    JsonData jsonData6 = JsonMapper.ToObject(textAsset3.ToString());
                    JsonData jsonData7 = jsonData6["RECORDS"];
                    for (int index = 0; index < jsonData7.Count; ++index)
                    {
                        JsonData jsonData3 = jsonData7[index];
                        this.list_prefix_name.Add((string)jsonData3["name"]);
                    }
                    if (null == _loadFinishEvent)
                        return;
                    _loadFinishEvent();
                }
            }
        }
    }

    /// <summary>
    /// Half the time the first part is a prefix, otherwise another boy name, followed by a boy
    /// name. Throws if the lists are empty.
    /// </summary>
    public string getBoyName()
    {
        // A new time-seeded Random on each call, so calls made in quick succession can return the
        // same name.
        System.Random random = new System.Random();
        bool flag = random.Next(0, 2) == 1;
        string str;
        if (flag)
        {
            int index = random.Next(0, this.list_prefix_name.Count);
            str = this.list_prefix_name[index];
        }
        else
        {
            int index = random.Next(0, this.list_boy_name.Count);
            str = this.list_boy_name[index];
        }
        int index1 = random.Next(0, this.list_boy_name.Count);
        return str + this.list_boy_name[index1];
    }

    /// <summary>
    /// Same scheme as getBoyName, using the girl list.
    /// </summary>
    public string getGrilName()
    {
        System.Random random = new System.Random();
        bool flag = random.Next(0, 2) == 1;
        string str;
        if (flag)
        {
            int index = random.Next(0, this.list_prefix_name.Count);
            str = this.list_prefix_name[index];
        }
        else
        {
            int index = random.Next(0, this.list_gril_name.Count);
            str = this.list_gril_name[index];
        }
        int index1 = random.Next(0, this.list_gril_name.Count);
        return str + this.list_gril_name[index1];
    }
}
