// Stand-ins for Unity's built-in components and assets that the scripts touch (physics, rendering,
// camera, audio, particles, UI text, navigation). They hold values only: nothing is drawn, played or
// simulated beyond what Engine.Frame does with Rigidbody and MeshCollider. Sound and particles only
// record that they were asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class MeshCollider : Collider
    {
        public bool convex;
        internal HashSet<Collider> entered = new HashSet<Collider>();
    }

    public class Renderer : Component
    {
        public Material material;

        public Material sharedMaterial { get { return material; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];

        // No lighting here.
        public void RecalculateNormals()
        {
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture2D mainTexture;

        public Material(Shader shader)
        {
            this.shader = shader;
        }
    }

    public class Texture2D : Object
    {
        public int width;
        public Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        // Nothing to upload.
        public void Apply()
        {
        }
    }

    public class Camera : Component
    {
        // The camera on the first active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
                return o ? o.GetComponent<Camera>() : null;
            }
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.AI
{
    // Held by the AI heads; no navigation runs here.
    public class NavMeshAgent : Component
    {
    }
}
