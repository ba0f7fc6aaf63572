/*
 * Creates full-screen effects by type through a factory, binds the camera and parameters, and runs
 * Execute. It can also schedule unloading after a duration. The returned effect can later be
 * passed to RemoveScreenEffect.
 */
using UnityEngine;

public class HKScreenEffectManager : HKSingletonMonoBehaviour<HKScreenEffectManager>
{

    public HKScreenEffectBase AddFullScreenEffect(Camera _targetCamera, HKShaderDefine.HKScreenEffectType _shaderEffectType, float _duration = -1, params object[] _screenEffectParams)
    {
        HKScreenEffectBase _screenEffect = screenEffectBaseFactory(_shaderEffectType);

        if (_screenEffect != null)
        {
            // Camera and parameters are set only for a non-null camera; with a null camera Execute
            // just logs and the effect does nothing.
            if (null != _targetCamera)
            {
                _screenEffect.screenEffectCamera = _targetCamera;
                if (_screenEffectParams != null)
                {
                    _screenEffect.screenEffectParams = _screenEffectParams;
                }
            }

            _screenEffect.Execute();
        }

        // A duration of -1 keeps the effect until RemoveScreenEffect; any other value unloads it
        // after that many seconds, for example 2 unloads it 2 seconds later. The timer is
        // scheduled even when the factory returned null, and its callback checks for that.
        if (_duration != -1)
        {
            vp_Timer.In(_duration, () =>
            {

                if (_screenEffect != null)
                {
                    _screenEffect.UnloadScreenEffect();
                }
            },
                null);
        }

        return _screenEffect;
    }

    public void RemoveScreenEffect(HKScreenEffectBase _screenEffectBase)
    {
        if (_screenEffectBase == null)
        {
            return;
        }
        _screenEffectBase.UnloadScreenEffect();
    }

    private HKScreenEffectBase screenEffectBaseFactory(HKShaderDefine.HKScreenEffectType _shaderEffectType)
    {
        if (_shaderEffectType == HKShaderDefine.HKScreenEffectType.GaussianBlur)
        {
            return new HKSE_GaussianBlur();
        }

        else if (_shaderEffectType == HKShaderDefine.HKScreenEffectType.HKSE_Blur_Radial_Fast)
        {
            return new HKSE_Blur_Radial_Fast();
        }

        // Any unrecognised type yields null, and AddFullScreenEffect then returns null.
        return null;
    }
}
