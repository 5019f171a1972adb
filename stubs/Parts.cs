// Stand-in for the Unity engine's parts (namespaces UnityEngine and UnityEngine.UI): box
// raycasts, rigidbodies, animators and UI elements that only keep what they are told. No
// physics simulation, animation or drawing.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    // An axis-aligned box at transform.position + center.
    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        // The nearest hit on a box collider of an active object whose layer is in the mask.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hitInfo = default;
            var d = direction.normalized;
            float nearest = maxDistance;
            bool found = false;
            foreach (var box in Host.scene.Where(g => g.activeSelf && (layerMask & 1 << g.layer) != 0).SelectMany(g => g.GetComponents<BoxCollider>()))
            {
                var min = box.transform.position + box.center - box.size * 0.5f;
                var max = min + box.size;
                float enter = 0, exit = nearest;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(d[i]) < 1e-6f)
                    {
                        exit = origin[i] < min[i] || origin[i] > max[i] ? -1 : exit;
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit)
                {
                    nearest = enter;
                    found = true;
                    hitInfo.point = origin + d * enter;
                }
            }
            return found;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    // Keeps the state it was last asked to play.
    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            state = stateName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
    }
}
