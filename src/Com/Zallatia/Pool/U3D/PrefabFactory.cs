/*
 * Builds and toggles prefab instances for a pool. CreateObject clones the prefab under the given
 * parent and tags each clone with the prefab's instance ID, and HKPoolsManager later uses that tag
 * to return the object to its pool. The other methods activate, deactivate or destroy instances.
 */
using UnityEngine;

namespace Com.Zallatia.Pool.U3D
{

    /// <summary>
    /// 创建预设体的工厂对象
    ///    
    /// </summary>
    public class PrefabFactory : IObjectFactory<GameObject>
    {
        private readonly GameObject prefab;
        /// <summary>
        /// May be null. In that case clones keep the parent set on creation and are not reparented
        /// when activated.
        /// </summary>
        private readonly Transform parent;     

        /// <summary>
        /// 工厂构建
        /// </summary>
        /// <param name="prefab">预设体</param>
        /// <param name="parent">场景中此预设实例的父对象</param>
        public PrefabFactory(GameObject prefab, Transform parent)
        {
            this.prefab = prefab;
            this.parent = parent;
        }

        public Transform Parent
        {
            get { return parent; }
        }

        public GameObject CreateObject(bool doActive)
        {
            // Prefab must be non-null. HKGameObjectPool builds this factory only when it has a
            // prefab.
            GameObject instance = GameObject.Instantiate(prefab) as GameObject;
            instance.transform.parent = parent;
            // Local origin under the parent, set before any activation.
            instance.transform.localPosition = Vector3.zero;
            if (doActive)
            {
                ActivateObject(instance);
            }
            else
            {
                // Inactive instances are the ones preloaded into the pool as idle objects.
                instance.SetActive(false);
            }

            //用来方便回收

            HKPoolTag _tag = instance.GetComponent<HKPoolTag>();
            // A clone of a prefab that already carries HKPoolTag keeps the copied poolId. A new
            // tag is added only when none is present.
            if (null == _tag)
            {
                _tag = instance.AddComponent<HKPoolTag>();
                // Matches the key HKPoolsManager uses in its pools dictionary, so Recover can find
                // this pool again.
                _tag.poolId = prefab.GetInstanceID();
            }
            return instance;
        }

        public void DestroyObject(GameObject t)
        {
            GameObject.Destroy(t);
        }

        public void ActivateObject(GameObject t)
        {
            // A null argument makes a fresh active instance through CreateObject. That call comes
            // back here with a non-null object, so it recurses only once.
            if (null == t)
            {
                t = CreateObject(true);
            }
            else
            {
                t.SetActive(true);
            }

            // Reparents each time an object is activated, so an object that was moved elsewhere
            // while idle goes back under the pool parent.
            if( null != parent)
            {
                t.transform.parent = parent;
            }
            
        }

        public void UnActivateObject(GameObject t)
        {
            t.SetActive( false );
        }
    }
}
