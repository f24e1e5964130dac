// Stand-in for Unity (UnityEngine): the camera, ray casts against box colliders, and components that only keep their state.
// Nothing is rendered, played or simulated; assets are blank named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // Orthographic, looking along +z: the screen's centre shows the camera's x and y.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Takes the first enabled camera among active objects, parents first; Unity picks the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.ActiveObjects().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        private float PixelsPerUnit => Screen.height / (2f * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit + c.x, (p.y - Screen.height / 2f) / PixelsPerUnit + c.y, c.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public class Collider : Component
    {
    }

    // An axis-aligned box of size about the transform's position plus center.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hitInfo = default;
            bool found = false;
            foreach (var box in Engine.ActiveObjects().Where(g => (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.components.OfType<BoxCollider>()))
            {
                var centre = box.transform.position + box.center;
                // enter starts at 0, so a ray whose origin lies inside a box hits it at distance
                // 0. Unity's ray casts do not detect colliders that contain the origin.
                float enter = 0f, exit = float.PositiveInfinity;
                var o = new[] { ray.origin.x, ray.origin.y, ray.origin.z };
                var d = new[] { ray.direction.x, ray.direction.y, ray.direction.z };
                var c = new[] { centre.x, centre.y, centre.z };
                var h = new[] { box.size.x / 2f, box.size.y / 2f, box.size.z / 2f };
                for (int i = 0; i < 3; i++)
                {
                    if (d[i] == 0f)
                    {
                        if (Math.Abs(o[i] - c[i]) > h[i]) exit = -1f;
                        continue;
                    }
                    float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                float distance = enter * ray.direction.magnitude;
                if (enter > exit || distance > maxDistance || (found && distance >= hitInfo.distance))
                    continue;
                hitInfo = new RaycastHit { point = ray.origin + ray.direction * enter, distance = distance, collider = box };
                found = true;
            }
            return found;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Material material;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, since nothing plays here; in Unity it turns false when
        /// the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animator : Behaviour
    {
        private readonly List<string> trueBools = new List<string>();
        public bool GetBool(string name) => trueBools.Contains(name);

        public void SetBool(string name, bool value)
        {
            trueBools.Remove(name);
            if (value)
                trueBools.Add(name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
