// Stand-in of the Unity engine (not Unity's code): the built-in components and assets the game uses.
// Nothing is drawn or heard: sounds and animations write a log line naming what played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class GUISkin : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float endsAt = -1;

        public bool isPlaying => Time.time < endsAt;

        public void PlayOneShot(AudioClip clip) => Debug.Log("AudioSource.PlayOneShot(" + clip?.name + ")");

        public void Play()
        {
            Debug.Log("AudioSource.Play(" + clip?.name + ")");
            endsAt = Time.time + (clip == null ? 0 : clip.length);
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Debug.Log("Animator.SetTrigger(" + name + ") on " + gameObject.name);
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// This always returns true, unlike Unity, which returns false when there is no default
        /// clip to play.
        /// </summary>
        public bool Play()
        {
            Debug.Log("Animation.Play() on " + gameObject.name);
            return true;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // Its box: 1 x 1 around its object, times the object's scale.
        internal Vector2 Min => (Vector2)transform.position - Half;
        internal Vector2 Max => (Vector2)transform.position + Half;
        Vector2 Half => new Vector2(Mathf.Abs(transform.localScale.x) / 2, Mathf.Abs(transform.localScale.y) / 2);

        internal bool Overlaps(Collider2D other) =>
            Min.x < other.Max.x && other.Min.x < Max.x && Min.y < other.Max.y && other.Min.y < Max.y;
    }

    /// <summary>
    /// Both collider types are the same scaled 1 x 1 box here. Unity's EdgeCollider2D is a line of
    /// points with no area, and a BoxCollider2D's size can be changed.
    /// </summary>
    public class BoxCollider2D : Collider2D { }
    public class EdgeCollider2D : Collider2D { }

    public struct LayerMask
    {
        public int value;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        internal static List<Collider2D> Colliders() =>
            Host.Live<Collider2D>().Where(c => c.enabled).ToList();

        // The nearest collider whose box lies under the ray (the ray looks along z).
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance) => new RaycastHit2D
        {
            collider = Colliders()
                .Where(c => c.Min.x <= ray.origin.x && ray.origin.x <= c.Max.x && c.Min.y <= ray.origin.y && ray.origin.y <= c.Max.y)
                .Where(c => c.transform.position.z >= ray.origin.z && c.transform.position.z - ray.origin.z <= distance)
                .OrderBy(c => c.transform.position.z).FirstOrDefault()
        };

        // The first box, on the mask's layers, that the segment from origin enters.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var d = direction / direction.magnitude;
            var hit = new RaycastHit2D();
            var nearest = float.MaxValue;
            foreach (var c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                float enter = 0, exit = distance;
                for (var axis = 0; axis < 2; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? d.x : d.y;
                    float min = axis == 0 ? c.Min.x : c.Min.y, max = axis == 0 ? c.Max.x : c.Max.y;
                    if (v == 0) { if (o < min || o > max) exit = -1; continue; }
                    float t1 = (min - o) / v, t2 = (max - o) / v;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit2D { collider = c, point = origin + d * enter };
                }
            }
            return hit;
        }
    }

    // Orthographic, orthographicSize around its position, over the whole screen.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(
            transform.position.x + (position.x / Screen.width * 2 - 1) * HalfWidth,
            transform.position.y + (position.y / Screen.height * 2 - 1) * orthographicSize,
            transform.position.z + position.z);

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));

        internal Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(
            ((position.x - transform.position.x) / HalfWidth + 1) / 2 * Screen.width,
            ((position.y - transform.position.y) / orthographicSize + 1) / 2 * Screen.height,
            position.z - transform.position.z);
    }
}
