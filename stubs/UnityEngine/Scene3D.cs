// Stand-in for Unity's renderers, unit-box colliders and physics queries (Raycast, OverlapSphere with
// layer masks), Camera, Animator, ParticleSystem and AudioSource. Nothing is drawn or played: each
// keeps the state that the scripts set, for the host to show.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material shared;
        private bool instanced;

        public Material sharedMaterial
        {
            get => shared;
            set
            {
                shared = value;
                instanced = false;
            }
        }

        /// <summary>The first read gives this renderer its own copy of the material, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (!instanced && shared != null)
                {
                    shared = new Material(shared) { name = shared.name + " (Instance)" };
                    instanced = true;
                }
                return shared;
            }
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    /// <summary>A box around the object's position, sized by its scale (a unit cube by default).</summary>
    public class Collider : Component
    {
        internal bool Contains(Vector3 p)
        {
            Vector3 h = Half, c = transform.position;
            return Mathf.Abs(p.x - c.x) < h.x && Mathf.Abs(p.y - c.y) < h.y && Mathf.Abs(p.z - c.z) < h.z;
        }

        internal Vector3 Half => transform.localScale / 2;
    }

    public class BoxCollider : Collider
    {
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask m) => m.value;

        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        private static IEnumerable<Collider> Colliders(int layerMask)
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => !c.destroyed);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>Nearest box the ray enters within maxDistance; a box that holds the origin is passed over.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            Vector3 d = direction / direction.magnitude;
            foreach (Collider c in Colliders(layerMask))
            {
                if (c.Contains(origin)) continue;
                float? t = Enter(origin, d, c.transform.position, c.Half);
                if (t.HasValue && t.Value <= best)
                {
                    best = t.Value;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        private static float? Enter(Vector3 o, Vector3 d, Vector3 c, Vector3 h)
        {
            float near = 0, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, cs = { c.x, c.y, c.z }, hs = { h.x, h.y, h.z };
            for (int i = 0; i < 3; i++)
            {
                float lo = cs[i] - hs[i], hi = cs[i] + hs[i];
                if (ds[i] == 0)
                {
                    if (os[i] <= lo || os[i] >= hi) return null;
                    continue;
                }
                float t1 = (lo - os[i]) / ds[i], t2 = (hi - os[i]) / ds[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return near <= far ? near : (float?)null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c =>
            {
                Vector3 p = c.transform.position, h = c.Half;
                float dx = Mathf.Max(Mathf.Abs(position.x - p.x) - h.x, 0);
                float dy = Mathf.Max(Mathf.Abs(position.y - p.y) - h.y, 0);
                float dz = Mathf.Max(Mathf.Abs(position.z - p.z) - h.z, 0);
                return dx * dx + dy * dy + dz * dz < radius * radius;
            }).ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last asked for.</summary>
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Play and Stop change nothing in this stub, not even a playing state, unlike Unity, where
        /// they start and stop the system's emission.
        /// </summary>
        public void Play()
        {
        }

        public void Stop()
        {
        }

        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        internal MinMaxGradient lifetimeColor;

        public struct ColorOverLifetimeModule
        {
            private readonly ParticleSystem system;

            internal ColorOverLifetimeModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient color
            {
                get => system.lifetimeColor;
                set => system.lifetimeColor = value;
            }
        }

        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;

            public MinMaxGradient(Color min, Color max)
            {
                colorMin = min;
                colorMax = max;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        /// <summary>
        /// Play records nothing here, unlike Unity, where it starts playing the clip.
        /// </summary>
        public void Play()
        {
        }
    }
}
