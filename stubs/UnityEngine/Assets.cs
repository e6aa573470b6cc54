// Stand-in for Unity's asset types (Unity engine): Sprite, Material, Shader, Mesh, Texture2D, RenderTexture and
// TextAnchor/TextureFormat; blank assets that hold what the code sets on them. Nothing is drawn: a texture's pixels
// stay black, and EncodeToPNG writes a real (black) PNG of the texture's size.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object
    {
        Rect rect; Vector2 pivot;

        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        /// <summary>
        /// Unity's Material has no constructor without a shader or source material; this one starts
        /// with only _Color set to white.
        /// </summary>
        public Material() { properties["_Color"] = Color.white; }
        internal Material(Material source)
        {
            foreach (var p in source.properties) properties[p.Key] = p.Value;
            shader = source.shader;
            name = source.name + " (Instance)";
            placeholder = source.placeholder;
        }

        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_ST", Vector2.zero); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return Get("_MainTex_Scale", Vector2.one); } set { properties["_MainTex_Scale"] = value; } }

        public void SetColor(string name, Color value) { properties[name] = value; }
        public Color GetColor(string name) { return Get(name, new Color(0f, 0f, 0f, 0f)); }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetTextureOffset(string name, Vector2 value) { properties[name + "_ST"] = value; }

        T Get<T>(string name, T fallback) { object v; return properties.TryGetValue(name, out v) && v is T t ? t : fallback; }
    }

    public class Shader : Object { }
    public class Mesh : Object { }
    public class RenderTexture : Object { }

    public class Texture2D : Object
    {
        readonly int width, height;
        readonly TextureFormat format;

        public Texture2D() : this(1, 1, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// mipChain is ignored here, and sizes below 1 become 1; Unity builds a mipmap chain when
        /// mipChain is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = Math.Max(1, width); this.height = Math.Max(1, height); format = textureFormat;
        }

        // Nothing is rendered: the screen reads as black, as the pixels already are.
        public void ReadPixels(Rect source, int destX, int destY) { }
        /// <summary>
        /// Empty in this stub; Unity's Apply uploads the changed pixels to the graphics card.
        /// </summary>
        public void Apply() { }
        public byte[] EncodeToPNG() { return Png.Blank(width, height, format != TextureFormat.RGB24); }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public enum TextAnchor { UpperLeft }

    // A valid PNG of the given size, all pixels black (and transparent if it has alpha).
    internal static class Png
    {
        static uint[] crcTable;

        internal static byte[] Blank(int width, int height, bool alpha)
        {
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * (alpha ? 4 : 3)];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            BigEndian(header, 0, (uint)width); BigEndian(header, 4, (uint)height);
            header[8] = 8; header[9] = (byte)(alpha ? 6 : 2);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] body)
        {
            var b = new byte[4];
            BigEndian(b, 0, (uint)body.Length); s.Write(b, 0, 4);
            byte[] t = Encoding.ASCII.GetBytes(type);
            s.Write(t, 0, 4); s.Write(body, 0, body.Length);
            uint crc = Crc(Crc(0xFFFFFFFF, t), body) ^ 0xFFFFFFFF;
            BigEndian(b, 0, crc); s.Write(b, 0, 4);
        }

        static uint Crc(uint crc, byte[] bytes)
        {
            if (crcTable == null)
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                crcTable = table;
            }
            foreach (byte x in bytes) crc = crcTable[(crc ^ x) & 0xFF] ^ (crc >> 8);
            return crc;
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }
    }
}
