/*
 * Applies a graphics quality level. It sets Unity's quality index, toggles the scene effect
 * objects, broadcasts a projector shadow event and records the level. Requests for the current
 * level or None are ignored.
 */
using UnityEngine;


public class HKGameQualitySetting : HKSingletonMonoBehaviour<HKGameQualitySetting>
{

    /// <summary>
    /// 当前画面画质
    /// </summary>
    public GameQualityLevel _currentQualityLevel = GameQualityLevel.None;

    public void SetGameQualityLevel(GameQualityLevel _level)
    {

        if (_currentQualityLevel == _level)
            return;
        if (_level == GameQualityLevel.None)
            return;

        // The enum's integer value is used directly as the QualitySettings index, so the enum
        // order must match the project's quality list.
        QualitySettings.SetQualityLevel((int)_level);
        SetHKSceneFX(_level);
        SetDestructableGameObjects(_level);
        SetSpriteShadow(_level);
        _currentQualityLevel = _level;
        
    }

    private void SetSpriteShadow(GameQualityLevel _level)
    {
        // Sends "ProjectorShow" as true when the level's value is 0 or Medium, and false
        // otherwise.
        HKSingletonMonoBehaviour<HKEventController>.GetInstance().SendGlobleEvent("ProjectorShow", (int)_level == 0 || _level == GameQualityLevel.Medium);
    }

    private void DynamicSubMeshTirs(GameQualityLevel _level)
    {
    }

    private void SetDestructableGameObjects(GameQualityLevel _level)
    {
    }

    public void SetHKSceneFX(GameQualityLevel _level)
    {

        // Only the first object tagged HKSceneFX is used. Its direct children are all deactivated
        // on Low and activated for any other level.
        GameObject _go = GameObject.FindGameObjectWithTag("HKSceneFX");
        if (null != _go)
        {
            for (int i = 0; i < _go.transform.childCount; i++)
            {
                Transform _child = _go.transform.GetChild(i);
                if (null != _child)
                {
                    _child.gameObject.SetActive(_level != GameQualityLevel.Low);
                }
            }
        }
    }

}
