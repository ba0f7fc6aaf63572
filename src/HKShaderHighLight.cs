/*
 * Highlight effect: copies each original main texture into _Diffuse and sets a Fresnel width of 2
 * and a Fresnel colour. The colour comes from color01 when it is set, or the built-in colour
 * otherwise. Materials with no main texture are left at their shader defaults.
 */
using UnityEngine;

/// <summary>
/// 高光角色shader
/// PART UnityPro
/// </summary>
public class HKShaderHighLight : HKChangeShaderBase {


    /// <summary>
    /// 替换高光，高光使用材质的贴图
    /// </summary>
    public override void ExecuteTexture(Material _oldMaterial, Material _newMaterial)
    {
        base.ExecuteTexture(_oldMaterial, _newMaterial);
        if (null == _oldMaterial || null == _newMaterial)
        {
            return;
        }
        Texture mainTexture = _oldMaterial.mainTexture;
        if (null != mainTexture)
        {
            _newMaterial.SetTexture("_Diffuse", mainTexture);
            _newMaterial.SetFloat("_Fresnel_Width", 2f);
            // color01 is read for each material. ChangeGameobjectShader invokes its callback
            // before Execute, which is where color01 can be set in time.
            if(color01 == null)
                _newMaterial.SetColor("_Fresnel_Color",new Color(240/255f, 160/255f, 39/255f));
            else
                _newMaterial.SetColor("_Fresnel_Color", (Color)color01);
        }
    }
}
