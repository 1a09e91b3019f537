// Stands in for part of the Unity engine: meshes, textures, materials, shaders, renderers, cameras,
// colliders and Resources. There is no renderer: these hold their data and draw nothing; missing
// art is a blank placeholder. Texture2D.EncodeToPNG writes a real PNG of the texture's pixels.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperCenter = 1,
        MiddleLeft = 3,
        MiddleCenter = 4,
        LowerLeft = 6,
        LowerRight = 8
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture : Object
    {
        internal int w;
        internal int h;

        public int height
        {
            get { return h; }
        }
    }

    public class Texture2D : Texture
    {
        // Row by row from the bottom, as in Unity.
        internal Color[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            w = width;
            h = height;
            pixels = new Color[width * height];
        }

        public byte[] EncodeToPNG()
        {
            byte[] raw = new byte[h * (w * 3 + 1)];
            int p = 0;
            for (int y = h - 1; y >= 0; y--)
            {
                raw[p++] = 0;
                for (int x = 0; x < w; x++)
                {
                    Color c = pixels[y * w + x];
                    raw[p++] = ToByte(c.r);
                    raw[p++] = ToByte(c.g);
                    raw[p++] = ToByte(c.b);
                }
            }
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
            {
                z.Write(raw, 0, raw.Length);
            }
            byte[] header = new byte[13];
            WriteInt(header, 0, (uint)w);
            WriteInt(header, 4, (uint)h);
            header[8] = 8;
            header[9] = 2;
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte ToByte(float v)
        {
            return (byte)Math.Clamp((int)Math.Round(v * 255f), 0, 255);
        }

        static void WriteInt(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[data.Length + 12];
            WriteInt(b, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
            Array.Copy(data, 0, b, 8, data.Length);
            WriteInt(b, data.Length + 8, Crc(b, 4, data.Length + 4));
            s.Write(b, 0, b.Length);
        }

        static uint[] crcTable;

        static uint Crc(byte[] b, int start, int count)
        {
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    crcTable[n] = c;
                }
            }
            uint crc = 0xFFFFFFFFu;
            for (int i = start; i < start + count; i++)
            {
                crc = crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }
    }

    public class Shader : Object
    {
        // Any shader name gives a shader of that name.
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Material : Object
    {
        Shader shader;
        internal Renderer user;

        public Texture mainTexture { get; set; }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        internal Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            name = source.name + " (Instance)";
        }
    }

    // The game only sets a mesh's data (nothing draws it or reads it back).
    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public int[] triangles;
        public Color[] colors;

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
            colors = new Color[0];
        }

        // A hint for the renderer: there is none.
        public void MarkDynamic()
        {
        }
    }

    public class MeshFilter : Component
    {
        [NonSerialized] Mesh own;

        // The filter's own mesh (a clone's filter gets a new one).
        public Mesh mesh
        {
            get { return own ?? (own = new Mesh()); }
        }
    }

    public class Renderer : Component
    {
        bool isEnabled = true;
        Material shared;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        // As in Unity: the renderer's own copy of its material (a blank one if it had none).
        public Material material
        {
            get
            {
                if (shared == null || shared.user != this)
                {
                    shared = shared == null ? new Material((Shader)null) : new Material(shared);
                    shared.user = this;
                }
                return shared;
            }
            set { shared = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
    }

    public class BoxCollider : Collider
    {
    }

    public static class Resources
    {
        // The game's art is not here: a blank 1x1 texture named after the path.
        public static Object Load(string path)
        {
            Texture2D t = new Texture2D(1, 1, TextureFormat.RGB24, false);
            t.name = path;
            return t;
        }

        // Placeholders hold next to nothing: there is nothing to free.
        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }
}
