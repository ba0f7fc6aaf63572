/*
 * Swaps the materials of every skinned and plain mesh renderer under this object for effect
 * materials, and later puts the originals back. Execute records each renderer's original material
 * array under its instance id. It loads new materials through HKShaderManager and hands each
 * old/new pair to ExecuteTexture, which subclasses override to copy textures and set effect
 * values. Resume walks the same renderers, writes the recorded arrays back and clears the record,
 * so it has nothing to restore until Execute has run.
 */
using System;
using System.Collections.Generic;
using jaldatec.system;
using UnityEngine;
using System.Linq;

/// <summary>
/// Base for every effect component: it records each renderer's full material array by renderer instance
/// and swaps every slot for a fresh effect material.
/// </summary>
public class HKChangeShaderBase : MonoBehaviour
{
    /// <summary>
    /// 忽略Layer
    /// </summary>
    private const string HKIgnoreShaderLayer = "HKIgnoreShader";

    /// <summary>
    /// 记录原始材质球，用以在材质球修改完后恢复原始材质球（当前策划要求添加同样材质球只处理全局第一个）
    /// 修改了材质球都需要注意再这里进行覆盖
    /// </summary>
    private readonly Dictionary<string, List<Material>> oldMaterials = new Dictionary<string, List<Material>>();

    /// <summary>
    /// 当前高光颜色
    /// </summary>
    public Nullable<Color> color01 = null;

    #region 继承的继承必须实现的继承集合
    void Start()
    {
    }

    void Update()
    {
    }
    #endregion

        /// <summary>
        /// 开始替换各种Shader,这里是基类高光，主要修改Shader通用的属性和Layer的配置
        /// 具体的替换贴图在ExecuteTexture中实现
        /// </summary>
    public virtual void Execute(HKShaderDefine.HKShaderType _shaderType, float _duraction)
    {
        // The record is rebuilt on each call, so Resume restores only what the latest Execute
        // found on the renderers.
        oldMaterials.Clear();
        // With no argument, GetComponentsInChildren returns only active renderers, and it includes
        // this object's own renderer as well as its children's.
        SkinnedMeshRenderer[] meshRenderers = gameObject.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer renderer in meshRenderers)
        {
            if (null == renderer)
            {
                continue;
            }
            //忽略layer
            if (renderer.gameObject.layer == LayerMask.NameToLayer(HKIgnoreShaderLayer))
            {
                continue;
            }
            if (HKCommondSetting.FightDebug)
            {
                HKDebug.Log("skinnedMeshRenderer name = " + renderer.gameObject.name, "g", "HKDEBUG");
            }
            // sharedMaterials gives the slot array without creating per-renderer material copies,
            // unlike renderer.materials.
            Material[] sharedMaterial = renderer.sharedMaterials;
            Material[] sharedMaterialsNew = new Material[sharedMaterial.Length];
            if (null != sharedMaterial && sharedMaterial.Length > 0)
            {
                for (int i = 0; i < sharedMaterial.Length; i++)
                {
                    Material tmpMaterial = sharedMaterial[i];
                    List<Material> tmpMaterials = null;
                    // Each renderer has its own list keyed by its instance id, so children that
                    // share a name keep separate materials.
                    if (!oldMaterials.TryGetValue(renderer.GetInstanceID().ToString(), out tmpMaterials))
                    {
                        tmpMaterials = new List<Material>();
                        oldMaterials.Add(renderer.GetInstanceID().ToString(), tmpMaterials);
                    }
                    // Every slot is recorded in order, nulls included, so the list lines up
                    // position by position with the array Resume writes back.
                    tmpMaterials.Add(tmpMaterial);
                    // Unlike the MeshRenderer pass below, each skinned slot gets its own newly
                    // loaded material, even when two slots hold the same original. A null original
                    // still gets a new material and reaches ExecuteTexture as null.
                    Material beChangedNewMaterial = HKShaderManager.GetInstance().LoadMaterialByShaderType(_shaderType);
                    sharedMaterialsNew[i] = beChangedNewMaterial;
                    ExecuteTexture(tmpMaterial,beChangedNewMaterial);
                }
                if (sharedMaterialsNew.Length > 0)
                {
                    renderer.sharedMaterials = sharedMaterialsNew;
                }
            }  
        }
        MeshRenderer[] meshRenderers2 = gameObject.transform.GetComponentsInChildren<MeshRenderer>();
        //共享材料优化
        Dictionary<string, Material> allOldMaterial = new Dictionary<string, Material>();
        foreach (MeshRenderer renderer in meshRenderers2)
        {
            if (null == renderer)
            {
                continue;
            }
            //忽略layer
            if (renderer.gameObject.layer == LayerMask.NameToLayer(HKIgnoreShaderLayer))
            {
                continue;
            }
            Material[] mshSharedMaterial = renderer.sharedMaterials;
            Material[] mshSharedMaterialsNew = new Material[mshSharedMaterial.Length];
            if (mshSharedMaterial.Length > 0)
            {
                for (int i = 0; i < mshSharedMaterial.Length; i++)
                {
                    Material tmpMaterial = mshSharedMaterial[i];
                    List<Material> tmpMaterials = null;
                    if (!oldMaterials.TryGetValue(renderer.GetInstanceID().ToString(), out tmpMaterials))
                    {
                        tmpMaterials = new List<Material>();
                        oldMaterials.Add(renderer.GetInstanceID().ToString(), tmpMaterials);
                    }
                    // Recorded before the null check, so a null slot keeps its position in the
                    // list Resume restores.
                    tmpMaterials.Add(tmpMaterial);
                    if (null == tmpMaterial)
                    {
                        // A skipped null slot stays null in the new array, so that slot ends up
                        // with no material.
                        continue;
                    }
                    Material beChangedNewMaterial = null;
                    // allOldMaterial lives only for this call and is keyed by material name. Every
                    // MeshRenderer slot under this object whose original has the same name shares
                    // one replacement. For example, two renderers both using a material named Body
                    // cause one load, and ExecuteTexture then runs twice on that one replacement.
                    if (!allOldMaterial.TryGetValue(tmpMaterial.name, out beChangedNewMaterial))
                    {
                        beChangedNewMaterial = HKShaderManager.GetInstance().LoadMaterialByShaderType(_shaderType);
                        allOldMaterial.Add(tmpMaterial.name, beChangedNewMaterial);
                    }
                    mshSharedMaterialsNew[i] = beChangedNewMaterial;
                    ExecuteTexture(tmpMaterial, beChangedNewMaterial);
                }
                if (mshSharedMaterialsNew.Length > 0)
                {
                    renderer.sharedMaterials = mshSharedMaterialsNew;
                }
            }
        }
    }

    /// <summary>
    /// 设置材质球贴图
    /// </summary>
    /// <param name="_oldMaterial"></param>
    /// <param name="_newMaterial"></param>
    public virtual void ExecuteTexture(Material _oldMaterial,Material _newMaterial)
    {
        //设置Texture，在子类中进行
    }

    /// <summary>
    /// 恢复原有的SpriteShader 
    /// </summary>
    public void Resume()
    {
        // An empty record means Execute has not run since the last Resume, so no renderer is
        // touched.
        if (null == oldMaterials || oldMaterials.Count <= 0)
        {
            return;
        }
        // A renderer made inactive between Execute and Resume is not returned here and keeps its
        // effect material.
        SkinnedMeshRenderer[] meshRenderers = gameObject.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer renderer in meshRenderers)
        {
            if (null == renderer)
            {
                continue;
            }
            if (renderer.gameObject.layer == LayerMask.NameToLayer(HKIgnoreShaderLayer))
            {
                continue;
            }
            List<Material> oldMaterial;
            if (oldMaterials.TryGetValue(renderer.GetInstanceID().ToString(), out oldMaterial))
            {
                // The recorded list is written back as a new array, restoring every slot in its
                // original order, nulls included.
                renderer.sharedMaterials = oldMaterial.ToArray();
            }
        }
        MeshRenderer[] meshRenderers2 = gameObject.transform.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer renderer in meshRenderers2)
        {
            if (null == renderer)
            {
                continue;
            }
            if (renderer.gameObject.layer == LayerMask.NameToLayer(HKIgnoreShaderLayer))
            {
                continue;
            }
            List<Material> oldMaterial;
            if (oldMaterials.TryGetValue(renderer.GetInstanceID().ToString(), out oldMaterial))
            {
                renderer.sharedMaterials = oldMaterial.ToArray();
            }
        }
        // After clearing, a second Resume returns at the early check above.
        oldMaterials.Clear();
    }

    /// <summary>
    /// 获取材质球贴图，优先获得_Diffuse，因为当前的部分Sprite的贴图会存在_Diffuse属性
    /// </summary>
    /// <param name="_mainMaterial"></param>
    /// <returns></returns>
    public Texture GetMainTextureByMaterial(Material _mainMaterial)
    {
        if (null == _mainMaterial)
        {
            return null;
        }
        // A _Diffuse texture wins when that property exists and is set. Otherwise the material's
        // main texture is used, and that can be null too.
        Texture result = null;
        if (_mainMaterial.HasProperty("_Diffuse"))
        {
            result = _mainMaterial.GetTexture("_Diffuse");
        }
        if (null == result)
        {
            result = _mainMaterial.mainTexture;
        }
        return result;
    }
}
