// Stand-in for the game engine's UnityEngine API (plain, not an engine): materials, renderers, camera, animator, audio and sprites, all plain data.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Materials keep colours and texture offsets by property name, and renderers keep a material
    /// array. The other classes only hold data, so nothing draws or plays, and Animator.SetInteger
    /// just records the value where Unity would drive its state machine.
    /// </summary>
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        /// <summary>
        /// Unity's Material has no such empty constructor; it needs a shader or another material.
        /// </summary>
        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        // An unset colour reads white.
        public Color GetColor(string property)
        {
            return colors.TryGetValue(property, out Color c) ? c : Color.white;
        }

        public void SetColor(string property, Color value)
        {
            colors[property] = value;
        }

        public Vector2 GetTextureOffset(string property)
        {
            return offsets.TryGetValue(property, out Vector2 v) ? v : Vector2.zero;
        }

        public void SetTextureOffset(string property, Vector2 value)
        {
            offsets[property] = value;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        Material own;

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { m_Materials = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); }
        }

        // The renderer's own copy of its first material, made on first use, which then takes the shared one's slot.
        public Material material
        {
            get
            {
                if (own == null || sharedMaterial != own)
                {
                    own = sharedMaterial == null ? new Material() : new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                    if (m_Materials.Length == 0)
                    {
                        m_Materials = new Material[1];
                    }
                    m_Materials[0] = own;
                }
                return own;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> parameters = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
        public Vector2 size;
    }
}
