// Stand-in for the Unity engine (UnityEngine.Sprite, Texture, Texture2D): not Unity's code.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int m_Width = 100;
        protected int m_Height = 100;

        protected Texture()
        {
        }

        /// <summary>
        /// Internal in this stub, while Unity's Texture.width and height are public.
        /// </summary>
        internal int width
        {
            get { return m_Width; }
        }

        internal int height
        {
            get { return m_Height; }
        }
    }

    public sealed class Texture2D : Texture
    {
        private static Texture2D black;

        private Texture2D()
        {
        }

        internal Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        public static Texture2D blackTexture
        {
            get
            {
                if ((object)black == null)
                {
                    black = new Texture2D(4, 4);
                    black.name = "BlackTexture";
                }
                return black;
            }
        }
    }

    // A blank placeholder: a name and a 100x100 rect on a texture of its own.
    public sealed class Sprite : Object
    {
        private Texture2D m_Texture;

        private Sprite()
        {
        }

        public Rect rect
        {
            get { return new Rect(0f, 0f, texture.width, texture.height); }
        }

        public Rect textureRect
        {
            get { return rect; }
        }

        public Texture2D texture
        {
            get
            {
                if ((object)m_Texture == null)
                {
                    m_Texture = new Texture2D(100, 100);
                    m_Texture.name = name;
                }
                return m_Texture;
            }
        }
    }
}
