// Stand-in for the LZMA SDK: SevenZip.Compression.LZMA.Encoder, writes valid LZMA that any LZMA decoder reads (written from its callers in src/; it codes every byte as a literal, so it packs little).
using System;
using System.IO;

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        const uint DictionarySize = 1 << 20;
        Stream output;
        ulong low;
        uint range;
        byte cache;
        long cacheSize;

        /// <summary>lc 3, lp 0, pb 2 and the dictionary size: 5 bytes.</summary>
        public void WriteCoderProperties(Stream outStream)
        {
            outStream.WriteByte((2 * 5 + 0) * 9 + 3);
            outStream.Write(BitConverter.GetBytes(DictionarySize), 0, 4);
        }

        /// <summary>Codes inSize bytes of input (all of it when -1), with no end marker.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            output = outStream;
            low = 0;
            range = 0xFFFFFFFF;
            cache = 0;
            cacheSize = 1;
            ushort[] isMatch = new ushort[4], literals = new ushort[0x300 << 3];
            Array.Fill(isMatch, (ushort)1024);
            Array.Fill(literals, (ushort)1024);
            int prev = 0, b;
            for (long pos = 0; (inSize < 0 || pos < inSize) && (b = inStream.ReadByte()) >= 0; pos++)
            {
                Bit(isMatch, (int)pos & 3, 0);
                int offset = 0x300 * (prev >> 5), symbol = 1;
                for (int i = 7; i >= 0; i--)
                {
                    int bit = (b >> i) & 1;
                    Bit(literals, offset + symbol, bit);
                    symbol = (symbol << 1) | bit;
                }
                prev = b;
            }
            for (int i = 0; i < 5; i++)
            {
                ShiftLow();
            }
        }

        void Bit(ushort[] probs, int index, int bit)
        {
            uint bound = (range >> 11) * probs[index];
            if (bit == 0)
            {
                range = bound;
                probs[index] += (ushort)((2048 - probs[index]) >> 5);
            }
            else
            {
                low += bound;
                range -= bound;
                probs[index] -= (ushort)(probs[index] >> 5);
            }
            while (range < (1u << 24))
            {
                range <<= 8;
                ShiftLow();
            }
        }

        void ShiftLow()
        {
            if ((uint)low < 0xFF000000u || (low >> 32) != 0)
            {
                byte carry = (byte)(low >> 32), temp = cache;
                do
                {
                    output.WriteByte((byte)(temp + carry));
                    temp = 0xFF;
                }
                while (--cacheSize != 0);
                cache = (byte)((uint)low >> 24);
            }
            cacheSize++;
            low = (low & 0x00FFFFFF) << 8;
        }
    }
}
