/*
 * Rim effect: runs the base swap unchanged and, for each material, copies the original texture,
 * _Diffuse first, into _DiffuseTex. It sets a fixed rim colour and a rim bias of 1.5.
 */
using UnityEngine;

/// <summary>
/// 描边角色shader
/// PART UnityPro
/// </summary>
public class HKShaderRim : HKChangeShaderBase
{

    /// <summary>
    /// Overrides only to pass straight through to the base swap, so every slot is handled exactly
    /// as in the base.
    /// </summary>
    public override void Execute(HKShaderDefine.HKShaderType _shaderType, float _duraction)
    {
        base.Execute(_shaderType, _duraction);
    }

    /// <summary>
    /// 替换Rim:描边的贴图
    /// </summary>
    public override void ExecuteTexture(Material _oldMaterial, Material _newMaterial)
    {
        base.ExecuteTexture(_oldMaterial, _newMaterial);
        if (null == _oldMaterial || null == _newMaterial)
        {
            return;
        }
        Texture mainTexture = GetMainTextureByMaterial(_oldMaterial);
        if (null != mainTexture)
        {
            _newMaterial.SetTexture("_DiffuseTex", mainTexture);
            _newMaterial.SetColor("_RimColor", new Color(1f, 0.8627451f, 0.23921569f));
            _newMaterial.SetFloat("_RimBias",1.5f);
        }
    }
}
