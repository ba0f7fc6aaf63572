/*
 * Dresses a character by loading one part prefab per equipment slot, merging the parts' meshes,
 * bones and materials into a single renderer on the target, and then returning the part instances
 * to the pool. ChangeCloth drops items whose position is not an avatar position, fills each empty
 * slot 1–6 from defultEquipments, expands any "&" avatar into two parts, and then gathers data
 * from each part through GetSigleItem. ShowItem does the same for one item onto a static
 * MeshRenderer and MeshFilter, with no bones. Both methods share materials through gameMaterials,
 * which is keyed by main-texture name. The static lists are scratch buffers that ChangeCloth
 * clears and refills on each call. AddTurnedEffect and RemoveTurnedEffect attach and remove a glow
 * effect, which is marked with HKTurnedEffect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKClothManager : MonoBehaviour
{
    /// <summary>
    /// Active default set that ChangeCloth reads when it fills empty slots. The occupation overload
    /// of ChangeCloth points this field at one of the other arrays, and the field keeps that value
    /// for later calls. The slot map is position 1→index 0, 2→1, 3→5, 4→2, 5→4, 6→3. Each entry has
    /// the form "prefab/child", as GetSigleItem expects.
    /// </summary>
    public static string[] defultEquipments =
    {
        "CH_H001_Man_Suit01/CH_H001_Man_Weapon01",
        "CH_H001_Man_Suit01/CH_H001_Man_Suit01_Chest",
        "CH_H001_Man_Suit01/CH_H001_Man_Suit01_Foot",
        "CH_H001_Man_Suit01/CH_H001_Man_Suit01_Hat",
        "CH_H001_Man_Suit01/CH_H001_Man_Suit01_Hand",
        "CH_H001_Man_Suit01/CH_H001_Man_Suit01_Waist"
    };


    public static string[] humanEquipments =
     {
         "CH_H001_Man_Suit01/CH_H001_Man_Weapon01",
         "CH_H001_Man_Suit01/CH_H001_Man_Suit01_Chest",
         "CH_H001_Man_Suit01/CH_H001_Man_Suit01_Foot",
         "CH_H001_Man_Suit01/CH_H001_Man_Suit01_Hat",
         "CH_H001_Man_Suit01/CH_H001_Man_Suit01_Hand",
         "CH_H001_Man_Suit01/CH_H001_Man_Suit01_Waist"
     };

    /// <summary>
    /// The first entry holds two "prefab/child" paths joined by '&amp;'. ChangeCloth and ShowItem
    /// split it into two parts that fill the same slot.
    /// </summary>
    public static string[] AssassinEquipments =
    {
        "CH_H002_Suit01/CH_H002_Suit01_Weapon01&CH_H002_Suit01/CH_H002_Suit01_Weapon02",
        "CH_H002_Suit01/CH_H002_Suit01_Chest",
        "CH_H002_Suit01/CH_H002_Suit01_Foot",
        "CH_H002_Suit01/CH_H002_Suit01_Hat",
        "CH_H002_Suit01/CH_H002_Suit01_Hand",
        "CH_H002_Suit01/CH_H002_Suit01_Waist",
    };

    public static string[] MowuEquipment =
    {
        "CH_H003_MoWu/CH_H003_Suit01_Weapon01",
        "CH_H003_MoWu/CH_H003_Suit01_Chest",
        "CH_H003_MoWu/CH_H003_Suit01_Foot",
        "CH_H003_MoWu/CH_H003_Suit01_Hat",
        "CH_H003_MoWu/CH_H003_Suit01_Hand",
        "CH_H003_MoWu/CH_H003_Suit01_Waist",
    };

    /// <summary>
    /// Every transform under the target, filled fresh on each ChangeCloth call. Each part's bones
    /// are matched against it by name.
    /// </summary>
    private static Transform[] allBones;
    /// <summary>
    /// One entry per submesh of every part. The order matches materialses, so the merged submesh i
    /// gets material i.
    /// </summary>
    private static List<CombineInstance> combineInstances = new List<CombineInstance>();
    /// <summary>
    /// Working copy of the caller's items, so the caller's array is never changed by the filtering,
    /// default filling or splitting steps.
    /// </summary>
    private static List<HKItemDataBase> newItemsDataLs = new List<HKItemDataBase>();
    private static List<Transform> bones = new List<Transform>();
    private static List<Material> materialses = new List<Material>();
    /// <summary>
    /// Part instances taken from the pool during gathering. They are handed back only after the
    /// combined mesh has been built.
    /// </summary>
    private static List<GameObject> willDelList = new List<GameObject>(); 

    /// <summary>
    /// Glow effect paths by turned element (turned_type 1..6 cast to HKPlayerState, Fire..Wind),
    /// keyed by glow level 1 or 2. AddTurnedEffect computes that
    /// level from the transformation level.
    /// </summary>
    private static Dictionary<HKSpriteDefine.HKPlayerState, Dictionary<int, string>> TurnedFxDict = new Dictionary<HKSpriteDefine.HKPlayerState, Dictionary<int, string>>()
    {
        {HKSpriteDefine.HKPlayerState.Fire, new Dictionary<int, string>{{1, "FX/CH/CH_Holy_Fire/FX_CH_Evil_Fire_Glow_L1"}, 
                                                                          {2, "FX/CH/CH_Holy_Fire/FX_CH_Evil_Fire_Glow_L2"}}},

        {HKSpriteDefine.HKPlayerState.Ice, new Dictionary<int, string>{{1, "FX/CH/CH_Holy_Ice/FX_CH_Holy_Ice_Glow_L1"}, 
                                                                         {2, "FX/CH/CH_Holy_Ice/FX_CH_Holy_Ice_Glow_L2"}}},

        {HKSpriteDefine.HKPlayerState.Light, new Dictionary<int, string>{{1, "FX/CH/CH_Holy_Light/FX_CH_Holy_Light_Glow_L1"}, 
                                                                         {2, "FX/CH/CH_Holy_Light/FX_CH_Holy_Light_Glow_L2"}}}, 

        {HKSpriteDefine.HKPlayerState.Poison, new Dictionary<int, string>{{1, "FX/CH/CH_Evil_Du/FX_CH_Evil_Du_Glow_L1"}, 
                                                                         {2, "FX/CH/CH_Evil_Du/FX_CH_Evil_Du_Glow_L2"}}},

        {HKSpriteDefine.HKPlayerState.Thunder, new Dictionary<int, string>{{1, "FX/CH/CH_Evil_Bolt/FX_CH_Evil_Bolt_Glow_L1"}, 
                                                                         {2, "FX/CH/CH_Evil_Bolt/FX_CH_Evil_Bolt_Glow_L2"}}},

        {HKSpriteDefine.HKPlayerState.Wind, new Dictionary<int, string>{{1, "FX/CH/CH_Holy_Wind/FX_CH_Holy_Wind_Glow_L1"}, 
                                                                         {2, "FX/CH/CH_Holy_Wind/FX_CH_Holy_Wind_Glow_L2"}}},
    };

    /// <summary>
    /// Material cache keyed by main-texture name and shared by ChangeCloth and ShowItem. The shown
    /// code never clears it, so every later part with the same texture name reuses the first
    /// material created for that name.
    /// </summary>
    private static Dictionary<string, Material> gameMaterials = new Dictionary<string, Material>();
    private static Dictionary<string, int> ait;

    /// <summary>
    /// Selects the default table for Human, Assassin or MoWu, then dresses with the default
    /// resource path. Any other occupation returns false and leaves the table unchanged.
    /// </summary>
    public static bool ChangeCloth(GameObject _gameObject, HKItemDataBase[] _hkItemDataLs, HKSpriteDefine.HKPlayerState _occupation)
    {
        if (_hkItemDataLs == null)
        {
            throw new ArgumentNullException("_hkItemDataLs");
        }

        switch (_occupation)
        {
            case HKSpriteDefine.HKPlayerState.Human:
                HKClothManager.defultEquipments = HKClothManager.humanEquipments;
                break;
            case HKSpriteDefine.HKPlayerState.Assassin:
                HKClothManager.defultEquipments = HKClothManager.AssassinEquipments;
                break;
            case HKSpriteDefine.HKPlayerState.MoWu:
                HKClothManager.defultEquipments = HKClothManager.MowuEquipment;
                break;
            default:
                return false;
        }
        return HKClothManager.ChangeCloth(_gameObject, _hkItemDataLs, null);
    }

    public static bool ChangeCloth(GameObject _gameObject, HKItemDataBase[] _hkItemDataLs, string _resPath = null)
    {
        if (_gameObject == null)
        {
            HKDebug.LogOrange("换装失败，换装对象为空", HKDebug.HKProjectDebugDefine.HKDebug);
            return false;
        }

        if (_hkItemDataLs == null)
        {
            throw new ArgumentNullException("_hkItemDataLs");
        }

        // Removes items whose equipment_position is not listed in HKRoleItemManager's
        // equipAvatarPos. The i-- re-checks the index that the next item slides into after
        // RemoveAt.
        HKClothManager.newItemsDataLs.Clear();
        HKClothManager.newItemsDataLs.AddRange(_hkItemDataLs);
        for (int i = 0; i < HKClothManager.newItemsDataLs.Count; i++)
        {
            if (!HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().equipAvatarPos.Contains((int)HKClothManager.newItemsDataLs[i].equipment_position))
            {
                HKClothManager.newItemsDataLs.RemoveAt(i);
                i--;
            }
        }
        // Collects the slots 1–6 that no remaining item fills. An item at position 9 also counts
        // as filling slot 1. Example: items at positions 2 and 9 leave 3, 4, 5 and 6 missing.
        List<int> list = new List<int>();
        for (int j = 1; j < 7; j++)
        {
            bool isFilled = false;
            for (int k = 0; k < HKClothManager.newItemsDataLs.Count; k++)
            {
                if (j == (int)HKClothManager.newItemsDataLs[k].equipment_position)
                {
                    isFilled = true;
                    break;
                }
                if (j == 1 && (int)HKClothManager.newItemsDataLs[k].equipment_position == 9)
                {
                    isFilled = true;
                    break;
                }
            }
            if (!isFilled)
            {
                list.Add(j);
            }
        }
        foreach (int pos in list)
        {
            // A filler item has only its avatar set, so its id and position keep their defaults,
            // and those defaults show up in the error logs.
            HKItemDataBase hKItemDataBase = new HKItemDataBase();
            switch (pos)
            {
                case 1:
                    hKItemDataBase.avatar = HKClothManager.defultEquipments[0];
                    break;
                case 2:
                    hKItemDataBase.avatar = HKClothManager.defultEquipments[1];
                    break;
                case 3:
                    hKItemDataBase.avatar = HKClothManager.defultEquipments[5];
                    break;
                case 4:
                    hKItemDataBase.avatar = HKClothManager.defultEquipments[2];
                    break;
                case 5:
                    hKItemDataBase.avatar = HKClothManager.defultEquipments[4];
                    break;
                case 6:
                    hKItemDataBase.avatar = HKClothManager.defultEquipments[3];
                    break;
            }
            HKClothManager.newItemsDataLs.Add(hKItemDataBase);
        }
        HKItemDataBase splitItem = null;
        List<HKItemDataBase> halves = new List<HKItemDataBase>();
        // Each '&' avatar becomes two items that keep the original id. The halves are added and
        // the original is removed after the loop, because changing a List while a foreach is
        // enumerating it throws.
        foreach (HKItemDataBase current in HKClothManager.newItemsDataLs)
        {
            string[] array = current.avatar.Split(new char[]
            {
                '&'
            });
            if (array.Length >= 2)
            {
                HKItemDataBase firstHalf = new HKItemDataBase();
                firstHalf.avatar = array[0];
                firstHalf.id = current.id;
                halves.Add(firstHalf);
                HKItemDataBase secondHalf = new HKItemDataBase();
                secondHalf.avatar = array[1];
                secondHalf.id = current.id;
                halves.Add(secondHalf);
                splitItem = current;
            }
        }
        if (halves.Count != 0)
        {
            HKClothManager.newItemsDataLs.AddRange(halves);
        }
        if (splitItem != null)
        {
            HKClothManager.newItemsDataLs.Remove(splitItem);
        }
        _hkItemDataLs = HKClothManager.newItemsDataLs.ToArray();
        // A target without a SkinnedMeshRenderer is being dressed for the first time. A renderer
        // is added, and the direct children that carry their own skinned meshes are destroyed.
        // Fewer than six such children fails the change, although by then the new renderer has
        // already been added.
        SkinnedMeshRenderer skinnedMeshRenderer = _gameObject.GetComponent<SkinnedMeshRenderer>();
        if (skinnedMeshRenderer == null)
        {
            skinnedMeshRenderer = _gameObject.AddComponent<SkinnedMeshRenderer>();
            List<SkinnedMeshRenderer> oldSkins = new List<SkinnedMeshRenderer>();
            foreach (Transform transform in _gameObject.transform)
            {
                SkinnedMeshRenderer component = transform.gameObject.GetComponent<SkinnedMeshRenderer>();
                if (component != null)
                {
                    oldSkins.Add(component);
                }
            }
            HKDebug.Log("oldSkins count = " + oldSkins.Count, "g", HKDebug.HKProjectDebugDefine.HKDebug);
            if (oldSkins.Count < 6)
            {
                HKDebug.LogOrange("换装失败。当前目标子节点不为6个,是:" + oldSkins.Count + "个", HKDebug.HKProjectDebugDefine.HKDebug);
                return false;
            }
            for (int l = 0; l < oldSkins.Count; l++)
            {
                SkinnedMeshRenderer oldSkin = oldSkins[l];
                // Destroy only takes effect after the current frame, so these children are still
                // listed in allBones below.
                UnityEngine.Object.Destroy(oldSkin.gameObject);
            }
        }
        HKClothManager.allBones = _gameObject.GetComponentsInChildren<Transform>();
        HKClothManager.combineInstances.Clear();
        HKClothManager.bones.Clear();
        HKClothManager.materialses.Clear();
        HKClothManager.willDelList.Clear();
        for (int m = 0; m < _hkItemDataLs.Length; m++)
        {
            HKItemDataBase data = _hkItemDataLs[m];
            // Any part that fails to load aborts the whole change. The renderer's mesh, bones and
            // materials are only assigned after the loop, so they stay as they were.
            SkinnedMeshRenderer sigleItem = HKClothManager.GetSigleItem(data, _resPath);
            if (sigleItem == null)
            {
                return false;
            }
            // Bones are appended in part order by name lookup. A part bone with no same-named
            // transform in the target adds nothing, and a name that appears twice in the hierarchy
            // adds two entries.
            for (int n = 0; n < sigleItem.bones.Length; n++)
            {
                Transform src = sigleItem.bones[n];
                for (int num = 0; num < HKClothManager.allBones.Length; num++)
                {
                    Transform bone = HKClothManager.allBones[num];
                    if (bone.name == src.name)
                    {
                        HKClothManager.bones.Add(bone);
                    }
                }
            }
            // One combine instance per submesh, so the merged mesh gets the sum of all the parts'
            // submesh counts.
            if (sigleItem.sharedMesh != null)
            {
                for (int subMesh = 0; subMesh < sigleItem.sharedMesh.subMeshCount; subMesh++)
                {
                    CombineInstance item = default(CombineInstance);
                    item.mesh = sigleItem.sharedMesh;
                    item.subMeshIndex = subMesh;
                    HKClothManager.combineInstances.Add(item);
                }
            }
            for (int materialIndex = 0; materialIndex < sigleItem.materials.Length; materialIndex++)
            {
                Material material = sigleItem.materials[materialIndex];
                Texture mainTexture = material.mainTexture;
                // The CH_Select shader keeps its colour texture in _Diffuse rather than the main
                // texture, so that texture becomes the cache key.
                if (null == mainTexture && material.shader.name == "CH_Select")
                {
                    mainTexture = material.GetTexture("_Diffuse");
                }
                if (null != mainTexture && HKClothManager.gameMaterials.ContainsKey(mainTexture.name))
                {
                    HKClothManager.materialses.Add(HKClothManager.gameMaterials[mainTexture.name]);
                }
                else
                {
                    // Without a main texture the new material is used but not cached.
                    Material newMaterial = HKClothManager.GetNewMaterial(material);
                    if (null != mainTexture)
                    {
                        HKClothManager.gameMaterials.Add(mainTexture.name, newMaterial);
                    }
                    HKClothManager.materialses.Add(newMaterial);
                }
            }
            HKClothManager.willDelList.Add(sigleItem.gameObject);
        }
        // An existing mesh is reused and CombineMeshes overwrites its contents.
        // mergeSubMeshes=false keeps one submesh per instance so each can take its own material,
        // and useMatrices=false ignores the parts' transforms.
        if (skinnedMeshRenderer.sharedMesh == null)
        {
            skinnedMeshRenderer.sharedMesh = new Mesh();
        }
        skinnedMeshRenderer.sharedMesh.CombineMeshes(HKClothManager.combineInstances.ToArray(), false, false);
        skinnedMeshRenderer.bones = HKClothManager.bones.ToArray();
        skinnedMeshRenderer.materials = HKClothManager.materialses.ToArray();
        skinnedMeshRenderer.castShadows = true;
        skinnedMeshRenderer.receiveShadows = false;
        // The parts were only needed to read their shared mesh, bones and materials, so they go
        // back to the pool now that the combined renderer holds that data.
        for (int partIndex = 0; partIndex < HKClothManager.willDelList.Count; partIndex++)
        {
            GameObject part = HKClothManager.willDelList[partIndex];
            HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Recover(part, null);
        }
        return true;
    }

    /// <summary>
    /// Builds a static preview of one item on the object, with no bones, using the default resource
    /// path. An '&amp;' avatar yields two parts that do not carry the item's id. The method uses
    /// local lists instead of the static buffers and assigns a new Mesh on every call.
    /// </summary>
    public static bool ShowItem(GameObject _gameObject, HKItemDataBase _dataL)
    {
        List<HKItemDataBase> sinteles = new List<HKItemDataBase>();
        string[] splits = _dataL.avatar.Split(new char[]
        {
                '&'
        });
        if (splits.Length >= 2)
        {
            HKItemDataBase d = new HKItemDataBase();
            d.avatar = splits[0];
            sinteles.Add(d);

            d = new HKItemDataBase();
            d.avatar = splits[1];
            sinteles.Add(d);
        }
        else
        {
            sinteles.Add(_dataL);
        }
        MeshRenderer meshRenderer = _gameObject.GetComponent<MeshRenderer>();
        // The MeshRenderer and MeshFilter are added only if missing, so repeated calls reuse them.
        // Shadows are switched off on every call.
        if (meshRenderer == null)
        {
            meshRenderer = _gameObject.AddComponent<MeshRenderer>();
        }
        meshRenderer.receiveShadows = false;
        meshRenderer.castShadows = false;
        MeshFilter meshFilter = _gameObject.GetComponent<MeshFilter>();
        if (meshFilter == null)
        {
            meshFilter = _gameObject.AddComponent<MeshFilter>();
        }
        var combineInstances = new List<CombineInstance>();
        var materialses = new List<Material>();

        List<GameObject> delList = new List<GameObject>();

        foreach (var item in sinteles)
        {

            SkinnedMeshRenderer partSkin = GetSigleItem(item);
            if (partSkin == null)
            {
                HKDebug.LogOrange("换装失败，换装对象为空", HKDebug.HKProjectDebugDefine.HKDebug);
                return false;
            }
            if (partSkin.sharedMesh != null)
            {
                for (int k = 0; k < partSkin.sharedMesh.subMeshCount; k++)
                {
                    CombineInstance combine = default(CombineInstance);
                    combine.mesh = partSkin.sharedMesh;
                    combine.subMeshIndex = k;
                    combineInstances.Add(combine);
                }
            }
            // Unlike ChangeCloth, there is no _Diffuse fallback here. A material with no main
            // texture is copied but not cached.
            foreach (var mat in partSkin.materials)
            {
                if (null != mat.mainTexture && HKClothManager.gameMaterials.ContainsKey(mat.mainTexture.name))
                {
                    HKDebug.Log("从本地获取了材质球 = " + mat.mainTexture.name, "g", HKDebug.HKProjectDebugDefine.HKDebug);
                    materialses.Add(HKClothManager.gameMaterials[mat.mainTexture.name]);
                }
                else
                {
                    // The copy keeps only the shader, main texture, offset and scale. Every other
                    // property takes the shader's defaults.
                    Material m = new Material(mat.shader);
                    m.mainTexture = mat.mainTexture;
                    m.mainTextureOffset = mat.mainTextureOffset;
                    m.mainTextureScale = mat.mainTextureScale;
                    if (null != mat.mainTexture)
                    {
                        HKClothManager.gameMaterials.Add(mat.mainTexture.name, m);
                    }
                    materialses.Add(m);
                }
            }
            if (partSkin != null)
            {
                delList.Add(partSkin.gameObject);
            }
        }

        meshFilter.sharedMesh = new Mesh();
        meshFilter.sharedMesh.CombineMeshes(combineInstances.ToArray(), false, false);
        meshRenderer.materials = materialses.ToArray();

        foreach (var item in delList)
        {
            HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Recover(item, null);
        }

        return true;
    }

    /// <summary>
    /// Copies a part material so the combined renderer does not hold the part's own material. For
    /// CH_Select, the shader is looked up again by name, and the texture offset and scale plus a
    /// fixed set of named floats, colour and textures are copied. Any other shader keeps only its
    /// main texture, offset and scale.
    /// </summary>
    private static Material GetNewMaterial(Material _old)
    {
        Material material = null;
        string name = _old.shader.name;
        switch (name)
        {
            case "CH_Select":
                material = new Material(Shader.Find(_old.shader.name));
                material.mainTextureOffset = _old.mainTextureOffset;
                material.mainTextureScale = _old.mainTextureScale;
                material.SetFloat("_GL", _old.GetFloat("_GL"));
                material.SetFloat("_SP", _old.GetFloat("_SP"));
                material.SetColor("_main", _old.GetColor("_main"));
                material.SetFloat("_FresnelExponent", _old.GetFloat("_FresnelExponent"));
                material.SetTexture("_Cubemap", _old.GetTexture("_Cubemap"));
                material.SetTexture("_Mask", _old.GetTexture("_Mask"));
                material.SetTexture("_Normal", _old.GetTexture("_Normal"));
                material.SetTexture("_Diffuse", _old.GetTexture("_Diffuse"));
                break;
            default:
                material = new Material(_old.shader);
                material.mainTexture = _old.mainTexture;
                material.mainTextureOffset = _old.mainTextureOffset;
                material.mainTextureScale = _old.mainTextureScale;
                break;
        }
        return material;
    }

    /// <summary>
    /// Resolves an avatar "prefab/child" string: it loads the prefab named by the first segment
    /// from _resPath, or from "HKSprite/HKHero" when that is empty, finds the child named by the
    /// second segment, and takes an instance of that child from the pool. It returns null after
    /// logging if the prefab or child is missing.
    /// </summary>
    private static SkinnedMeshRenderer GetSigleItem(HKItemDataBase _dataL, string _resPath = null)
    {
        string[] array = _dataL.avatar.Split(new char[]
        {
                '/'
        });
        if (string.IsNullOrEmpty(_resPath))
        {
            _resPath = "HKSprite/HKHero";
        }
        GameObject gameObject = HKResLoad.GetInstance().Load(array[0], false, AssetBundleType.Prefab, _resPath, false) as GameObject;
        if (gameObject == null)
        {
            HKDebug.LogOrange(string.Concat(new object[]
            {
                    "换装错误，找不到物品",
                    _dataL.id,
                    "的3D预制体，在",
                    _resPath,
                    array[0]
            }), HKDebug.HKProjectDebugDefine.HKDebug);
            return null;
        }
        Transform transform = gameObject.transform.FindChild(array[1]);
        if (transform == null)
        {
            HKDebug.LogOrange("换装错误，" + array[1] + "不存在", HKDebug.HKProjectDebugDefine.HKDebug);
            return null;
        }
        HKDebug.LogBlue("获取部件：" + array[0] + "/" + array[1] + "部件位置：" + _dataL.equipment_position, HKDebug.HKProjectDebugDefine.HKDebug);
        Transform part = HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Take(transform.gameObject, HKApplicationEvent.commonPoolTransform, 1, 1).transform;
        if (part == null)
        {
            HKDebug.LogOrange("空空空", HKDebug.HKProjectDebugDefine.HKDebug);
        }
        SkinnedMeshRenderer component = part.GetComponent<SkinnedMeshRenderer>();
        // A pooled instance without skinning is handed back to the pool before returning null, so
        // the caller only ever receives instances it must recover.
        if (component == null)
        {
            HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Recover(part.gameObject, null);
            HKDebug.LogOrange(string.Concat(new object[]
            {
                    "换装错误，",
                    _dataL.avatar,
                    "没有蒙皮信息"
            }), HKDebug.HKProjectDebugDefine.HKDebug);
            return null;
        }
        return component;
    }

    public static void AddTurnedEffect(GameObject _obj, HKSpriteDefine.HKElementDefine _state)
    {
    }

    /// <summary>
    /// Attaches the glow effect for a turned element to _obj. The level must be above 10, and the
    /// glow level is (_lv - 1) / 10: 11 and 20 give 1, while 21 gives 2. The effect is marked with
    /// HKTurnedEffect for later removal, and every transform returned by GetAllChildren is moved to
    /// HKSpriteLayer.
    /// </summary>
    public static void AddTurnedEffect(GameObject _obj, HKSpriteDefine.HKPlayerState _state, int _lv)
    {
        if (_obj == null)
        {
            HKDebug.Error("灵魂双生加特效时传入了空对象，神经病", HKDebug.HKProjectDebugDefine.HKDebug);
            return;
        }
        if (!TurnedFxDict.ContainsKey(_state))
        {
            HKDebug.Error(_obj.name+"不可以添加灵魂双生状态", HKDebug.HKProjectDebugDefine.HKDebug);
            return;
        }
        if (_lv <= 10)
        {
            HKDebug.Error("变身等级<=10不能添加特效", HKDebug.HKProjectDebugDefine.HKDebug);
            return;
        }
        HKDebug.Log("特效等级："+_lv, "g", HKDebug.HKProjectDebugDefine.HKDebug);
        var path = TurnedFxDict[_state][(_lv - 1) / 10];
        var data = new HKEffectDataBase { path = path, effectBindPosType = EffectBindPosType.None };
        GameObject obj = HKEffectManager.GetInstance().HKExecuteEffect(data, _obj);
        obj.AddComponent<HKTurnedEffect>();
        List<Transform> list = HKFindTools.GetAllChildren(obj.transform);
        foreach (var item in list)
        {
            item.gameObject.layer = LayerMask.NameToLayer("HKSpriteLayer");
        }
    }

    public static void RemoveTurnedEffect(GameObject _obj)
    {
        if (_obj == null)
        {
            HKDebug.Error("灵魂双生加特效时传入了空对象，神经病", HKDebug.HKProjectDebugDefine.HKDebug);
            return;
        }
        // GetComponentInChildren also checks _obj itself and returns only the first match, so each
        // call removes at most one glow effect.
        var TurnedEffect = _obj.transform.GetComponentInChildren<HKTurnedEffect>();
        if (TurnedEffect != null)
        {
            GameObject.Destroy(TurnedEffect.gameObject);
        }
    }
}
