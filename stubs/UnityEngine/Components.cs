// Stand-in for Unity's built-in components (Camera, SpriteRenderer, Sprite, AudioSource, AudioClip,
// ParticleSystem, Collider, BoxCollider, Rigidbody): plain state, no rendering, sound or physics.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float aspect = 1.5f;
        public float orthographicSize = 5;

        public static Camera main
        {
            // The first active object with a Camera wins here, unlike Unity, which takes the
            // enabled camera tagged MainCamera.
            get { return GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        // An orthographic camera looking along +z.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                               at.y + (position.y / Screen.height * 2 - 1) * orthographicSize, at.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(((position.x - at.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                               ((position.y - at.y) / orthographicSize + 1) / 2 * Screen.height, position.z - at.z);
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public int sortingOrder;
        public Sprite sprite;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip?.name); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Contains(float x, float y)
        {
            Vector3 c = transform.position;
            // size is not scaled by the transform here, unlike Unity, where the object's scale
            // enlarges the box.
            return System.Math.Abs(x - c.x) <= size.x / 2 && System.Math.Abs(y - c.y) <= size.y / 2;
        }

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return System.Math.Abs(a.x - b.x) <= (size.x + other.size.x) / 2 && System.Math.Abs(a.y - b.y) <= (size.y + other.size.y) / 2;
        }
    }

    public class Rigidbody : Component { }
}
