// Stand-in for the LZMA SDK helper: SevenZip.Compression.LZMA.LZMA, packs a byte array as 5 property bytes, the 8-byte length, then the LZMA data, through the Encoder and Decoder (written from its callers in src/).
using System;
using System.IO;

namespace SevenZip.Compression.LZMA
{
    public static class LZMA
    {
        public static byte[] Compress(byte[] data)
        {
            MemoryStream output = new MemoryStream();
            Encoder encoder = new Encoder();
            encoder.WriteCoderProperties(output);
            output.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
            encoder.Code(new MemoryStream(data), output, data.Length, -1, null);
            return output.ToArray();
        }

        public static byte[] Decompress(byte[] data)
        {
            byte[] properties = new byte[5];
            Array.Copy(data, properties, 5);
            MemoryStream output = new MemoryStream();
            Decoder decoder = new Decoder();
            decoder.SetDecoderProperties(properties);
            decoder.Code(new MemoryStream(data, 13, data.Length - 13), output, data.Length - 13, BitConverter.ToInt64(data, 5), null);
            return output.ToArray();
        }
    }
}
