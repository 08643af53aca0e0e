// Stand-in for the Unity engine: textures and sprites (no drawing; size, pixels and image bytes are kept).
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

    public abstract class Texture : Object
    {
        internal int m_Width = 2, m_Height = 2;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        byte[] m_Image;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = Math.Max(1, width);
            m_Height = Math.Max(1, height);
            format = textureFormat;
            m_Pixels = new Color[m_Width * m_Height];
        }

        internal Texture2D() : this(2, 2) { }

        public TextureFormat format { get; private set; }

        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }

        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
            m_Image = null;
        }

        /// <summary>
        /// Apply does nothing in this stub, unlike Unity, where it uploads changed pixels to the
        /// GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        bool Resize(int width, int height)
        {
            m_Width = Math.Max(1, width);
            m_Height = Math.Max(1, height);
            m_Pixels = new Color[m_Width * m_Height];
            m_Image = null;
            return true;
        }

        /// <summary>Keeps the bytes; takes the size from a PNG or JPEG header.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            int w = 0, h = 0;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            else if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 8 < data.Length;)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        h = (data[i + 5] << 8) | data[i + 6];
                        w = (data[i + 7] << 8) | data[i + 8];
                        break;
                    }
                    i += 2 + len;
                }
            }
            else return false;
            if (w <= 0 || h <= 0) return false;
            // Unlike Unity, which decodes the image into the texture's pixels, this stub only
            // reads the size, so Resize leaves every pixel at the default Color.
            Resize(w, h);
            m_Image = (byte[])data.Clone();
            return true;
        }

        /// <summary>
        /// This stub ignores markNonReadable; in Unity it drops the CPU copy, after which GetPixels
        /// fails.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }

        /// <summary>The loaded image bytes, or an uncompressed PNG of the pixels.</summary>
        public byte[] EncodeToPNG()
        {
            // Unity always encodes the current pixels as PNG, but this stub returns the bytes
            // given to LoadImage unchanged, JPEG included, until SetPixels or a resize clears
            // them.
            if (m_Image != null) return (byte[])m_Image.Clone();
            return Png.Encode(m_Width, m_Height, m_Pixels);
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        /// <summary>
        /// In this stub Create allocates nothing and always reports success, and Release does
        /// nothing, unlike Unity, which creates and frees the GPU buffer.
        /// </summary>
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;
        Vector2 m_Pivot;

        internal Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = pivot;
            s.name = texture == null ? "" : texture.name;
            return s;
        }

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }
        public Vector2 pivot { get { return m_Pivot; } }
    }

    internal static class Png
    {
        static uint[] s_Crc;

        internal static byte[] Encode(int w, int h, Color[] pixels)
        {
            System.IO.MemoryStream raw = new System.IO.MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    Color32 c = pixels[y * w + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            System.IO.MemoryStream z = new System.IO.MemoryStream();
            using (System.IO.Compression.ZLibStream zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true))
                raw.WriteTo(zs);
            System.IO.MemoryStream png = new System.IO.MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] ihdr = new byte[13];
            Put(ihdr, 0, (uint)w); Put(ihdr, 4, (uint)h);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Put(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(System.IO.MemoryStream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            Put(len, 0, (uint)data.Length);
            s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            byte[] crc = new byte[4];
            Put(crc, 0, Crc(body));
            s.Write(crc, 0, 4);
        }

        static uint Crc(byte[] data)
        {
            if (s_Crc == null)
            {
                s_Crc = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    s_Crc[n] = c;
                }
            }
            uint r = 0xFFFFFFFFu;
            foreach (byte b in data) r = s_Crc[(r ^ b) & 0xFF] ^ (r >> 8);
            return r ^ 0xFFFFFFFFu;
        }
    }
}
