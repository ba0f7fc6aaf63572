/*
 * Rebuilds a map from downloaded pieces through a chain of callbacks on the HKWWWResouseLoad
 * singleton. mapLoad fetches maptrans.json, which gives the root transform and per-child
 * transforms. Then the level1 to levelN asset bundles are requested, and for each bundle its own
 * JSON of material paths per renderer. After the JSON for every level has arrived, the listed
 * material bundles are downloaded, and the last one triggers startReduction, which instantiates
 * each level prefab, applies stored transforms, swaps in materials and parents it under the root.
 * Every URL used is kept so Clean can dispose it before the next load.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class HKMapLoad
{
	/// <summary>
	/// The chosen level is also the number of level bundles requested; level3 downloads level1,
	/// level2 and level3.
	/// </summary>
	public static int level1 = 1;//单个地图
	public static int level2 = 2;//单个地图+其他材质
	public static int level3 = 3;//多个地图拼凑一个复杂地图

   /// <summary>
   /// Set to 1 once maptrans.json is parsed and raised by one per level bundle received; getProcess
   /// reads it.
   /// </summary>
   private  int process;//加载进程
   private string mapName;
   private int level = 1;//1 、2、 3、 
   private string PathURL = GameResources.PathURL + "MapInfo/";//地图存储AB包地址
   private int needLoadMaterialNum;//需要加载的材质数量
   private int readyLoadMaterialNum;//已经加载进度的AB包数量
   private int needLoadLevelNum;//已加载配置的地图数量
   /// <summary>
   /// Child name to {position, Euler rotation, scale} from maptrans.json, looked up later by the
   /// instantiated prefab's name.
   /// </summary>
   private Dictionary<string, Vector3[]> verctor3Map = new Dictionary<string, Vector3[]>();
   private GameObject currMap;//最终得到的地图
   private HashSet<string> urllist = new HashSet<string>();
   private List<string> materialListUrl = new List<string>();//材质集合
   private Dictionary<string, AssetBundle> levelBundleMap = new Dictionary<string, AssetBundle>();//地图集合AB包
   private Dictionary<string, AssetBundle> materialAssetBundle = new Dictionary<string, AssetBundle>();//材质集合AB包
   /// <summary>
   /// Renderer path key to its list of material entries, merged from every level JSON; Add throws
   /// if two levels share a key.
   /// </summary>
   private Dictionary<string, JsonData> diction = new Dictionary<string, JsonData>();
   /// <summary>
   /// 加载地图
   /// </summary>
   /// <param name="level">地图加载等级1、2、3</param>
   /// <param name="mapName">文件名</param>
   public void mapLoad(int level,string mapName)
   {

       // Cleaning first disposes the previous map's downloads and destroys its root before the new
       // load reuses the fields.
       Clean();
       this.mapName = mapName;
       this.level = level;
       string txt = PathURL + mapName+"/maptrans.json";
       HKSingletonMonoBehaviour<HKWWWResouseLoad>.GetInstance().StartTxtDownload(txt, maploadOver);
       urllist.Add(txt);
   }

   /// <summary>
   /// 清理
   /// </summary>
   public void Clean()
   {
       // level is zeroed here and set again by mapLoad right after.
       level = 0;
       process = 0;
       needLoadLevelNum = 0;
       needLoadMaterialNum = 0;
       readyLoadMaterialNum = 0;
       if (currMap != null)
       {
           GameObject.DestroyImmediate(currMap, true);
       }
       verctor3Map.Clear();
       levelBundleMap.Clear();
       materialAssetBundle.Clear();
       diction.Clear();
       foreach(string url in urllist)
       {
           HKSingletonMonoBehaviour<HKWWWResouseLoad>.GetInstance().DisposeWWW(url);
       }
       urllist.Clear();
       foreach(string url in materialListUrl)
       {
           HKSingletonMonoBehaviour<HKWWWResouseLoad>.GetInstance().DisposeWWW(url);
       }
       materialListUrl.Clear();
   }
   /// <summary>
   /// 加载地图信息
   /// </summary>
   /// <param name="assetbundle"></param>
   public void maploadOver(string assetbundle)
   {
       process = 1;//为了最后阶段
       JsonData jd = JsonMapper.ToObject(assetbundle);
       string currMapName = (string)jd["name"];
       currMap = new GameObject(currMapName);
       // Index 0 is position, 1 Euler angles, 2 scale.
       Vector3[] mapVector3 = parseJsonToVector3(jd);
       currMap.transform.position = mapVector3[0];
       currMap.transform.rotation = Quaternion.Euler(mapVector3[1]);
       currMap.transform.localScale = mapVector3[2];
       for (int i = 0; i < jd["childs"].Count; i++)
       {
           Vector3[] childVector3 = parseJsonToVector3(jd["childs"][i]);
           // Add throws if two children in maptrans.json share a name.
           verctor3Map.Add((string)jd["childs"][i]["name"], childVector3);
       }
       // Runs i = 1..level; e.g. level 2 requests level1.assetbundle and level2.assetbundle.
       for (int i = 1; i < level+1; i++)
       {
           string txt = PathURL + mapName + "/level" + i + ".assetbundle";
           HKSingletonMonoBehaviour<HKWWWResouseLoad>.GetInstance().StartAssetBundleDownload(txt, mapInfoLoacOver);
           urllist.Add(txt);
       }       
   }
   /// <summary>
   /// 地图Aseetbundle Load
   /// </summary>
   /// <param name="bundle"></param>
   private void mapInfoLoacOver(AssetBundle bundle)
   {
       process++;//为了最后阶段
       // The main asset's name, not the URL, becomes the key and names the follow-up JSON, whose
       // "name" field must match it for mapMaterialLoadOver to accept it.
       GameObject levelMap = bundle.mainAsset as GameObject;
       levelBundleMap.Add(levelMap.name, bundle);
       string txt = PathURL+mapName + "/" + levelMap.name + ".json";
       HKDebug.Log(txt);
       HKSingletonMonoBehaviour<HKWWWResouseLoad>.GetInstance().StartTxtDownload(txt, mapMaterialLoadOver);
       urllist.Add(txt);
   }
   /// <summary>
   /// 材质配置 Load
   /// </summary>
   /// <param name="txt"></param>
   private void mapMaterialLoadOver(string txt)
   {
       JsonData jd = JsonMapper.ToObject(txt);
       string key = (string)jd["name"];
       HKDebug.Log("heelo"+txt);
       AssetBundle bundle;
       // JSON whose name matches no received bundle is dropped and does not count toward
       // needLoadLevelNum, so the material stage never starts for it.
       if (!levelBundleMap.TryGetValue(key, out bundle))
       { return; }
       Dictionary<string, JsonData> diction = jsonToDictionary(jd);
       foreach(KeyValuePair<string, JsonData> dictionDate in diction)
       {
           for (int i = 0; i < dictionDate.Value.Count; i++)
           {
               string materialurl = (string)dictionDate.Value[i]["path"];
               // Only paths whose bundle is already stored are skipped; a path listed twice in the
               // JSON is queued and counted twice.
               if (materialAssetBundle.ContainsKey(materialurl)) continue;
               string url = PathURL + "Materials" + "/" + materialurl + ".assetbundle";
               materialListUrl.Add(url);
               needLoadMaterialNum++;
           }
           this.diction.Add(dictionDate.Key, dictionDate.Value);
       }
       needLoadLevelNum++;
       // Material downloads start only after the last level's JSON so materialListUrl is complete;
       // with no materials the rebuild runs at once.
       if (needLoadLevelNum == level)
       {
           if (needLoadMaterialNum == 0)
           {
               startReduction();
           }
           foreach (string url in materialListUrl)
           {
               HKSingletonMonoBehaviour<HKWWWResouseLoad>.GetInstance().StartAssetBundleDownload(url, materialLoadOver);
           }
       }
   }
   public float getProcess()
   {
       if (currMap == null)
           return 0;
       // Example: level 2, both level JSONs in, 3 of 5 materials done gives process 3, p = 3 + 2 =
       // 5, result (3 + 5) / (5 + 5) * 100 = 80. Before every level JSON arrives the raw count p
       // is returned, not a percentage.
       int p = process+needLoadLevelNum*1;
       if (needLoadLevelNum == level)
       {
           float x = (readyLoadMaterialNum + p)*1f;
           float y = (p + needLoadMaterialNum)*1f;
           return (x/y)*100;
       }
       else
       {
           return p;
       }
   }
   /// <summary>
   /// 主进程Load
   /// </summary>
   /// <param name="bundle"></param>
   private void materialLoadOver(AssetBundle bundle)
   {
       readyLoadMaterialNum++;
       // Keyed by the material's main asset name, which must equal the JSON "path" value for
       // ReductionMaterial to find it.
       if (!materialAssetBundle.ContainsKey(bundle.mainAsset.name))
           materialAssetBundle.Add(bundle.mainAsset.name, bundle);
       // Every completed download increments the counter, so the rebuild runs once when it reaches
       // the number queued.
       if (needLoadMaterialNum == readyLoadMaterialNum)
       {
           startReduction();
       }
   }
   /// <summary>
   /// 还原过程
   /// </summary>
   private void startReduction()
   {
       foreach(KeyValuePair<string,AssetBundle> dic in levelBundleMap)
       {
           // The instance is a copy; the bundle stays loaded in levelBundleMap until Clean
           // disposes its URL.
           GameObject go = GameObject.Instantiate(dic.Value.mainAsset) as GameObject;
           go.name = dic.Key;
           Vector3[] position;
           // Prefabs with no entry in maptrans.json keep their own transform.
           if(verctor3Map.TryGetValue(go.name,out position))
           {
               go.transform.position = position[0];
               go.transform.rotation = Quaternion.Euler(position[1]);
               go.transform.localScale = position[2];            
           }
           ReductionMaterial(go, diction);
           go.transform.parent = currMap.transform;
       }
   }
    /// <summary>
    /// 材质还原
    /// </summary>
    /// <param name="obj">地图Prefab</param>
    /// <param name="diction">材质配置</param>
    private void ReductionMaterial(GameObject obj, Dictionary<string, JsonData> diction) 
   {
        // i counts only matched renderer siblings and is part of the lookup key; runs before
        // parenting, so the instance is still a root.
        int i = 0;
        foreach (Transform child in obj.transform)
        {
            if (child.gameObject.renderer == null)
            {
                if (child.childCount > 0)
                    ReductionMaterial(child.gameObject, diction);
                continue;
            }
            string key = child.gameObject.name;
            StringBuilder strB = new StringBuilder();
            strB.Append(child.gameObject.name + "|");
            // Key is the object's name, each ancestor name, each followed by "|", then i: child
            // "Rock" under "Group" under root "level1" with i 0 gives "Rock|Group|level1|0".
            string path = getObjectPath(child.gameObject, strB) + i;
            JsonData value;
            if (!diction.TryGetValue(path, out value))
            {
                // An unmatched renderer keeps its materials, does not advance i, and its children
                // are not visited.
                continue;
            }
            Material[] materials = child.gameObject.renderer.sharedMaterials;
            List<Material> newMaterialList = new List<Material>();
            // Slot j reads entry j of the JSON list; a slot whose bundle is missing is dropped, so
            // the new array can be shorter.
            for (int j = 0; j < materials.Length; j++)
            {
                AssetBundle assetBundle;
                if (materialAssetBundle.TryGetValue((string)value[j]["path"], out assetBundle))
                {
                    Material newMaterial = assetBundle.mainAsset as Material;
                    
                    newMaterialList.Add(newMaterial);
                }
            }
            child.gameObject.renderer.sharedMaterials = newMaterialList.ToArray();
            if (child.childCount > 0)
            {
                ReductionMaterial(child.gameObject, diction);
            }
            i++;                
        }
   }   
   /// <summary>
   /// 获得物体标示
   /// </summary>
   /// <param name="obj">物体</param>
   /// <param name="sb">sb</param>
   /// <returns></returns>
   string getObjectPath(GameObject obj, StringBuilder sb)//物体标识|这个物体的父类物体标示
    {
        // Walks up to the root, appending each parent's name and "|"; the root's name ends the
        // string.
        if (obj.transform.parent != null)
        {
            sb.Append(obj.transform.parent.name);
            sb.Append("|");
            return getObjectPath(obj.transform.parent.gameObject, sb);
        }
        return sb.ToString();
    }

    /// <summary>
    /// json转数组
    /// </summary>
    /// <param name="jd">json文件</param>
    /// <returns></returns>
   Dictionary<string,JsonData> jsonToDictionary(JsonData jd)
    {
           // Each "childs" entry's "key" maps to its "paths" array; a repeated key makes Add
           // throw.
           Dictionary<string, JsonData> dictinary = new Dictionary<string, JsonData>();
           for (int i = 0; i < jd["childs"].Count; i++)
           {
               string key = (string)jd["childs"][i]["key"];
               JsonData jdValue = jd["childs"][i]["paths"];
               dictinary.Add(key, jdValue);
           }
           return dictinary;
   }
    /// <summary>
    /// 变化位置信息
    /// </summary>
    /// <param name="jsonData">json文件</param>
    /// <returns></returns>
    Vector3[] parseJsonToVector3(JsonData jsonData)
    {
        Vector3 position = Vector3.zero;
        Vector3 rotation = Vector3.zero;
        Vector3 scale = Vector3.zero;
        // Each field is an array whose first element holds x, y and z as strings, parsed with
        // float.Parse in the current culture.
        JsonData temp_position = jsonData["position"];
        JsonData temp_rotation = jsonData["rotation"];
        JsonData temp_scale = jsonData["scale"];

        position.x = float.Parse((string)temp_position[0]["x"]);
        position.y = float.Parse((string)temp_position[0]["y"]);
        position.z = float.Parse((string)temp_position[0]["z"]);

        rotation.x = float.Parse((string)temp_rotation[0]["x"]);
        rotation.y = float.Parse((string)temp_rotation[0]["y"]);
        rotation.z = float.Parse((string)temp_rotation[0]["z"]);

        scale.x = float.Parse((string)temp_scale[0]["x"]);
        scale.y = float.Parse((string)temp_scale[0]["y"]);
        scale.z = float.Parse((string)temp_scale[0]["z"]);

        return new Vector3[] { position, rotation, scale };
    }
    private void OnApplicationQuit()
    {
        Clean();
    }
}
