/*
 * Creates effect materials from shaders found by name and attaches the matching effect component
 * to a GameObject. ChangeGameobjectShader adds one HKChangeShaderBase subclass per effect type and
 * runs its Execute; for a positive duration it also schedules Resume and removal.
 * ResumeDefaultShader undoes every such component in a hierarchy. LoadMaterialByShaderType returns
 * a new Material on each call. Frozen and Dissolve materials get extra textures from a per-type
 * cache that LoadMaterialShaderTextures fills from Resources on first use.
 * HKSpriteL.IsDefaultShader is set alongside these calls.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shader动态管理 PART UnityPro
/// 由于目前Shader动态替换暂时只有UnityPro能进行，因此这里抽成一个类，暂时仅截取UnityPro的实现，以后需要拓展
/// </summary>
public class HKShaderManager : HKSingletonMonoBehaviour<HKShaderManager>
{
    /// <summary>
    /// key MSL Shader Type
    /// value 当前shader下的贴图 Dictionary<shade key,Texture>
    /// </summary>
    public readonly Dictionary<HKShaderDefine.HKShaderType, Dictionary<string, Texture>> shaderMaterialTextrues = new Dictionary<HKShaderDefine.HKShaderType, Dictionary<string, Texture>>();

    /// <summary>
    /// 更换角色Shader
    /// </summary>
    /// <param name="_spriteL"></param>
    /// <param name="_type"></param>
    /// <param name="_duraction"></param>
    public void ChangeSpriteShader(HKSpriteL _spriteL, HKShaderDefine.HKShaderType _type, float _duraction = -1)
    {
        // A sprite with no HKTransform counts as missing, and only the log line runs.
        if (null == _spriteL || null == _spriteL.HKTransform)
        {
            HKDebug.Log("精灵为空，无法替换Shader", "g", "HKDEBUG");
            return;
        }
        ChangeGameobjectShader(_spriteL.gameObject, _type, _duraction);  //默认参数为修改Shader
        // IsDefaultShader is cleared whatever ChangeGameobjectShader did, including when an effect
        // was already present or the shader was not found.
        _spriteL.IsDefaultShader = false;
    }
    
    /// <summary>
    /// 更换Gameobject的Shader
    /// </summary>
    /// <param name="_go">目标Gameobject</param>
    /// <param name="_type">目标Shader类型</param>
    /// <param name="_duraction">持续时间，如果不传会一直持续</param>
    public void ChangeGameobjectShader(GameObject _go, HKShaderDefine.HKShaderType _type, float _duraction = -1,Action<HKChangeShaderBase> _action = null)
    {
        if(null == _go)
        {
            HKDebug.Log("Gameobject 为空，无法替换shader", "g", "HKDEBUG");
            return;
        }
        // Only the GameObject itself is checked. When it already has an effect, the new type and
        // duration are ignored and the callback gets the existing component, so effects do not
        // stack.
        HKChangeShaderBase hkChangeShader = _go.transform.GetComponent<HKChangeShaderBase>();
        if (null != hkChangeShader)
        {
            if (null != _action)
            {
                _action(hkChangeShader);
            }
            return;
        }
        // This material only confirms that the shader can be found. It is not handed to the
        // component, whose Execute loads its own materials.
        Material newMaterial = LoadMaterialByShaderType(_type);
        if (null != newMaterial)
        {
            // Frozen takes the base component: its material already carries its own textures.
            HKChangeShaderBase hkChangeSpriteShader = null;
            if (_type == HKShaderDefine.HKShaderType.Rim)
            {
                hkChangeSpriteShader = _go.AddComponent<HKShaderRim>();
            }
            else if (_type == HKShaderDefine.HKShaderType.Forzen)
            {
                hkChangeSpriteShader = _go.AddComponent<HKChangeShaderBase>();
            }
            else if (_type == HKShaderDefine.HKShaderType.Hit)
            {
                hkChangeSpriteShader = _go.AddComponent<HKShaderHit>();
            }
            else if (_type == HKShaderDefine.HKShaderType.Xihun)
            {
                hkChangeSpriteShader = _go.AddComponent<HKShaderXihun>();
            }
            else if (_type == HKShaderDefine.HKShaderType.Occlusion)
            {
                hkChangeSpriteShader = _go.AddComponent<HKShaderOcclusion>();
            }
            else if(_type == HKShaderDefine.HKShaderType.Dissolve)
            {
                hkChangeSpriteShader = _go.AddComponent<HKShaderDissolve>();
            }
            else if (_type == HKShaderDefine.HKShaderType.Hightlight)
            {
                hkChangeSpriteShader = _go.AddComponent<HKShaderHighLight>();
            }
            // A type with no branch above leaves the component null, and the callback still runs
            // with null. Since the callback runs before Execute, it can set fields such as color01
            // first.
            if (null != _action)
            {
                _action(hkChangeSpriteShader);
            }
            if(hkChangeSpriteShader != null)
                hkChangeSpriteShader.Execute(_type, _duraction);
            // A duration of -1 or 0 schedules nothing, so the effect stays until
            // ResumeDefaultShader is called. A duration of 2 restores the materials and removes
            // the component after 2 seconds through vp_Timer.
            if (_duraction > 0)
            {
                //开启一个计时器
                vp_Timer.In(_duraction, delegate()
                {
                    // The check also catches a component destroyed earlier, for example by
                    // ResumeDefaultShader, because Unity's == treats destroyed objects as null.
                    if (hkChangeSpriteShader != null)
                    {
                        hkChangeSpriteShader.Resume();
                        Destroy(hkChangeSpriteShader);
                    }
                });
            }
        }
    }

    /// <summary>
    /// 恢复Gameobject的Shader
    /// </summary>
    /// <param name="_gameObject"></param>
    public void ResumeDefaultShader(GameObject _gameObject)
    {
        // Unlike the root-only check in ChangeGameobjectShader, this searches children too. Each
        // component restores before it is destroyed, while its record still exists.
        Component[] components = _gameObject.transform.GetComponentsInChildren(typeof(HKChangeShaderBase));
        foreach (var component in components)
        {
            if(null != component as HKChangeShaderBase)
            {
                (component as HKChangeShaderBase).Resume();
                Destroy(component);
            }
        }
        HKSpriteL spriteL = _gameObject.GetComponent<HKSpriteL>();
        if (null != spriteL)
        {
            spriteL.IsDefaultShader = true;
        }
    }

    /// <summary>
    /// 恢复精灵默认的Shader
    /// </summary>
    /// <param name="_spriteL"></param>
    public void ResumeDefaultShader(HKSpriteL _spriteL)
    {
        if (null == _spriteL || null == _spriteL.HKTransform)
        {
            HKDebug.Log("精灵为空，无法恢复默认Shader", "g", "HKDEBUG");
            return;
        }
        // Same restore-then-destroy loop as the GameObject overload, but the search starts at the
        // sprite's HKTransform.
        Component[] components = _spriteL.HKTransform.GetComponentsInChildren(typeof(HKChangeShaderBase));
        foreach (var component in components)
        {
            if (null != component as HKChangeShaderBase)
            {
                (component as HKChangeShaderBase).Resume();
                Destroy(component);
            }
        }
        _spriteL.IsDefaultShader = true;
    }

    /// <summary>
    /// 加载Shader <url>Assets/Scripts/UNOShader/NewFolder/UNOShaders/Materials</url>
    /// </summary>
    /// <param name="_mslShaderType"></param>
    /// <returns></returns>
    public Material LoadMaterialByShaderType(HKShaderDefine.HKShaderType _mslShaderType)
    {
        // Returns null for a shader type with no branch here, or when Shader.Find fails. An error
        // is logged only in the second case.
        Material beChangedNewMaterial = null;
        if (_mslShaderType == HKShaderDefine.HKShaderType.Forzen)
        {
            //修改成图片的形式读取
            Shader forZenShader = Shader.Find("icedOver");
            if (null == forZenShader)
            {
                HKDebug.Error("无法获取Shader" + _mslShaderType, "HKDEBUG");
                return null;
            }
            beChangedNewMaterial = new Material(forZenShader);
            // The dictionary comes from the per-type cache, so the texture is loaded from
            // Resources once and later Frozen materials reuse it.
            Dictionary<string, Texture> textures = LoadMaterialShaderTextures(HKShaderDefine.HKShaderType.Forzen);
            Texture icyNormalTexture;
            if (textures.TryGetValue("IcyNormal", out icyNormalTexture))
            {
                beChangedNewMaterial.SetTexture("_icyNormals", icyNormalTexture);
            }
        }
        else if (_mslShaderType == HKShaderDefine.HKShaderType.Hit)
        {
            // Shader.Find matches the full name, so the trailing space is part of the name looked
            // up.
            Shader hitShader = Shader.Find("UNOShader/Unlit Library/Color Diffuse Rim ");
            if (null == hitShader)
            {
                HKDebug.Error("无法获取Shader:" + _mslShaderType, "HKDEBUG");
                return null;
            }
            beChangedNewMaterial = new Material(hitShader);
        }
        else if(_mslShaderType == HKShaderDefine.HKShaderType.Rim || _mslShaderType == HKShaderDefine.HKShaderType.Xihun)
        {
            // Rim and Xihun share this shader; their components differ only in the colour and bias
            // they set.
            Shader hitShader = Shader.Find("UNOShader/Unlit Library/Color Diffuse Rim ShadowAmbient ");
            if (null == hitShader)
            {
                HKDebug.Error("无法获取Shader:" + _mslShaderType, "HKDEBUG");
                return null;
            }
            beChangedNewMaterial = new Material(hitShader);
        }
        else if(_mslShaderType == HKShaderDefine.HKShaderType.Occlusion)
        {
            Shader occlusionShader = Shader.Find("X-Ray");
            if (null == occlusionShader)
            {
                HKDebug.Error("无法找到 X-Ray Shader" + _mslShaderType, "HKDEBUG");
                return null;
            }
            beChangedNewMaterial = new Material(occlusionShader);
        }
        else if (_mslShaderType == HKShaderDefine.HKShaderType.Dissolve)
        {
            Shader occlusionShader = Shader.Find("CBG/Dissolve/Mobile/MobileDissolveUnlit");
            if (null == occlusionShader)
            {
                HKDebug.Error("无法找到" + _mslShaderType, "HKDEBUG");
                return null;
            }
            beChangedNewMaterial = new Material(occlusionShader);
            Dictionary<string, Texture> textures = LoadMaterialShaderTextures(HKShaderDefine.HKShaderType.Dissolve);
            Texture dissolveTexture;
            if (textures.TryGetValue("Dissolve", out dissolveTexture))
            {
                beChangedNewMaterial.SetTexture("_DissolveTex", dissolveTexture);
            }
        }
        else if (_mslShaderType == HKShaderDefine.HKShaderType.Hightlight)
        {
            Shader highLightShader = Shader.Find("Objectify/Fresnel_Pulse");
            if (null == highLightShader)
            {
                HKDebug.Error("无法找到 highLight Shader" + _mslShaderType, "HKDEBUG");
                return null;
            }
            beChangedNewMaterial = new Material(highLightShader);
        }
        return beChangedNewMaterial;
    }
    
    /// <summary>
    /// 加载MSL Shader 的材质贴图（维护多个材质球使用同一个贴图应进行TexturejoinList的制作，然后通用修改）
    /// PART HKShaderManger
    /// </summary>
    /// <param name="_shaderType"></param>
    /// <returns></returns>
    Dictionary<string,Texture> LoadMaterialShaderTextures(HKShaderDefine.HKShaderType _shaderType)
    {
        Dictionary<string,Texture> shaderTextureDic;
        // On a cache miss only Frozen and Dissolve are loaded and stored. Any other type returns
        // null and nothing is cached.
        if (!shaderMaterialTextrues.TryGetValue(_shaderType,out shaderTextureDic))
        {
            if (_shaderType == HKShaderDefine.HKShaderType.Forzen)
            {

                shaderTextureDic = new Dictionary<string, Texture>();
                Texture icyNormalTexture = Resources.Load(@"MSLShaderMaterial/IcedOver/Waterbump") as Texture;
                // If the Resources load fails, an empty dictionary is still cached. The load is
                // then not retried, and the caller's TryGetValue simply misses.
                if (null != icyNormalTexture)
                {
                    shaderTextureDic.Add("IcyNormal", icyNormalTexture);
                }
                shaderMaterialTextrues.Add(_shaderType, shaderTextureDic);
            }
            else if (_shaderType == HKShaderDefine.HKShaderType.Dissolve)
            {
                shaderTextureDic = new Dictionary<string, Texture>();
                Texture icyNormalTexture = Resources.Load("HKDynamicShader/ShaderTexture/dissolvePatternUniform") as Texture;
                if (null != icyNormalTexture)
                {
                    shaderTextureDic.Add("Dissolve", icyNormalTexture);
                }
                shaderMaterialTextrues.Add(_shaderType, shaderTextureDic);
            }
        }
        return shaderTextureDic;
    }
}
