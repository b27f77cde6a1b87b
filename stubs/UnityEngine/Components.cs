// A stand-in for the Unity engine, not the engine: the components the game puts on its objects.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 position => transform.position;

        public void MovePosition(Vector2 position)
        {
            transform.position = position;
        }
    }

    // A circle trigger: its centre is the object's position plus the offset turned with the object.
    public class Collider2D : Component
    {
        public float radius = 0.5f;
        public Vector2 offset;

        internal Vector2 centre
        {
            get
            {
                Quaternion q = transform.rotation;
                float angle = 2 * System.MathF.Atan2(q.z, q.w);
                float cos = System.MathF.Cos(angle);
                float sin = System.MathF.Sin(angle);
                return (Vector2)transform.position + new Vector2(offset.x * cos - offset.y * sin, offset.x * sin + offset.y * cos);
            }
        }
    }

    public class Animator : Component
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color { a = 1 };
    }

    public class LineRenderer : Component
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index) => positions[index];
    }

    public class AudioClip : Object
    {
    }

    // There is no sound device here: nothing is played.
    public class AudioSource : Component
    {
        public bool loop;

        public void PlayOneShot(AudioClip clip)
        {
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
