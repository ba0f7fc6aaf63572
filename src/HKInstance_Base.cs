/*
 * Holds a scene name and empty virtual enter, exit and camera hooks that scene-specific subclasses
 * override.
 */
using UnityEngine;

public class HKInstance_Base
{
    public string sceneName;
    public HKInstance_Base(string _sceneName)
    {
        sceneName = _sceneName;
    }

    public virtual void EnterInstanceEvent()
    {
    }
    public virtual void ExitInstanceEvent()
    {
    }

    public virtual void MainCameraExecute(Camera _mainCamera)
    {
    }
}
