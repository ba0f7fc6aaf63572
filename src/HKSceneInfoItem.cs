/*
 * One scene entry naming its model, effect and gear. ToString yields only sceneName.
 */
using System;

[Serializable]
public class HKSceneInfoItem
{
    public string sceneName;
    public string sceneModel;
    public string sceneFX;
    public string sceneGear;

    public override string ToString()
    {
        return this.sceneName;
    }
}
