/*
 * Replaces the sharedMaterial of each skinned and plain mesh renderer under this object with an
 * effect material, keeping each original under the renderer's instance id. Execute calls Resume
 * first and, unless the duration is -1, schedules its own destruction. OnDestroy runs Resume while
 * records remain, so the originals come back when the component goes away.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色材质球Shader修改
/// </summary>
public class HKChangeSpriteShader : MonoBehaviour
{
    /// <summary>
    /// 记录原始材质球，用以在材质球修改完后恢复原始材质球（当前策划要求添加同样材质球只处理全局第一个）
    /// </summary>
    private readonly Dictionary<string, Material> oldMaterials = new Dictionary<string, Material>();

    /// <summary>
    /// 开始替换角色shader
    /// </summary>
    public void Execute(HKShaderDefine.HKShaderType _type, float _duraction)
    {
        // Any effect still active is undone first, so the originals recorded below are the real
        // materials.
        Resume();
        // Only -1 means no time limit. Any other value is passed to Destroy as a delay in seconds,
        // and OnDestroy then restores the originals.
        if (_duraction != -1)
        {
            Destroy(this, _duraction);
        }
        SkinnedMeshRenderer[] meshRenderers = gameObject.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        Dictionary<string,Material> beChangedOldMaterial = new Dictionary<string, Material>();
        foreach (SkinnedMeshRenderer renderer in meshRenderers)
        {
            if (null == renderer)
            {
                continue;
            }
            Material sharedMaterial = renderer.sharedMaterial;
            // A renderer without a material is neither recorded nor changed.
            if (null != sharedMaterial)
            {
                // Keyed by renderer instance, so children that share a name are each recorded.
                oldMaterials.Add(renderer.GetInstanceID().ToString(), sharedMaterial);
                HKDebug.Log("skinMeshRenderShareMaterial Share Material Name = " + sharedMaterial.name, "g", "HKDEBUG");
                Material beChangedNewMaterial = null;
                if (!beChangedOldMaterial.TryGetValue(sharedMaterial.name, out beChangedNewMaterial))
                {
                    // Each renderer that has a material gets its own newly loaded effect material
                    // here.
                    beChangedNewMaterial = HKShaderManager.GetInstance().LoadMaterialByShaderType(_type);
                }
                if (null != beChangedNewMaterial)
                {
                    renderer.sharedMaterial = beChangedNewMaterial;
                    // For the Hit type the original texture is not copied. Every other type gets
                    // it in the _mainTexture property.
                    if (_type != HKShaderDefine.HKShaderType.Hit)
                    {
                        Texture mainTexture = sharedMaterial.mainTexture;
                        if (null != mainTexture)
                        {
                            beChangedNewMaterial.SetTexture("_mainTexture", mainTexture);
                        }
                    }
                }
            }
        }
        MeshRenderer[] meshRenderers2 = gameObject.transform.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer renderer in meshRenderers2)
        {
            if (null == renderer)
            {
                continue;
            }
            Material mshSharedMaterial = renderer.sharedMaterial;
            if (null != mshSharedMaterial)
            {
                oldMaterials.Add(renderer.GetInstanceID().ToString(), mshSharedMaterial);
            }
            if (null != mshSharedMaterial)
            {
                Material beChangedNewMaterial = null;
                if (!beChangedOldMaterial.TryGetValue(mshSharedMaterial.name, out beChangedNewMaterial))
                {
                    beChangedNewMaterial = HKShaderManager.GetInstance().LoadMaterialByShaderType(_type);
                }
                if (null != beChangedNewMaterial)
                {
                    renderer.sharedMaterial = beChangedNewMaterial;
                    if (_type != HKShaderDefine.HKShaderType.Hit)
                    {
                        Texture mainTexture = mshSharedMaterial.mainTexture;
                        if (null != mainTexture)
                        {
                            beChangedNewMaterial.SetTexture("_mainTexture", mainTexture);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 恢复原有的角色shader
    /// </summary>
    public void Resume()
    {
        // Renderers are matched by instance, so children added since Execute are left as they
        // are.
        SkinnedMeshRenderer[] meshRenderers = gameObject.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer renderer in meshRenderers)
        {
            if (null == renderer)
            {
                continue;
            }
            Material oldMaterial;
            if (oldMaterials.TryGetValue(renderer.GetInstanceID().ToString(), out oldMaterial))
            {
                renderer.sharedMaterial = oldMaterial;
            }
        }

        MeshRenderer[] meshRenderers2 = gameObject.transform.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer renderer in meshRenderers2)
        {
            if (null == renderer)
            {
                continue;
            }
            Material oldMaterial;
            if (oldMaterials.TryGetValue(renderer.GetInstanceID().ToString(), out oldMaterial))
            {
                renderer.sharedMaterial = oldMaterial;
            }
        }
        // Clearing tells OnDestroy that nothing remains to restore.
        oldMaterials.Clear();
    }

    /// <summary>
    /// 还原默认的Shader，将自己销毁
    /// </summary>
    void OnDestroy()
    {
        // Restores only if Execute left records that Resume has not already cleared, as when the
        // timed Destroy set in Execute fires.
        if (null != oldMaterials && oldMaterials.Count > 0)
        {
            Resume();
        }
    }
}
