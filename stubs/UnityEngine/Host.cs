// Not Unity's: the host side of this stand-in engine. It runs frames as Unity does, holds the
// input and, for the tests, forgets the whole world.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static int frames;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static double time => frames * 0.02;

        // A wait or an Invoke is due once the game time reaches it, within rounding.
        internal static bool Due(double due) => due <= time + 1e-6;

        public static void Reset()
        {
            objects.Clear();
            touching.Clear();
            frames = 0;
            quit = false;
            Hold(new Dictionary<string, float>());
            Input.heldLastFrame.Clear();
            SceneManager.pending = null;
        }

        // Holds these inputs from the next frame on; all others are let go.
        public static void Hold(Dictionary<string, float> inputs)
        {
            Input.values = inputs;
        }

        public static void Frame()
        {
            frames++;
            if (SceneManager.pending != null)
            {
                objects.RemoveAll(o => !o.kept);
                SceneManager.Load();
            }
            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            // FixedUpdate is sent exactly once per frame, whereas Unity may run it zero or several
            // times per frame.
            behaviours.ForEach(b => b.Send("FixedUpdate"));
            Triggers();
            behaviours.ForEach(b => b.Send("Update"));
            behaviours.ForEach(b => b.ResumeCoroutines());
            behaviours.ForEach(b => b.CallInvokes());
            behaviours.ForEach(b => b.Send("OnGUI"));
            Input.heldLastFrame = Input.values.Where(v => v.Value != 0).Select(v => v.Key).ToHashSet();
        }

        static void Triggers()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    // Any two overlapping colliders on different objects count here, whereas Unity
                    // sends trigger messages only when one of them has a Rigidbody2D.
                    if (a.gameObject != b.gameObject && (a.centre - b.centre).magnitude < a.radius + b.radius)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                if (!touching.Contains((a, b)))
                {
                    Tell(a, b, "OnTriggerEnter2D");
                }
                Tell(a, b, "OnTriggerStay2D");
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
            {
                Tell(a, b, "OnTriggerExit2D");
            }
            touching = now;
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send(message, b));
            b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send(message, a));
        }
    }
}
