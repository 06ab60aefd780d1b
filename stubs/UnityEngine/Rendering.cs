// Stand-in for Unity 4's rendering types: renderers, materials, meshes, particle systems and cameras
// keep their state; nothing is drawn. Written for this project from the game's calls; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        [System.NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; foreach (var p in source.floats) floats[p.Key] = p.Value; }

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        /// <summary>
        /// This stub always returns (1, 1), whatever scale was set; Unity returns the scale the
        /// material has.
        /// </summary>
        public Vector2 GetTextureScale(string propertyName) { return new Vector2(1, 1); }
    }

    public class Renderer : Component
    {
        [SerializeField] bool isEnabled = true;
        [SerializeField] Material shared;
        [System.NonSerialized] bool instanced;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

        // As in Unity, the renderer gets its own copy of the material the first time it is asked for.
        public Material material
        {
            get
            {
                if (!instanced) { shared = shared == null ? new Material() : new Material(shared); instanced = true; }
                return shared;
            }
            set { shared = value; instanced = true; }
        }
        /// <summary>
        /// Only ever holds one material here; Unity returns all of the renderer's materials.
        /// </summary>
        public Material[] materials { get { return new[] { material }; } }

        // Visible when enabled, active and in front of the main camera, inside its field of view.
        public bool isVisible
        {
            get
            {
                Camera cam = Camera.main;
                if (!isEnabled || !gameObject.activeInHierarchy || cam == null) return false;
                Vector3 p = cam.transform.worldToLocalMatrix.MultiplyPoint3x4(transform.position);
                // Unity counts any camera that renders the object. This stub checks only the main
                // camera, with a margin of 1 unit.
                float half = Mathf.Sin(cam.fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
                float aspect = (float)Screen.width / Screen.height;
                return p.z > cam.nearClipPlane && p.z < cam.farClipPlane
                    && Mathf.Abs(p.y) <= p.z * half + 1 && Mathf.Abs(p.x) <= p.z * half * aspect + 1;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];

        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
    }

    public class MeshFilter : Component
    {
        [System.NonSerialized] Mesh own;
        public Mesh mesh { get { return own ?? (own = new Mesh()); } set { own = value; } }
    }

    // Emits while emission is on (for its duration unless it loops); alive until its last particles' lifetime ends.
    public class ParticleSystem : Component
    {
        [SerializeField] bool emission = true;
        public bool loop = true;
        // host: how long it emits; Unity's duration is read-only, set in the editor.
        public float emitDuration = 1;
        public float duration { get { return emitDuration; } }
        public float startLifetime = 1;
        [System.NonSerialized] float bornAt = -1, stoppedAt = float.MaxValue;

        public bool enableEmission
        {
            get { return emission; }
            set { if (emission && !value) stoppedAt = Time.time; else if (value) stoppedAt = float.MaxValue; emission = value; }
        }
        public bool IsAlive()
        {
            if (bornAt < 0) bornAt = Time.time;
            float end = Mathf.Min(loop ? float.MaxValue : bornAt + duration, stoppedAt);
            return Time.time < end + startLifetime;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }
}
