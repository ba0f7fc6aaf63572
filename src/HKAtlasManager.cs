/*
 * Loads a prefab from Resources by path and returns its UIAtlas component. It returns null for an
 * empty path, for a prefab that is missing (this case is logged), or for a prefab that has no
 * UIAtlas.
 */
using UnityEngine;

public class HKAtlasManager
{
    public static UIAtlas GetAtlas(string filePath)
    {
        if(string.IsNullOrEmpty(filePath))
        {
            return null;
        }

        UIAtlas outAtlas = null;
        // outAtlas is always null at this point, so each call loads the prefab again and nothing
        // is cached.
        if(outAtlas == null)
        {
            GameObject gameObject = Resources.Load<GameObject>(filePath);
            if (gameObject != null)
            {
                outAtlas = gameObject.GetComponent<UIAtlas>();
            }
            else
            {
                Debug.LogError(string.Format("UI图集加载失败 ： {0}", filePath));
            }
        }


        return outAtlas;
    }
}
