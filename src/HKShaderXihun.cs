/*
 * Xihun effect: uses the same shader as HKShaderRim, copies the original texture, _Diffuse first,
 * into _DiffuseTex, and sets a rim bias of 1.5 with a pure red rim colour.
 */
using UnityEngine;

/// <summary>
/// 攻击角色shader
/// PART UnityPro
/// </summary>
public class HKShaderXihun : HKChangeShaderBase {

    /// <summary>
    /// 修改Shader使用的贴图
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
            _newMaterial.SetFloat("_RimBias",1.5f);
            _newMaterial.SetColor("_RimColor", new Color(1f, 0f, 0f, 1f));
        }
    }
}
