// Stand-in for the Unity engine (UnityEngine.Renderer, SpriteRenderer, MeshRenderer, Material, Light, TextMesh): not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private Material m_Material;

        [SerializeField]
        private int m_SortingOrder;

        // Like the engine's per-renderer material: there is always one.
        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material();
                }
                return m_Material;
            }
            set { m_Material = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite m_Sprite;

        [SerializeField]
        private Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        internal Material()
        {
        }

        /// <summary>
        /// Only the name and float properties are copied, since that is all this stub's material
        /// holds, while Unity copies the shader and every property.
        /// </summary>
        public Material(Material source)
        {
            if (source != null)
            {
                name = source.name;
                foreach (KeyValuePair<string, float> p in source.floats)
                {
                    floats[p.Key] = p.Value;
                }
            }
        }

        public float GetFloat(string propertyName)
        {
            float value;
            return floats.TryGetValue(propertyName, out value) ? value : 0f;
        }

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        // Nothing reads a texture back.
        public void SetTexture(string propertyName, Texture texture)
        {
        }
    }

    public sealed class Light : Behaviour
    {
        [SerializeField]
        private float m_Intensity = 1f;

        public float intensity
        {
            get { return m_Intensity; }
            set { m_Intensity = value; }
        }
    }

    public sealed class TextMesh : Component
    {
        [SerializeField]
        private string m_Text = "";

        [SerializeField]
        private Color m_Color = Color.white;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
