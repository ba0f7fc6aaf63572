/*
 * Hit effect: copies each original's texture, _Diffuse first and then the main texture, into
 * _DiffuseTex. It sets the rim bias to 0.8 and the rim colour to hitColor.
 */
using UnityEngine;

/// <summary>
/// 受击角色shader
/// PART UnityPro
/// </summary>
public class HKShaderHit : HKChangeShaderBase {

    /// <summary>
    /// 修改hit:受击效果的颜色
    /// </summary>
    private Color hitColor = new Color(1f, 1f, 1f, 0.43137254901960786f);

    /// <summary>
    /// 替换hit:受击效果的贴图
    /// </summary>
    public override void ExecuteTexture(Material _oldMaterial, Material _newMaterial)
    {
        base.ExecuteTexture(_oldMaterial, _newMaterial);
        if (null == _oldMaterial || null == _newMaterial)
        {
            return;
        }
        // When the original has no texture nothing is set, so the rim material keeps its shader
        // defaults.
        Texture mainTexture = GetMainTextureByMaterial(_oldMaterial);
        if (null != mainTexture)
        {
            _newMaterial.SetTexture("_DiffuseTex", mainTexture);
            _newMaterial.SetFloat("_RimBias", 0.8f);
            _newMaterial.SetColor("_RimColor", hitColor);
        }
    }
}
