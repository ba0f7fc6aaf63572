// Stand-in for the LZMA SDK: SevenZip.Compression.LZMA.Decoder, a full LZMA decoder (written from its callers in src/).
using System;
using System.IO;

namespace SevenZip.Compression.LZMA
{
    public class Decoder
    {
        int lc, lp, pb;
        uint dictionarySize;
        Stream input;
        uint range, code;
        byte[] window;
        int windowPos;
        bool windowFull;

        public void SetDecoderProperties(byte[] properties)
        {
            int d = properties[0];
            lc = d % 9;
            lp = d / 9 % 5;
            pb = d / 45;
            dictionarySize = BitConverter.ToUInt32(properties, 1);
        }

        /// <summary>Decodes inSize bytes of input (or up to the end marker) into outSize bytes of output (-1: unknown).</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            input = inStream;
            window = new byte[Math.Max(dictionarySize, 4096u)];
            windowPos = 0;
            windowFull = false;
            range = 0xFFFFFFFF;
            code = 0;
            for (int i = 0; i < 5; i++)
            {
                code = (code << 8) | Next();
            }
            ushort[] isMatch = Probs(192), isRep = Probs(12), isRepG0 = Probs(12), isRepG1 = Probs(12), isRepG2 = Probs(12), isRep0Long = Probs(192);
            ushort[] posSlot = Probs(4 << 6), posSpecial = Probs(115), align = Probs(16), literals = Probs(0x300 << (lc + lp));
            ushort[] lenCoder = Probs(514), repLenCoder = Probs(514);
            uint rep0 = 0, rep1 = 0, rep2 = 0, rep3 = 0;
            int state = 0;
            for (long pos = 0; outSize < 0 || pos < outSize;)
            {
                int posState = (int)pos & ((1 << pb) - 1);
                if (Bit(isMatch, (state << 4) + posState) == 0)
                {
                    byte prev = pos > 0 ? Back(0) : (byte)0;
                    int offset = 0x300 * ((((int)pos & ((1 << lp) - 1)) << lc) + (prev >> (8 - lc)));
                    int symbol = 1;
                    if (state >= 7)
                    {
                        int match = Back(rep0);
                        do
                        {
                            int matchBit = (match >> 7) & 1;
                            match <<= 1;
                            int bit = Bit(literals, offset + ((1 + matchBit) << 8) + symbol);
                            symbol = (symbol << 1) | bit;
                            if (matchBit != bit)
                            {
                                break;
                            }
                        }
                        while (symbol < 0x100);
                    }
                    while (symbol < 0x100)
                    {
                        symbol = (symbol << 1) | Bit(literals, offset + symbol);
                    }
                    Put((byte)symbol, outStream);
                    pos++;
                    state = state < 4 ? 0 : state < 10 ? state - 3 : state - 6;
                    continue;
                }
                int len;
                if (Bit(isRep, state) == 0)
                {
                    rep3 = rep2;
                    rep2 = rep1;
                    rep1 = rep0;
                    len = Length(lenCoder, posState);
                    state = state < 7 ? 7 : 10;
                    rep0 = Distance(posSlot, posSpecial, align, len);
                    if (rep0 == 0xFFFFFFFF)
                    {
                        break;
                    }
                }
                else
                {
                    if (Bit(isRepG0, state) == 0)
                    {
                        if (Bit(isRep0Long, (state << 4) + posState) == 0)
                        {
                            state = state < 7 ? 9 : 11;
                            Put(Back(rep0), outStream);
                            pos++;
                            continue;
                        }
                    }
                    else
                    {
                        uint dist;
                        if (Bit(isRepG1, state) == 0)
                        {
                            dist = rep1;
                        }
                        else
                        {
                            if (Bit(isRepG2, state) == 0)
                            {
                                dist = rep2;
                            }
                            else
                            {
                                dist = rep3;
                                rep3 = rep2;
                            }
                            rep2 = rep1;
                        }
                        rep1 = rep0;
                        rep0 = dist;
                    }
                    len = Length(repLenCoder, posState);
                    state = state < 7 ? 8 : 11;
                }
                for (int i = 0; i < len + 2 && (outSize < 0 || pos < outSize); i++, pos++)
                {
                    Put(Back(rep0), outStream);
                }
            }
        }

        static ushort[] Probs(int count)
        {
            ushort[] probs = new ushort[count];
            for (int i = 0; i < count; i++)
            {
                probs[i] = 1024;
            }
            return probs;
        }

        byte Next()
        {
            int b = input.ReadByte();
            if (b < 0)
            {
                throw new EndOfStreamException("LZMA data ends early");
            }
            return (byte)b;
        }

        byte Back(uint distance)
        {
            if (distance >= (windowFull ? window.Length : windowPos))
            {
                throw new InvalidDataException("LZMA distance out of range");
            }
            int at = windowPos - (int)distance - 1;
            return window[at < 0 ? at + window.Length : at];
        }

        void Put(byte b, Stream output)
        {
            window[windowPos++] = b;
            if (windowPos == window.Length)
            {
                windowPos = 0;
                windowFull = true;
            }
            output.WriteByte(b);
        }

        void Normalize()
        {
            if (range < (1u << 24))
            {
                range <<= 8;
                code = (code << 8) | Next();
            }
        }

        int Bit(ushort[] probs, int index)
        {
            uint bound = (range >> 11) * probs[index];
            int bit;
            if (code < bound)
            {
                probs[index] += (ushort)((2048 - probs[index]) >> 5);
                range = bound;
                bit = 0;
            }
            else
            {
                probs[index] -= (ushort)(probs[index] >> 5);
                code -= bound;
                range -= bound;
                bit = 1;
            }
            Normalize();
            return bit;
        }

        uint DirectBits(int count)
        {
            uint result = 0;
            for (; count > 0; count--)
            {
                range >>= 1;
                uint bit = code >= range ? 1u : 0u;
                code -= range & (0u - bit);
                result = (result << 1) | bit;
                Normalize();
            }
            return result;
        }

        int Tree(ushort[] probs, int offset, int bits)
        {
            int m = 1;
            for (int i = 0; i < bits; i++)
            {
                m = (m << 1) | Bit(probs, offset + m);
            }
            return m - (1 << bits);
        }

        uint ReverseTree(ushort[] probs, int offset, int bits)
        {
            int m = 1;
            uint symbol = 0;
            for (int i = 0; i < bits; i++)
            {
                int bit = Bit(probs, offset + m);
                m = (m << 1) | bit;
                symbol |= (uint)bit << i;
            }
            return symbol;
        }

        /// <summary>A length coder: choice, choice 2, 16 low and 16 mid trees of 8, and a high tree of 256.</summary>
        int Length(ushort[] probs, int posState)
        {
            if (Bit(probs, 0) == 0)
            {
                return Tree(probs, 2 + (posState << 3), 3);
            }
            if (Bit(probs, 1) == 0)
            {
                return 8 + Tree(probs, 130 + (posState << 3), 3);
            }
            return 16 + Tree(probs, 258, 8);
        }

        uint Distance(ushort[] posSlot, ushort[] posSpecial, ushort[] align, int len)
        {
            int slot = Tree(posSlot, Math.Min(len, 3) << 6, 6);
            if (slot < 4)
            {
                return (uint)slot;
            }
            int directBits = (slot >> 1) - 1;
            uint dist = (uint)(2 | (slot & 1)) << directBits;
            if (slot < 14)
            {
                return dist + ReverseTree(posSpecial, (int)dist - slot, directBits);
            }
            return dist + (DirectBits(directBits - 4) << 4) + ReverseTree(align, 0, 4);
        }
    }
}
