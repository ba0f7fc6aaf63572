/*
 * Per-frame load tasks that read a cached file by path through
 * HKResouseload.Instance.LoadFromCacheDirect and pass the result, with the tag, to a callback. A
 * caller keeps calling Update and acts on the returned FrameState. Byte, texture and string tasks
 * finish on their first call. The asset bundle task starts an asynchronous creation, then returns
 * Nothing on each call until the request is done and it can report Finish.
 */
using UnityEngine;

public abstract class FrameTask
{
    public string path;
    public string tag;

    public abstract FrameState Update();
}

class FrameTaskAssetBundle : FrameTask
{
    public System.Action<AssetBundle, string> onload;
    AssetBundleCreateRequest request = null;

    public FrameTaskAssetBundle(string path, string tag, System.Action<AssetBundle, string> onLoad)
    {
        this.onload = onLoad;
        this.tag = tag;
        this.path = path;
    }

    public override FrameState Update()
    {
        // The first call reads the bytes, starts bundle creation from memory and reports Slow;
        // later calls only poll the stored request.
        if (request == null)
        {
            byte[] bytes = HKResouseload.Instance.LoadFromCacheDirect(path);
            request = AssetBundle.CreateFromMemory(bytes);
            return FrameState.Slow;
        }
        else if (request.isDone)
        {
            onload(request.assetBundle, tag);
            return FrameState.Finish;
        }
        // Still loading: nothing to report this call.
        return FrameState.Nothing;
    }
}

class FrameTaskBytes : FrameTask
{
    public System.Action<byte[], string> onload;

    public FrameTaskBytes(string path, string tag, System.Action<byte[], string> onLoad)
    {
        this.onload = onLoad;
        this.tag = tag;
        this.path = path;
    }

    public override FrameState Update()
    {
        byte[] bytes = HKResouseload.Instance.LoadFromCacheDirect(path);
        this.onload(bytes, tag);
        return FrameState.Finish;
    }
}

class FrameTaskTexture2D : FrameTask
{
    public System.Action<Texture2D, string> onload;

    public FrameTaskTexture2D(string path, string tag, System.Action<Texture2D, string> onLoad)
    {
        this.onload = onLoad;
        this.tag = tag;
        this.path = path;
    }

    public override FrameState Update()
    {
        byte[] bytes = HKResouseload.Instance.LoadFromCacheDirect(path);

        // The 1x1 size is only a starting value; LoadImage resizes the texture to the decoded
        // image.
        Texture2D texture2d = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        texture2d.LoadImage(bytes);

        this.onload(texture2d, tag);
        return FrameState.Finish;
    }
}

class FrameTaskString : FrameTask
{
    public System.Action<string, string> onload;

    public FrameTaskString(string path, string tag, System.Action<string, string> onLoad)
    {
        this.onload = onLoad;
        this.tag = tag;
        this.path = path;
    }

    public override FrameState Update()
    {
        byte[] bytes = HKResouseload.Instance.LoadFromCacheDirect(path);
        string str = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
        // The UTF-8 decoder keeps a leading byte-order mark as the character U+FEFF, so without
        // this check text saved with a BOM would reach the callback with that extra first
        // character.
        if(str.Length > 0 && str[0] == 0xFEFF)
        {
            str = str.Substring(1);
        }
        this.onload(str, tag);
        return FrameState.Finish;
    }
}
