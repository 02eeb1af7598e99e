// Stands in for Unity's rendering side: Renderer (MeshRenderer, SkinnedMeshRenderer), ParticleSystem,
// Material, Shader, Texture and Texture2D. Blank placeholders: nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;

        public void Play()
        {
        }
    }

    public class Shader : Object
    {
        // Any name gives a blank shader of that name.
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(Shader shader)
        {
            name = shader == null ? "" : shader.name;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        public void Apply()
        {
        }

        // The stand-in has no pixels: an empty array.
        public byte[] EncodeToPNG()
        {
            return new byte[0];
        }
    }
}
