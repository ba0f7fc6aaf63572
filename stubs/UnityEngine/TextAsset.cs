// Stand-in for Unity's engine: TextAsset (written from its callers in src/): a file's bytes and their UTF-8 text.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            this.bytes = bytes;
        }

        public byte[] bytes { get; private set; }
        public string text => System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');

        public override string ToString() => text;
    }
}
