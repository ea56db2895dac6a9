// Stand-in for the Unity engine's components (audio, particles, rendering, plain physics, camera): not the
// engine, only the members that the project and its start call. They keep their state; nothing is drawn and
// there is no simulation. A played sound is printed through Host.log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;

        public void Play() => PlayOneShot(clip, 1);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (enabled && clip) Host.log(System.FormattableString.Invariant($"sound: {clip.name} (volume {volume * volumeScale:0.##}, pitch {pitch:0.##})"));
        }
    }

    /// <summary>Plays for duration seconds, or until stopped when it loops.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        private float time;

        private void Awake()
        {
            if (playOnAwake) Play();
        }

        private void Update()
        {
            time += Time.deltaTime;
            if (!loop && time >= duration) isPlaying = false;
        }

        public void Play()
        {
            isPlaying = true;
            time = 0;
        }

        public bool IsAlive(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>().Any(p => p.isPlaying) : isPlaying;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture value) ? value : null;
    }

    public class Renderer : Component
    {
        private Material instance;
        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material => instance ??= new Material();
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetVertexCount(int count) => System.Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        /// <summary>One physics step of the force, falling off linearly to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 offset = transform.position - explosionPosition;
            if (offset.magnitude > explosionRadius) return;
            velocity += offset.normalized * (explosionForce * (1 - offset.magnitude / explosionRadius) * Time.fixedDeltaTime / mass);
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collision(GameObject gameObject) => this.gameObject = gameObject;
        public GameObject gameObject { get; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Colliders count by the distance of their object's position and come back nearest first;
        /// Unity tests each collider's shape and promises no order.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Host.Live.SelectMany(g => g.GetComponents<Collider>())
            .Where(c => Vector3.Distance(c.transform.position, position) <= radius)
            .OrderBy(c => Vector3.Distance(c.transform.position, position)).ToArray();

        /// <summary>Hits the collider of the object under the pointer; layers are not kept here.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { collider = Host.pointer && Host.pointer.IsLive ? Host.pointer.GetComponent<Collider>() : null };
            return hitInfo.collider;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        /// <summary>
        /// The screen position is ignored: the ray always leaves the camera along its forward axis,
        /// whereas Unity aims it through that point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, transform.rotation * Vector3.forward);
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}
