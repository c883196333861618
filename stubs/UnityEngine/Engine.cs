// Stand-in for the Unity engine: the player loop that the example host runs a frame at a time, the
// scene's root objects, messages found by name, deferred destroys, Instantiate's copy and a plain
// 2D physics step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The root objects of the loaded scene.
        /// </summary>
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new();
        internal static float time;
        internal static bool mouseDown;
        static HashSet<(Collider2D, Collider2D)> contacts = new();

        /// <summary>
        /// Presses the mouse button for the next frame.
        /// </summary>
        public static void PressMouse() => mouseDown = true;

        /// <summary>
        /// Runs the frames of that many seconds.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.frame); i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: Start for new behaviours, one physics step, Update, due Invokes, deferred destroys
        /// and the scene load.
        /// </summary>
        public static void Frame()
        {
            time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in All<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Step();
            foreach (MonoBehaviour behaviour in All<MonoBehaviour>().Where(b => b.started))
            {
                if (behaviour.gameObject.activeInHierarchy) Send(behaviour, "Update");
            }
            foreach (var call in invokes.Where(call => call.time <= time).ToList())
            {
                invokes.Remove(call);
                if (call.behaviour) Send(call.behaviour, call.method);
            }
            mouseDown = false;
            foreach (Object obj in destroyQueue.ToList()) Kill(obj);
            destroyQueue.Clear();
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>
        /// The active objects from go down, depth first.
        /// </summary>
        internal static IEnumerable<GameObject> Walk(GameObject go) => !go.activeSelf ? Enumerable.Empty<GameObject>() :
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(child => Walk(child.gameObject)));

        /// <summary>
        /// The components of type T on the active objects from go down.
        /// </summary>
        internal static IEnumerable<T> Components<T>(GameObject go) => Walk(go).SelectMany(g => g.components.OfType<T>());

        static List<T> All<T>() => roots.ToList().SelectMany(Components<T>).ToList();

        /// <summary>
        /// Awake for the behaviours of an active object and its children that have not had it.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>(go).Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        internal static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }

        static void SendAll(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, argument);
        }

        internal static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                if (go.transform.parent is null) roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
                go.components.ForEach(component => component.destroyed = true);
                go.transform.children.ToList().ForEach(child => Kill(child.gameObject));
            }
        }

        /// <summary>
        /// Copies the hierarchy with its components' public fields; references inside the copy point at
        /// the copy. The copy is a root of the scene and its behaviours are woken.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            foreach (var (from, to) in map)
            {
                foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    object value = field.GetValue(from);
                    field.SetValue(to, value is Object obj && map.TryGetValue(obj, out Object inCopy) ? inCopy : value);
                }
            }
            copy.name = original.name + "(Clone)";
            Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1)) map[component] = copy.Add(component.GetType());
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static readonly Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>
        /// One physics step. Free Dynamic bodies fall, then hinged ones are held; a move that would push a body's solid box into another
        /// solid box is not made (the body comes to rest against it) and the two touch. Boxes that start
        /// to overlap or touch get OnTriggerEnter2D where either is a trigger, else OnCollisionEnter2D.
        /// </summary>
        static void Step()
        {
            float dt = Time.deltaTime;
            if (dt == 0) return;
            List<BoxCollider2D> boxes = All<BoxCollider2D>();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            List<Rigidbody2D> bodies = All<Rigidbody2D>().Where(b => b.bodyType == RigidbodyType2D.Dynamic).ToList();
            foreach (Rigidbody2D body in bodies.Where(b => !Held(b)))
            {
                body.velocity += gravity * body.gravityScale * dt;
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                var solid = boxes.Where(box => own && !own.isTrigger && box != own && !box.isTrigger);
                var before = solid.Where(box => Overlap(own, box)).ToList();
                Vector3 from = body.transform.position;
                body.transform.position = from + (Vector3)(body.velocity * dt);
                var hits = solid.Where(box => !before.Contains(box) && Overlap(own, box)).ToList();
                if (hits.Count == 0) continue;
                float half = own.Half().y, y = from.y;
                if (body.velocity.y < 0) y = hits.Max(box => box.transform.position.y + box.Half().y) + half;
                if (body.velocity.y > 0) y = hits.Min(box => box.transform.position.y - box.Half().y) - half;
                body.transform.position = new Vector3(from.x, y, from.z);
                body.velocity = Vector2.zero;
                hits.ForEach(box => touching.Add(Pair(own, box)));
            }
            bodies.Where(Held).ToList().ForEach(Hold);
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (Overlap(boxes[i], boxes[j])) touching.Add(Pair(boxes[i], boxes[j]));
                }
            }
            foreach (var (a, b) in touching.Where(pair => !contacts.Contains(pair)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    SendAll(a.gameObject, "OnTriggerEnter2D", b);
                    SendAll(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
            contacts = touching;
        }

        static bool Held(Rigidbody2D body) => body.GetComponent<HingeJoint2D>() is HingeJoint2D hinge && hinge.connectedBody;

        /// <summary>
        /// Holds a hinged body at its connected body's position plus connectedAnchor times that body's
        /// lossy scale, after the free bodies have moved and the connected body is itself held.
        /// </summary>
        static void Hold(Rigidbody2D body)
        {
            HingeJoint2D hinge = body.GetComponent<HingeJoint2D>();
            Transform held = hinge.connectedBody.transform;
            if (Held(hinge.connectedBody)) Hold(hinge.connectedBody);
            body.transform.position = held.position + (Vector3)Vector2.Scale(hinge.connectedAnchor, held.lossyScale);
            body.velocity = Vector2.zero;
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.id < b.id ? (a, b) : (b, a);

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 distance = a.transform.position - b.transform.position;
            Vector2 reach = a.Half() + b.Half();
            return Math.Abs(distance.x) < reach.x - 1e-4f && Math.Abs(distance.y) < reach.y - 1e-4f;
        }
    }
}
