// Stand-in for UnityEngine's Renderer, MeshRenderer, ParticleSystemRenderer, Material and Shader (Unity rendering): materials and shader properties kept as state, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        readonly HashSet<Material> own = new HashSet<Material>();

        // As in Unity, reading material(s) swaps each shared material for this renderer's own copy, made once.
        Material Own(int i)
        {
            Material m = sharedMaterials[i];
            if (m != null && !own.Contains(m)) { m = new Material(m) { name = m.name + " (Instance)" }; own.Add(m); sharedMaterials[i] = m; }
            return m;
        }
        public Material material
        {
            get { if (sharedMaterials.Length == 0) sharedMaterials = new[] { new Material((Shader)null) { name = "Default-Material" } }; return Own(0); }
            set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
        }
        public Material[] materials
        {
            get { for (int i = 0; i < sharedMaterials.Length; i++) Own(i); return (Material[])sharedMaterials.Clone(); }
            set { sharedMaterials = (Material[])value.Clone(); }
        }
    }

    public partial class MeshRenderer : Renderer { }
    public partial class ParticleSystemRenderer : Renderer { }

    public partial class Material : Object
    {
        [SerializeField] Color mainColor = Color.white;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        Material() { }
        public Material(Shader shader) { }
        public Material(Material source) { name = source.name; mainColor = source.mainColor; props = new Dictionary<string, object>(source.props); }

        public Color color { get { return mainColor; } set { mainColor = value; } }
        public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") mainColor = value; else props[propertyName] = value; }
        public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
        public void SetTexture(string propertyName, Texture value) { props[propertyName] = value; }
    }

    public partial class Shader : Object
    {
        static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
        public static void SetGlobalFloat(string propertyName, float value) { globals[propertyName] = value; }
        public static void SetGlobalColor(string propertyName, Color value) { globals[propertyName] = value; }
    }

    public static partial class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
        public static int vSyncCount { get; set; } = 1;
    }

    public static partial class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
