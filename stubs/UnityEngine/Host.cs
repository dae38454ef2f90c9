// Stand-in for Unity's player loop: the frame that Unity runs, which a host program calls here with
// its time step, with the pointer, keys, trigger messages and scene loads that go with it. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // Called with the level index (or -1 and the scene's name) once the old scene has ended.
        public static Action<int, string> loader;
        internal static bool pendingLoad;
        static bool pressPending, releasePending;
        static GameObject held;
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        // Ends the scene: every object goes, with its coroutines, timers and tweens.
        public static void Clear()
        {
            foreach (GameObject g in GameObject.all.ToList()) Object.Destroy(g);
            Scheduler.routines.Clear();
            Scheduler.timers.Clear();
            touching.Clear();
            held = null;
            pressPending = releasePending = false;
        }

        public static void Press(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            pressPending = true;
        }

        public static void Move(Vector3 screenPoint) { Input.mousePosition = screenPoint; }

        public static void Release() { releasePending = true; }

        public static void KeyDown(KeyCode key) { Input.keysDown.Add(key); }

        public static void Run(float seconds, float dt = 1 / 60f)
        {
            for (float t = 0; t < seconds; t += dt) Frame(dt);
        }

        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Scheduler.frame++;
            foreach (Behaviour b in Behaviours().Where(b => !b.started && b.Live))
            {
                b.started = true;
                if (b is MonoBehaviour m && !m.destroyed) Messages.Send(m, "Start");
            }
            Pointer();
            foreach (MonoBehaviour b in Behaviours().OfType<MonoBehaviour>().Where(b => b.started))
                if (b.Live) Messages.Send(b, "Update");
            Scheduler.Run();
            // Unity sends trigger messages in its physics step before Update, and only when a
            // Rigidbody is involved. Here they come after Update and coroutines, for any two
            // enabled box colliders on different objects where one is a trigger and they overlap
            // in x and y, with z and scale ignored.
            Triggers();
            Input.keysDown.Clear();
            if (pendingLoad)
            {
                pendingLoad = false;
                Clear();
                loader?.Invoke(Application.loadedLevel, Application.loadedLevelName);
            }
        }

        static List<Behaviour> Behaviours()
        {
            return GameObject.all.SelectMany(g => g.components).OfType<Behaviour>().ToList();
        }

        static void Pointer()
        {
            if (pressPending)
            {
                Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Unity picks the OnMouseDown object by a physics raycast. Here it is the enabled
                // box collider whose x and y span holds the point, lowest z first, then highest
                // sortingOrder.
                held = Colliders().OfType<BoxCollider>().Where(c => c.Contains(p.x, p.y))
                    .OrderBy(c => c.transform.position.z)
                    .ThenByDescending(c => c.GetComponent<SpriteRenderer>()?.sortingOrder ?? 0)
                    .Select(c => c.gameObject).FirstOrDefault();
                ToHeld("OnMouseDown");
            }
            else if (!releasePending) ToHeld("OnMouseDrag");
            if (releasePending)
            {
                ToHeld("OnMouseUp");
                held = null;
            }
            pressPending = releasePending = false;
        }

        static void ToHeld(string message)
        {
            if (held == null) return;
            foreach (MonoBehaviour b in held.components.OfType<MonoBehaviour>().ToList())
                if (b.Live) Messages.Send(b, message);
        }

        static IEnumerable<Collider> Colliders()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
        }

        static void Triggers()
        {
            List<BoxCollider> boxes = Colliders().OfType<BoxCollider>().ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].gameObject != boxes[j].gameObject && boxes[i].Overlaps(boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            foreach (var pair in now)
            {
                if (!touching.Contains(pair)) Both(pair, "OnTriggerEnter");
                Both(pair, "OnTriggerStay");
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Both(pair, "OnTriggerExit");
            touching = now;
        }

        static void Both((BoxCollider a, BoxCollider b) pair, string message)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                if (!self.gameObject.destroyed)
                    foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (!m.destroyed) Messages.Send(m, message, other);
        }
    }

    // Calls a script's message by name, public or private, up its base classes, with no parameter or one.
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> found = new Dictionary<(Type, string), MethodInfo>();

        public static void Send(MonoBehaviour target, string name, object value = null)
        {
            Type type = target.GetType();
            if (!found.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                found[(type, name)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    // Coroutines and Invoke timers.
    static class Scheduler
    {
        public class Routine { public MonoBehaviour owner; public IEnumerator body; public float at; public int frame; }
        public class Timer { public MonoBehaviour owner; public string method; public float at; }

        public static readonly List<Routine> routines = new List<Routine>();
        public static readonly List<Timer> timers = new List<Timer>();
        public static int frame;

        public static void Start(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame + 1;
            // Only WaitForSeconds delays a coroutine here; anything else it yields, a nested
            // IEnumerator included, resumes it next frame, whereas Unity runs a yielded
            // IEnumerator to its end first.
            r.at = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
        }

        public static void Run()
        {
            routines.RemoveAll(r => r.owner == null);
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && frame >= r.frame && Time.time >= r.at - 1e-4f) Step(r);
            timers.RemoveAll(t => t.owner == null);
            foreach (Timer t in timers.Where(t => Time.time >= t.at - 1e-4f).ToList())
            {
                timers.Remove(t);
                Messages.Send(t.owner, t.method);
            }
        }
    }
}
