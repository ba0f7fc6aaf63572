/*
 * Applies or removes a shader on the trigger's sprites and plain game objects through
 * HKShaderManager. Params[2] names an HKShaderType. Params[3] true switches each object to that
 * shader; false resumes each object's default shader.
 */
using System;
using UnityEngine;
using LitJson;

public class Trigger_O_SetShader : ObjectTriggerBase
{

    public override string GetName()
    {
        return "设置对象的Shader";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        // Parsing runs before the branch, so an unknown or wrongly cased type name throws even
        // when Params[3] is false and the type would not be used.
        HKShaderDefine.HKShaderType type = (HKShaderDefine.HKShaderType)(Enum.Parse(typeof(HKShaderDefine.HKShaderType), Params[2]));
        bool applyShader = bool.Parse(Params[3]);

        // Sprites and plain objects are handled in two separate passes; null entries in either
        // list are skipped.
        foreach (HKSpriteL currSpriteL in SpriteLs)
        {
            if (currSpriteL != null)
            {
                if (applyShader)
                {
                    HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeSpriteShader(currSpriteL, type, -1f);
                }
                else
                {
                    HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ResumeDefaultShader(currSpriteL);
                }
            }
        }

        foreach (var currGameObect in GameObjects)
        {
            if (currGameObect != null)
            {
                if (applyShader)
                {
                    HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(currGameObect, type, -1f);
                }
                else
                {
                    HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ResumeDefaultShader(currGameObect);
                }
            }
        }

        base.Executed(target, callback);
    }
}
