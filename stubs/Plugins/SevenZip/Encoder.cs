// Stand-in for the LZMA SDK: SevenZip.Compression.LZMA.Encoder, handed on to SharpCompress's LZMA encoder (written from its callers in src/).
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        readonly LzmaEncoderProperties properties = new LzmaEncoderProperties(false);

        /// <summary>The 5 property bytes (lc, lp, pb and the dictionary size) that the decoder needs.</summary>
        public void WriteCoderProperties(Stream outStream)
        {
            byte[] header = new LzmaStream(properties, false, Stream.Null).Properties;
            outStream.Write(header, 0, header.Length);
        }

        /// <summary>Codes inSize bytes of input (all of it when -1), with no end marker.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            LzmaStream lzma = new LzmaStream(properties, false, outStream);
            byte[] buffer = new byte[81920];
            for (long left = inSize < 0 ? long.MaxValue : inSize; left > 0;)
            {
                int n = inStream.Read(buffer, 0, (int)System.Math.Min(buffer.Length, left));
                if (n <= 0)
                    break;
                lzma.Write(buffer, 0, n);
                left -= n;
            }
            lzma.Dispose();
        }
    }
}
