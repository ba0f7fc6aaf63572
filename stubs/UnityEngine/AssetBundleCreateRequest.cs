// Stand-in for Unity's engine: AssetBundleCreateRequest (written from its callers in src/). The bundle is made at once.
namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            assetBundle = bundle;
            isDone = true;
        }

        public AssetBundle assetBundle { get; private set; }
    }
}
