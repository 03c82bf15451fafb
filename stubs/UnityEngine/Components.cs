// Stand-in for the Unity engine: cameras, colliders, bodies and renderers, with no physics or
// drawing beyond what the scripts read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }

        /// <summary>
        /// Only the centre of the view is asked for: the ray leaves the camera along its forward.
        /// </summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class CharacterController : Collider
    {
        public float height = 2;

        public bool SimpleMove(Vector3 speed)
        {
            transform.position = transform.position + new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool freezeRotation;
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Rigidbody rigidbody;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the object that the host has put under the crosshair, while it can be hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            GameObject target = Engine.Hit();
            if (target == null)
                return false;
            hit.transform = target.transform;
            hit.rigidbody = target.GetComponent<Rigidbody>();
            hit.distance = Vector3.Distance(ray.origin, target.transform.position);
            return true;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial;
        [System.NonSerialized] Material ownMaterial;

        /// <summary>
        /// Reading the material gives this renderer its own copy, so that changing it leaves
        /// others that shared it alone.
        /// </summary>
        public Material material
        {
            get
            {
                if (sharedMaterial == null || sharedMaterial != ownMaterial)
                    sharedMaterial = ownMaterial = new Material(sharedMaterial);
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public Material()
        {
        }

        public Material(Material source)
        {
            if (source == null)
                return;
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class GUI
    {
        public static void Box(Rect position, string text)
        {
            Engine.drawn.Add("Box " + position + " \"" + text + "\"");
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Engine.drawn.Add("DrawTexture " + position + " " + image.name);
        }
    }
}
