// Stands in for the Unity engine: renderers, materials, shaders, textures, sprites, lights and canvases as plain state (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };

        public Shader shader { get; set; } = new Shader();
        public Texture mainTexture { get; set; }

        internal Material() { }

        internal Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : default(Color); }
        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] mats = { new Material() };
        bool instanced;
        readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public int sortingOrder { get; set; }
        public Material[] materials { get { return Instanced(); } }
        public Material material { get { return Instanced().Length > 0 ? mats[0] : null; } set { if (mats.Length > 0) mats[0] = value; else mats = new[] { value }; } }

        // Like the engine, a renderer's own copies of its materials are made on first access.
        Material[] Instanced()
        {
            if (!instanced)
            {
                instanced = true;
                mats = System.Array.ConvertAll(mats, m => m != null ? new Material(m) : null);
            }
            return mats;
        }

        /// <summary>
        /// The copied colors are stored but change nothing, since nothing is drawn; in Unity they
        /// override the material's values when rendering.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block.colors.Clear();
            foreach (KeyValuePair<string, Color> kv in properties.colors)
            {
                block.colors[kv.Key] = kv.Value;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.zero };

        public void SetPosition(int index, Vector3 position)
        {
            // An index past the end adds zero points until that index exists, where Unity rejects
            // an index that is not below positionCount.
            while (positions.Count <= index)
            {
                positions.Add(Vector3.zero);
            }
            positions[index] = position;
        }
    }

    public class Light : Behaviour
    {
        [field: SerializeField] public Texture cookie { get; set; }
        [field: SerializeField] public float intensity { get; set; } = 1f;
    }

    public class Canvas : Behaviour
    {
        [field: SerializeField] public bool overrideSorting { get; set; }
        [field: SerializeField] public int sortingOrder { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        [field: SerializeField] public float alpha { get; set; } = 1f;
        [field: SerializeField] public bool blocksRaycasts { get; set; } = true;
    }
}
