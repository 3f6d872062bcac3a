// Stand-in for the Unity engine's rendering parts: materials, renderers, textures, meshes, flares and scene lighting (no drawing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Find always makes a new shader with the given name, even for a name no shader has, where
        /// Unity returns null.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    // A material with a _Color (white) and a _MainTex whose offset can be set.
    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            name = shader.name;
            colors["_Color"] = Color.white;
            offsets["_MainTex"] = Vector2.zero;
        }
        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        /// <summary>
        /// Every material has just _Color and _MainTex whatever its shader, so HasProperty,
        /// GetColor and SetColor answer for those two names only; in Unity the shader decides which
        /// properties exist.
        /// </summary>
        public bool HasProperty(string propertyName) { return colors.ContainsKey(propertyName) || offsets.ContainsKey(propertyName); }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0); }
        public void SetColor(string propertyName, Color color) { if (colors.ContainsKey(propertyName)) colors[propertyName] = color; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { if (offsets.ContainsKey(propertyName)) offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 o; return offsets.TryGetValue(propertyName, out o) ? o : Vector2.zero; }
    }

    // material/materials give this renderer its own copies, made on the first read.
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        [NonSerialized] List<Material> own = new List<Material>();

        public Material material
        {
            get { return mats.Length > 0 ? Own(0) : null; }
            set { mats = new[] { value }; }
        }
        public Material[] materials
        {
            get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
        }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } }
        Material Own(int i)
        {
            if (own == null) own = new List<Material>();
            if (mats[i] != null && !own.Contains(mats[i]))
            {
                var copy = new Material(mats[i]);
                copy.name = mats[i].name + " (Instance)";
                own.Add(copy);
                mats[i] = copy;
            }
            return mats[i];
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class LensFlare : Behaviour
    {
        public float brightness = 1f;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Material skybox;
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar;
        public Texture2D lightmapNear;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
    }
}
