// Stand-in for Unity's engine: Texture2D (written from its callers in src/). Pixels are kept in memory (bottom row first);
// LoadImage decodes 8-bit PNG for real and reads a JPEG's size only (its pixels stay blank).
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private Color[] _pixels;

        /// <summary>
        /// The mipmap argument is ignored: this stub keeps one level of pixels only, whereas Unity
        /// gives the texture a chain of mip levels when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.format = format;
            Resize(width, height);
        }

        public TextureFormat format { get; private set; }

        private void Resize(int w, int h)
        {
            width = w;
            height = h;
            _pixels = new Color[w * h];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) _pixels[y * width + x] = color;
        }

        public Color[] GetPixels()
        {
            return (Color[])_pixels.Clone();
        }

        /// <summary>
        /// Empty here, because SetPixel already writes the array that GetPixels copies; Unity needs
        /// Apply to upload such pixel changes to the GPU before they are drawn.
        /// </summary>
        public void Apply()
        {
        }

        // Shelf packing in given order into the smallest power-of-two square that holds them; rects are in UV units.
        public Rect[] PackTextures(Texture2D[] textures, int padding)
        {
            int size = 1;
            Rect[] rects = new Rect[textures.Length];
            List<int[]> at = new List<int[]>();
            while (true)
            {
                at.Clear();
                int x = 0, y = 0, row = 0;
                bool fits = true;
                foreach (Texture2D t in textures)
                {
                    if (x > 0 && x + t.width > size) { x = 0; y += row + padding; row = 0; }
                    if (x + t.width > size || y + t.height > size) { fits = false; break; }
                    at.Add(new[] { x, y });
                    x += t.width + padding;
                    row = Mathf.Max(row, t.height);
                }
                if (fits) break;
                size *= 2;
            }
            Resize(size, size);
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                for (int ty = 0; ty < t.height; ty++)
                {
                    System.Array.Copy(t._pixels, ty * t.width, _pixels, (at[i][1] + ty) * size + at[i][0], t.width);
                }
                rects[i] = new Rect((float)at[i][0] / size, (float)at[i][1] / size, (float)t.width / size, (float)t.height / size);
            }
            return rects;
        }

        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G') return LoadPng(data);
            if (data[0] != 0xFF || data[1] != 0xD8) return false;
            for (int i = 2; i + 9 < data.Length; )
            {
                if (data[i] != 0xFF) return false;
                int m = data[i + 1];
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                {
                    format = TextureFormat.RGB24;
                    Resize(data[i + 7] << 8 | data[i + 8], data[i + 5] << 8 | data[i + 6]);
                    return true;
                }
                i += 2 + (data[i + 2] << 8 | data[i + 3]);
            }
            return false;
        }

        private static int BE(byte[] d, int i)
        {
            return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
        }

        private bool LoadPng(byte[] d)
        {
            int w = 0, h = 0, depth = 0, type = 0, interlace = 0;
            byte[] palette = new byte[0], alpha = new byte[0];
            MemoryStream idat = new MemoryStream();
            for (int i = 8; i + 8 <= d.Length; )
            {
                int len = BE(d, i);
                string kind = System.Text.Encoding.ASCII.GetString(d, i + 4, 4);
                int at = i + 8;
                if (kind == "IHDR") { w = BE(d, at); h = BE(d, at + 4); depth = d[at + 8]; type = d[at + 9]; interlace = d[at + 12]; }
                else if (kind == "PLTE") palette = d[at..(at + len)];
                else if (kind == "tRNS") alpha = d[at..(at + len)];
                else if (kind == "IDAT") idat.Write(d, at, len);
                else if (kind == "IEND") break;
                i = at + len + 4;
            }
            if (w <= 0 || h <= 0) return false;
            format = TextureFormat.ARGB32;
            Resize(w, h);
            int channels = type == 2 ? 3 : type == 4 ? 2 : type == 6 ? 4 : 1;
            if (depth != 8 || interlace != 0) return true;
            idat.Position = 0;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
            byte[] r = raw.ToArray();
            int stride = w * channels;
            byte[] prev = new byte[stride], cur = new byte[stride];
            for (int row = 0; row < h && (row + 1) * (stride + 1) <= r.Length; row++)
            {
                int f = r[row * (stride + 1)];
                System.Array.Copy(r, row * (stride + 1) + 1, cur, 0, stride);
                for (int x = 0; x < stride; x++)
                {
                    int a = x >= channels ? cur[x - channels] : 0, b = prev[x], c = x >= channels ? prev[x - channels] : 0;
                    int p = a + b - c, pa = System.Math.Abs(p - a), pb = System.Math.Abs(p - b), pc = System.Math.Abs(p - c);
                    int add = f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : 0;
                    cur[x] = (byte)(cur[x] + add);
                }
                for (int x = 0; x < w; x++)
                {
                    int o = x * channels;
                    Color32 px;
                    if (type == 3)
                    {
                        int k = cur[o];
                        px = 3 * k + 2 < palette.Length ? new Color32(palette[3 * k], palette[3 * k + 1], palette[3 * k + 2], k < alpha.Length ? alpha[k] : (byte)255) : new Color32(0, 0, 0, 255);
                    }
                    else if (channels <= 2) px = new Color32(cur[o], cur[o], cur[o], channels == 2 ? cur[o + 1] : (byte)255);
                    else px = new Color32(cur[o], cur[o + 1], cur[o + 2], channels == 4 ? cur[o + 3] : (byte)255);
                    _pixels[(h - 1 - row) * w + x] = px;
                }
                byte[] swap = prev; prev = cur; cur = swap;
            }
            return true;
        }
    }
}
