// Stand-in for the Unity engine (UnityEngine): ImageConversion, PNG files of a Texture2D's pixels (JPG asks get PNG bytes too).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static class ImageConversion
    {
        private static readonly byte[] s_Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] s_CrcTable;

        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            bool alpha = tex.m_Format != TextureFormat.RGB24;
            int channels = alpha ? 4 : 3;
            int w = tex.m_Width;
            int h = tex.m_Height;
            byte[] raw = new byte[h * (w * channels + 1)];
            int i = 0;
            // PNG rows run top to bottom, each with filter type 0.
            for (int y = h - 1; y >= 0; y--)
            {
                raw[i++] = 0;
                for (int x = 0; x < w; x++)
                {
                    Color c = tex.m_Pixels[y * w + x];
                    raw[i++] = ToByte(c.r);
                    raw[i++] = ToByte(c.g);
                    raw[i++] = ToByte(c.b);
                    if (alpha) raw[i++] = ToByte(c.a);
                }
            }
            MemoryStream compressed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                z.Write(raw, 0, raw.Length);
            }

            byte[] header = new byte[13];
            WriteInt(header, 0, w);
            WriteInt(header, 4, h);
            header[8] = 8;
            header[9] = (byte)(alpha ? 6 : 2);

            MemoryStream png = new MemoryStream();
            png.Write(s_Signature, 0, s_Signature.Length);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>No JPEG encoder here: the bytes are a PNG file of the same pixels.</summary>
        public static byte[] EncodeToJPG(this Texture2D tex, int quality)
        {
            return tex.EncodeToPNG();
        }

        /// <summary>
        /// Reads 8-bit RGB or RGBA PNG files (not interlaced) into tex, resizing it. Returns false,
        /// leaving tex as it was, for any other data.
        /// </summary>
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable = false)
        {
            if (data.Length < 8) return false;
            for (int s = 0; s < 8; s++)
                if (data[s] != s_Signature[s]) return false;

            int w = 0, h = 0, channels = 0;
            MemoryStream idat = new MemoryStream();
            int pos = 8;
            while (pos + 8 <= data.Length)
            {
                int length = ReadInt(data, pos);
                string type = Encoding.ASCII.GetString(data, pos + 4, 4);
                int start = pos + 8;
                if (length < 0 || start + length > data.Length) return false;
                if (type == "IHDR")
                {
                    w = ReadInt(data, start);
                    h = ReadInt(data, start + 4);
                    byte bitDepth = data[start + 8];
                    byte colorType = data[start + 9];
                    byte interlace = data[start + 12];
                    if (bitDepth != 8 || interlace != 0) return false;
                    if (colorType == 2) channels = 3;
                    else if (colorType == 6) channels = 4;
                    else return false;
                }
                else if (type == "IDAT")
                {
                    idat.Write(data, start, length);
                }
                else if (type == "IEND")
                {
                    break;
                }
                pos = start + length + 4;
            }
            if (channels == 0 || w <= 0 || h <= 0) return false;

            int stride = w * channels;
            byte[] raw = new byte[h * (stride + 1)];
            try
            {
                idat.Position = 0;
                using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
                {
                    int read = 0;
                    while (read < raw.Length)
                    {
                        int n = z.Read(raw, read, raw.Length - read);
                        if (n == 0) return false;
                        read += n;
                    }
                }
            }
            catch (InvalidDataException)
            {
                return false;
            }

            byte[] prev = new byte[stride];
            byte[] line = new byte[stride];
            Color[] pixels = new Color[w * h];
            for (int row = 0; row < h; row++)
            {
                int off = row * (stride + 1);
                byte filter = raw[off];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? line[i - channels] : 0;
                    int b = prev[i];
                    int c = i >= channels ? prev[i - channels] : 0;
                    int v = raw[off + 1 + i];
                    switch (filter)
                    {
                        case 0: break;
                        case 1: v += a; break;
                        case 2: v += b; break;
                        case 3: v += (a + b) / 2; break;
                        case 4: v += Paeth(a, b, c); break;
                        default: return false;
                    }
                    line[i] = (byte)v;
                }
                // The first PNG row is the top one; Unity's first row is the bottom one.
                int y = h - 1 - row;
                for (int x = 0; x < w; x++)
                {
                    int p = x * channels;
                    float alpha = channels == 4 ? line[p + 3] / 255f : 1f;
                    pixels[y * w + x] = new Color(line[p] / 255f, line[p + 1] / 255f, line[p + 2] / 255f, alpha);
                }
                byte[] t = prev;
                prev = line;
                line = t;
            }
            tex.Replace(w, h, pixels);
            return true;
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c;
            int pa = Math.Abs(p - a);
            int pb = Math.Abs(p - b);
            int pc = Math.Abs(p - c);
            if (pa <= pb && pa <= pc) return a;
            if (pb <= pc) return b;
            return c;
        }

        private static byte ToByte(float v)
        {
            return (byte)Math.Clamp((int)Math.Round(v * 255f), 0, 255);
        }

        private static int ReadInt(byte[] b, int i)
        {
            return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
        }

        private static void WriteInt(byte[] b, int i, int v)
        {
            b[i] = (byte)(v >> 24);
            b[i + 1] = (byte)(v >> 16);
            b[i + 2] = (byte)(v >> 8);
            b[i + 3] = (byte)v;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteInt(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc(Crc(0xFFFFFFFFu, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFFu;
            byte[] tail = new byte[4];
            WriteInt(tail, 0, (int)crc);
            s.Write(tail, 0, 4);
        }

        private static uint Crc(uint crc, byte[] b, int offset, int count)
        {
            if (s_CrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                s_CrcTable = table;
            }
            for (int i = offset; i < offset + count; i++) crc = s_CrcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }
}
