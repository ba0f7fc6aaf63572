/*
 * Implements a byte buffer with one shared cursor, position, for serializing numbers, vectors,
 * colors, transforms and textures. Writes store at position and advance it, while byteLength
 * records the furthest byte ever written. Reads never move the cursor; they take an offset
 * relative to it instead. Integers of 16, 24 and 32 bits go high byte first, while 64-bit
 * integers, floats and doubles go through BitConverter in the machine's byte order. The whole
 * array can be turned into Base64 text and back, or LZMA-compressed and decompressed, and each of
 * these replaces the array.
 */
using UnityEngine;
using System;
using System.Text;

namespace jaldatec.system
{
    public class ByteArray
    {
        /// <summary>
        /// The shared read/write cursor: writes advance it, and reads only add their offset to it.
        /// </summary>
        public uint position;
        private byte[] m_data;
        /// <summary>
        /// High-water mark of written bytes, separate from the array's capacity that length
        /// reports.
        /// </summary>
        private int m_byteLength;

        /// <summary>
        /// Capacity is p_length * p_element_size bytes; for example, 10 elements of 4 bytes give
        /// 40. Nothing is written yet, so byteLength starts at 0.
        /// </summary>
        public ByteArray(uint p_length, uint p_element_size = 1)
        {
            m_data = new byte[p_length * p_element_size];
            position = 0;
            m_byteLength = 0;
        }

        /// <summary>
        /// Sizes the buffer as pixel count times bytes per pixel, so a 16x16 RGB24 texture needs
        /// 256 * 3 = 768 bytes. It then writes the pixels and rewinds, so reads start at the first
        /// pixel. Formats not listed keep 4 bytes per pixel.
        /// </summary>
        public ByteArray(Texture2D p_texture)
        {
            Color[] _temp = p_texture.GetPixels();
            uint _total = (uint)_temp.Length;
            uint _size = 4; // Default is RGBA
            switch (p_texture.format)
            {
                case TextureFormat.Alpha8: _size = 1; break;
                case TextureFormat.ARGB32: _size = 4; break;
                case TextureFormat.RGBA32: _size = 4; break;
                case TextureFormat.RGB24: _size = 3; break;
            }

            m_data = new byte[_total * _size];
            m_byteLength = 0;
            position = 0;
            WriteTexture(p_texture);
            position = 0;
        }

        public byte[] data { get { return m_data; } }
        public int length { get { return m_data.Length; } }
        public int byteLength { get { return this.m_byteLength; } }
        public float KbLength { get { return this.m_byteLength / 1024.0f; } }
        public float MbLength { get { return this.KbLength / 1024.0f; } }

        // RESETS READ/WRITE POSITION TO START
        public void Reset()
        {
            this.position = 0;
        }

        public void Write(byte[] v)
        {
            for (uint i = 0; i < v.Length; i++)
            {
                m_data[position++] = v[i];
                // This only ever raises byteLength, so overwriting earlier bytes after Reset
                // leaves it unchanged.
                m_byteLength = (int)Mathf.Max(m_byteLength, position);
            }
        }

        public void Write(byte v)
        {
            m_data[position++] = v;
            m_byteLength = (int)Mathf.Max(m_byteLength, position);
        }

        public void Write(char v)
        {
            this.m_data[position++] = (byte)v;
            m_byteLength = (int)Mathf.Max(m_byteLength, position);
        }

        public void Write(string v)
        {
            for (int i = 0; i < v.Length; i++)
            {
                this.Write(v[i]);
            }
        }

        /// <summary>
        /// Big-endian: 0x1234 is stored as 0x12 then 0x34, and any bits above 16 are dropped.
        /// </summary>
        public void WriteInt16(uint v)
        {
            m_data[position++] = (byte)((v >> 8) & 0xFF);
            m_data[position++] = (byte)((v & 0xFF));
            m_byteLength = (int)Mathf.Max(m_byteLength, position);
        }

        public void WriteInt16(int v)
        {
            m_data[position++] = (byte)((v >> 8) & 0xFF);
            m_data[position++] = (byte)((v & 0xFF));
            m_byteLength = (int)Mathf.Max(m_byteLength, position);
        }

        /// <summary>
        /// Three bytes, high first: 0xABCDEF becomes AB CD EF. The top byte of v is dropped, so a
        /// negative int keeps only its low 24 bits.
        /// </summary>
        public void WriteInt24(uint v)
        {
            m_data[position++] = (byte)((v >> 16) & 0xFF);
            m_data[position++] = (byte)((v >> 8) & 0xFF);
            m_data[position++] = (byte)((v & 0xFF));
            m_byteLength = (int)Mathf.Max(m_byteLength, position);
        }

        public void WriteInt24(int v)
        {
            m_data[position++] = (byte)((v >> 16) & 0xFF);
            m_data[position++] = (byte)((v >> 8) & 0xFF);
            m_data[position++] = (byte)((v & 0xFF));
            m_byteLength = (int)Mathf.Max(m_byteLength, position);
        }

        public void WriteInt32(uint v)
        {
            m_data[position++] = (byte)((v >> 24) & 0xFF);
            m_data[position++] = (byte)((v >> 16) & 0xFF);
            m_data[position++] = (byte)((v >> 8) & 0xFF);
            m_data[position++] = (byte)((v & 0xFF));
            m_byteLength = (int)Mathf.Max(m_byteLength, position);
        }

        public void WriteInt32(int v)
        {
            m_data[position++] = (byte)((v >> 24) & 0xFF);
            m_data[position++] = (byte)((v >> 16) & 0xFF);
            m_data[position++] = (byte)((v >> 8) & 0xFF);
            m_data[position++] = (byte)((v & 0xFF));
            m_byteLength = (int)Mathf.Max(m_byteLength, position);
        }

        /// <summary>
        /// Eight bytes in BitConverter's machine byte order, which ReadInt64 reverses with the same
        /// converter.
        /// </summary>
        public void WriteInt64(ulong v)
        {
            this.Write(BitConverter.GetBytes(v));
        }

        public void WriteInt64(long v)
        {
            this.Write(BitConverter.GetBytes(v));
        }

        public void Write(bool v)
        {
            this.Write((byte)(v ? 1 : 0));
        }

        /// <summary>
        /// Four bytes in machine order, matching ReadFloat. This is why the vector, quaternion and
        /// matrix writers use 4 bytes per component.
        /// </summary>
        public void Write(float v)
        {
            this.Write(BitConverter.GetBytes(v));
        }

        public void Write(Vector2 v)
        {
            this.Write(v.x);
            this.Write(v.y);
        }

        public void Write(Vector3 v)
        {
            this.Write(v.x);
            this.Write(v.y);
            this.Write(v.z);
        }

        public void Write(Vector4 v)
        {
            this.Write(v.x);
            this.Write(v.y);
            this.Write(v.z);
            this.Write(v.w);
        }

        public void Write(Quaternion v)
        {
            this.Write(v.x);
            this.Write(v.y);
            this.Write(v.z);
            this.Write(v.w);
        }

        /// <summary>
        /// Sixteen floats, 64 bytes, in the order of the Matrix4x4 indexer, which ReadMatrix4 reads
        /// back with the same indices.
        /// </summary>
        public void Write(Matrix4x4 v)
        {
            for (int i = 0; i < 16; i++)
            {
                this.Write(v[i]);
            }
        }

        /// <summary>
        /// 40 bytes: position (12), rotation (16), scale (12), matching the offsets 0, 12 and 28
        /// used by ReadTransform.
        /// </summary>
        public void Write(Transform v)
        {
            this.Write(v.localPosition);
            this.Write(v.localRotation);
            this.Write(v.localScale);
        }

        /// <summary>
        /// Channels are scaled to 0..255 and truncated, so Color(1, 0.5, 0) gives 255, 127, 0,
        /// stored as FF 7F 00.
        /// </summary>
        public void WriteRGB(Color v)
        {
            byte r = (byte)(v.r * 255);
            byte g = (byte)(v.g * 255);
            byte b = (byte)(v.b * 255);
            this.WriteInt24((uint)((r << 16) | (g << 8) | b));
        }

        public void WriteRGBA(Color v)
        {
            byte r = (byte)(v.r * 255);
            byte g = (byte)(v.g * 255);
            byte b = (byte)(v.b * 255);
            byte a = (byte)(v.a * 255);
            // R goes into the top byte, and the word is then stored through BitConverter, so the
            // byte order follows the machine. ReadRGBA unpacks it with the same converter.
            this.Write(BitConverter.GetBytes((uint)((r << 24) | (g << 16) | (b << 8) | a)));
        }

        public void WriteARGB(Color v)
        {
            byte r = (byte)(v.r * 255);
            byte g = (byte)(v.g * 255);
            byte b = (byte)(v.b * 255);
            byte a = (byte)(v.a * 255);
            this.Write(BitConverter.GetBytes((uint)((a << 24) | (r << 16) | (g << 8) | b)));
        }

        /// <summary>
        /// Writes one value per pixel in the order GetPixels returns them, 1, 3 or 4 bytes
        /// depending on the format. Other formats write nothing.
        /// </summary>
        public void WriteTexture(Texture2D p_texture)
        {
            Color[] _temp = p_texture.GetPixels();

            foreach (var color in _temp)
            {
                switch (p_texture.format)
                {
                    case TextureFormat.Alpha8: this.Write((byte)(color.a * 255)); break;
                    case TextureFormat.RGBA32: this.WriteRGBA(color); break;
                    case TextureFormat.ARGB32: this.WriteARGB(color); break;
                    case TextureFormat.RGB24: this.WriteRGB(color); break;
                }
            }

        }

        public void Write(double v)
        {
            this.Write(BitConverter.GetBytes(v));
        }

        /// <summary>
        /// Copies p_length bytes starting at position + p_offset, and a length of 0 means
        /// m_data.Length bytes. The cursor does not move.
        /// </summary>
        public byte[] Read(uint p_offset = 0, uint p_length = 0)
        {
            uint _len = p_length > 0 ? p_length : (uint)m_data.Length;
            byte[] _buffer = new byte[_len];
            for (uint i = 0; i < _len; i++)
            {
                _buffer[i] = m_data[position + p_offset + i];
            }
            return _buffer;
        }

        public byte ReadInt8(uint p_offset = 0)
        {
            return m_data[position + p_offset];
        }
        public char ReadChar(uint p_offset = 0)
        {
            return (char)m_data[position + p_offset];
        }
        /// <summary>
        /// Each byte becomes one char, so only single-byte characters round-trip through
        /// Write(string). A length of 0 again means m_data.Length bytes.
        /// </summary>
        public string ReadString(uint p_offset = 0, uint p_length = 0)
        {
            uint _len = p_length > 0 ? p_length : (uint)m_data.Length;
            string _str = string.Empty;
            for (int i = 0; i < _len; i++)
            {
                _str += (char)m_data[position + p_offset + i];
            }
            return _str;
        }

        public short ReadInt16(uint p_offset = 0)
        {
            // The shifted bytes combine as an int, and the cast to short restores the sign, so FF
            // FE reads as -2 while ReadUInt16 gives 65534.
            return (short)((m_data[position + p_offset] << 8) | m_data[position + p_offset + 1]);
        }

        public ushort ReadUInt16(uint p_offset = 0)
        {
            return (ushort)((m_data[position + p_offset] << 8) | m_data[position + p_offset + 1]);
        }

        public int ReadInt32(uint p_offset = 0)
        {
            return (m_data[position + p_offset] << 24) | (m_data[position + p_offset + 1] << 16) | (m_data[position + p_offset + 2] << 8) | m_data[position + p_offset + 3];
        }

        /// <summary>
        /// Reinterprets the same bits as ReadInt32, so 80 00 00 00 gives 2147483648.
        /// </summary>
        public uint ReadUInt32(uint p_offset = 0)
        {
            return (uint)ReadInt32(p_offset);
        }

        /// <summary>
        /// There is no sign extension, so FF FF FF reads as 16777215, not -1.
        /// </summary>
        public int ReadInt24(uint p_offset = 0)
        {
            byte b1 = m_data[position + p_offset + 0];
            byte b2 = m_data[position + p_offset + 1];
            byte b3 = m_data[position + p_offset + 2];
            return ((b1 << 16) | (b2 << 8) | (b3));
        }

        public uint ReadUInt24(uint p_offset = 0)
        {
            byte b1 = m_data[position + p_offset + 0];
            byte b2 = m_data[position + p_offset + 1];
            byte b3 = m_data[position + p_offset + 2];
            return (uint)((b1 << 16) | (b2 << 8) | (b3));
        }

        public long ReadInt64(uint p_offset = 0)
        {
            return BitConverter.ToInt64(m_data, (int)(position + p_offset));
        }

        public ulong ReadUInt64(uint p_offset = 0)
        {
            return BitConverter.ToUInt64(m_data, (int)(position + p_offset));
        }

        public float ReadFloat(uint p_offset = 0)
        {
            return BitConverter.ToSingle(m_data, (int)(position + p_offset));
        }


        /// <summary>
        /// Each float takes 4 bytes, so the components sit at offsets 0, 4, 8 and 12 from p_offset.
        /// </summary>
        public Vector2 ReadVector2(uint p_offset = 0)
        {
            return new Vector2(ReadFloat(p_offset), ReadFloat(p_offset + 4));
        }

        public Vector3 ReadVector3(uint p_offset = 0)
        {
            return new Vector3(ReadFloat(p_offset), ReadFloat(p_offset + 4), ReadFloat(p_offset + 8));
        }

        public Vector4 ReadVector4(uint p_offset = 0)
        {
            return new Vector4(ReadFloat(p_offset), ReadFloat(p_offset + 4), ReadFloat(p_offset + 8), ReadFloat(p_offset + 12));
        }

        public Quaternion ReadQuaternion(uint p_offset = 0)
        {
            return new Quaternion(ReadFloat(p_offset), ReadFloat(p_offset + 4), ReadFloat(p_offset + 8), ReadFloat(p_offset + 12));
        }

        public Color ReadRGB(uint p_offset = 0)
        {
            // Reverses WriteRGB, and alpha is always 1 because only three bytes are stored.
            uint _value = this.ReadUInt24(p_offset);
            float r = ((_value >> 16) & 0xFF) / 255.0f;
            float g = ((_value >> 8) & 0xFF) / 255.0f;
            float b = ((_value) & 0xFF) / 255.0f;
            return new Color(r, g, b, 1);
        }

        public Color ReadARGB(uint p_offset = 0)
        {
            uint _value = BitConverter.ToUInt32(m_data, (int)(position + p_offset));
            float a = ((_value >> 24) & 0xFF) / 255.0f;
            float r = ((_value >> 16) & 0xFF) / 255.0f;
            float g = ((_value >> 8) & 0xFF) / 255.0f;
            float b = ((_value) & 0xFF) / 255.0f;
            return new Color(r, g, b, a);
        }

        public Color ReadRGBA(uint p_offset = 0)
        {
            uint _value = BitConverter.ToUInt32(m_data, (int)(position + p_offset));
            float r = ((_value >> 24) & 0xFF) / 255.0f;
            float g = ((_value >> 16) & 0xFF) / 255.0f;
            float b = ((_value >> 8) & 0xFF) / 255.0f;
            float a = ((_value) & 0xFF) / 255.0f;
            return new Color(r, g, b, a);
        }

        public Matrix4x4 ReadMatrix4(uint p_offset = 0)
        {
            Matrix4x4 _v = Matrix4x4.zero;
            for (uint i = 0; i < 16; i++)
            {
                _v[(int)i] = ReadFloat(p_offset + (i * 4));
            }
            return _v;
        }

        public void ReadTransform(Transform p_transform, uint p_offset = 0)
        {
            p_transform.localPosition = ReadVector3(p_offset);
            p_transform.localRotation = ReadQuaternion(p_offset + 12);
            p_transform.localScale = ReadVector3(p_offset + 28);
        }

        public double ReadDouble(uint p_offset = 0)
        {
            return BitConverter.ToDouble(m_data, (int)(position + p_offset));
        }


        /// <summary>
        /// Reads pixels in order from p_offset and places them row by row: pixel i goes to x = i %
        /// width, y = i / width, so with width 4, i = 6 lands at (2, 1). Alpha8 takes 1 byte per
        /// pixel and the 32-bit formats take 4. Other formats leave the pixels as created.
        /// </summary>
        public Texture2D ReadTexture2D(int p_width, int p_height, TextureFormat p_format = TextureFormat.RGBA32, uint p_offset = 0)
        {
            var _tex = new Texture2D(p_width, p_height, p_format, false);
            uint _len = (uint)(p_width * p_height);
            switch (p_format)
            {
                case TextureFormat.Alpha8:
                    {
                        int _x, _y;
                        for (int i = 0; i < _len; i++)
                        {
                            _x = (int)(i % p_width);
                            _y = (int)(i / p_width);
                            float color = ReadInt8(p_offset + (uint)i) / 255.0f;
                            // Alpha8 stores only alpha, so the color channels are set to 0.
                            _tex.SetPixel(_x, _y, new Color(0, 0, 0, color));
                        }
                    }
                    break;
                case TextureFormat.RGBA32:
                    {
                        int _x, _y;
                        for (int i = 0; i < _len; i++)
                        {
                            _x = (int)(i % p_width);
                            _y = (int)(i / p_width);
                            _tex.SetPixel(_x, _y, ReadRGBA(p_offset + (uint)(i * 4)));
                        }
                    }
                    break;
                case TextureFormat.ARGB32:
                    {
                        int _x, _y;
                        for (int i = 0; i < _len; i++)
                        {
                            _x = (int)(i % p_width);
                            _y = (int)(i / p_width);
                            _tex.SetPixel(_x, _y, ReadARGB(p_offset + (uint)(i * 4)));
                        }
                    }
                    break;
            }

            // Uploads the SetPixel changes to the GPU, without which the rendered texture keeps
            // its initial contents.
            _tex.Apply();
            return _tex;
        }


        /// <summary>
        /// Encodes the whole array, unused capacity included, then replaces the buffer with one
        /// byte per Base64 character, so 3 bytes become 4 characters. It returns the string and
        /// leaves position at 0.
        /// </summary>
        public string Encode64()
        {
            string _str = Convert.ToBase64String(m_data);
            this.m_data = new byte[_str.Length];
            m_byteLength = this.m_data.Length;
            this.position = 0;
            this.Write(_str);
            this.position = 0;
            return _str;
        }

        /// <summary>
        /// Reads the entire buffer as characters from offset 0 and replaces it with the decoded
        /// bytes. The position stays 0.
        /// </summary>
        public void Decode64()
        {
            this.position = 0;
            string _str = this.ReadString();
            this.m_data = Convert.FromBase64String(_str);
            m_byteLength = this.m_data.Length;
        }

        /// <summary>
        /// Compresses the entire array with LZMA and replaces it; byteLength becomes the compressed
        /// size and the cursor is rewound.
        /// </summary>
        public void Compress()
        {
            this.position = 0;
            this.m_data = SevenZip.Compression.LZMA.LZMA.Compress(m_data);
            m_byteLength = this.m_data.Length;
        }

        /// <summary>
        /// The inverse of Compress: the array becomes the LZMA-decoded bytes, and reads start again
        /// at 0.
        /// </summary>
        public void Decompress()
        {
            this.position = 0;
            this.m_data = SevenZip.Compression.LZMA.LZMA.Decompress(m_data);
            m_byteLength = this.m_data.Length;
        }

    }

}
