// Stand-in for the engine's scene loop: holds the scene's objects, runs the frames of the scripts on
// active objects and sends trigger contacts. A plain physics step: no gravity, no solid collisions.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>An empty scene named name, as the engine has before it builds the scene's objects.</summary>
        public static void NewScene(string name)
        {
            objects.Clear();
            contacts.Clear();
            Application.loadedLevelName = name;
            Application.isEditor = false;
            Time.timeScale = 1;
            Input.axes.Clear();
            Input.keys.Clear();
            AudioSource.played.Clear();
        }

        /// <summary>Sets a field, private ones too, as a scene load sets a script's serialized fields.</summary>
        public static void SetField(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>One frame of one fixed step: Awake, Start, FixedUpdate, the physics step, Update.</summary>
        public static void Step()
        {
            foreach (MonoBehaviour script in Scripts().Where(s => !s.awake))
            {
                script.awake = true;
                Call(script, "Awake", null);
            }
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start", null);
            }
            foreach (MonoBehaviour script in Scripts()) Call(script, "FixedUpdate", null);
            PhysicsStep();
            foreach (MonoBehaviour script in Scripts()) Call(script, "Update", null);
            Input.buttonsDown.Clear();
            Input.keysDown.Clear();
        }

        internal static List<Component> Components()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return Components().OfType<MonoBehaviour>().Where(s => s.gameObject.activeInHierarchy);
        }

        internal static void Call(MonoBehaviour script, string method, object value)
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        /// <summary>
        /// Moves each non-kinematic body by its velocity, then sends OnTriggerEnter2D / OnTriggerExit2D to both
        /// objects when two colliders, one of them a trigger, start or stop overlapping.
        /// </summary>
        static void PhysicsStep()
        {
            foreach (Rigidbody2D body in Components().OfType<Rigidbody2D>().Where(b => !b.isKinematic))
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);

            List<Collider2D> colliders = Components().OfType<Collider2D>().ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    bool touching = a.Overlaps(b);
                    if (touching == contacts.Contains((a, b))) continue;
                    if (touching) contacts.Add((a, b)); else contacts.Remove((a, b));
                    string message = touching ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                    a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
                }
        }
    }
}
