// Stand-in for the LZMA SDK: SevenZip.Compression.LZMA.Decoder, handed on to SharpCompress's LZMA decoder (written from its callers in src/).
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public class Decoder
    {
        byte[] properties;

        public void SetDecoderProperties(byte[] properties)
        {
            this.properties = properties;
        }

        /// <summary>Decodes until outSize bytes are written.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            new LzmaStream(properties, inStream, inSize, outSize).CopyTo(outStream);
        }
    }
}
