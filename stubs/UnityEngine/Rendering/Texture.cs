// Stand-in for UnityEngine's Texture, Texture2D, Sprite and Font (Unity rendering): a Texture2D holds a real RGBA pixel buffer and encodes it as PNG.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public partial class Texture : Object
    {
        public int width, height, anisoLevel = 1;
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode;
    }

    public partial class Texture2D : Texture
    {
        public TextureFormat format = TextureFormat.RGBA32;
        byte[] px;
        // Rows bottom-up, 4 bytes a pixel, as Unity lays textures out.
        byte[] Pixels { get { return px != null && px.Length == width * height * 4 ? px : px = new byte[width * height * 4]; } }

        Texture2D() : this(1, 1, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; this.format = format; }

        // Copies a block of the screen; nothing is rendered here, so the screen reads as opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            byte[] p = Pixels;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int tx = destX + x, ty = destY + y, sx = (int)source.x + x, sy = (int)source.y + y;
                    if (tx < 0 || ty < 0 || tx >= width || ty >= height || sx < 0 || sy < 0 || sx >= Screen.width || sy >= Screen.height) continue;
                    int i = (ty * width + tx) * 4;
                    p[i] = p[i + 1] = p[i + 2] = 0; p[i + 3] = 255;
                }
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            int ch = format == TextureFormat.RGB24 ? 3 : 4, w = Math.Max(width, 1), h = Math.Max(height, 1);
            byte[] p = Pixels;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = h - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < w; x++)
                        for (int c = 0; c < ch; c++) z.WriteByte(y < height && x < width ? p[(y * width + x) * 4 + c] : (byte)0);
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var hdr = new byte[13];
            Big(hdr, 0, w); Big(hdr, 4, h);
            hdr[8] = 8; hdr[9] = (byte)(ch == 3 ? 2 : 6);
            Chunk(png, "IHDR", hdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Big(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = new byte[data.Length + 4];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            uint crc = ~0u;
            foreach (byte b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
            var n = new byte[8];
            Big(n, 0, data.Length); Big(n, 4, (int)~crc);
            s.Write(n, 0, 4); s.Write(body); s.Write(n, 4, 4);
        }
    }

    public partial class Sprite : Object { }
    public partial class Font : Object { }
}
