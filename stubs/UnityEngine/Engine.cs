// Stand-in for the Unity engine: the frame loop that the host calls, with messages, physics and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();

        public static void Step(float deltaTime)
        {
            // Unity calls Awake as soon as a script is added to an active object; here it waits
            // for the next step, together with Start.
            foreach (MonoBehaviour script in Scripts(s => !s.awoken))
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            foreach (MonoBehaviour script in Scripts(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            // Unity runs FixedUpdate and physics on their own fixed timestep before Update. This
            // stub calls Update, then FixedUpdate once, then physics and LateUpdate, once per
            // step.
            Call("Update");
            Call("FixedUpdate");
            Physics(deltaTime);
            Call("LateUpdate");
            // Unity resumes coroutines after Update and before LateUpdate; here they resume last,
            // after LateUpdate.
            foreach (Routine routine in routines.ToList())
            {
                routine.wait -= deltaTime;
                if (routine.wait <= 0)
                {
                    Resume(routine);
                }
            }
            Input.keysDown.Clear();
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            if (!routine.owner || !routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.steps.Current is WaitForSeconds w ? w.seconds : 0;
        }

        // Les objets les plus récents passent en premier
        static List<MonoBehaviour> Scripts(System.Func<MonoBehaviour, bool> which)
        {
            return Enumerable.Reverse(GameObject.scene).Where(o => o.active)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(which).ToList();
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour script in Scripts(s => s.started && s.enabled))
            {
                if (script.gameObject.active)
                {
                    Send(script, message);
                }
            }
        }

        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && !script.destroyed)
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
        }

        static void SendToObject(Component target, string message, object arg)
        {
            foreach (MonoBehaviour script in target.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, message, arg);
            }
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            return System.Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && System.Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
        }

        static void Physics(float deltaTime)
        {
            List<BoxCollider2D> boxes = GameObject.scene.Where(o => o.active).SelectMany(o => o.components.OfType<BoxCollider2D>()).ToList();
            var newContacts = new HashSet<(Collider2D, Collider2D)>();
            var newOverlaps = new HashSet<(Collider2D, Collider2D)>();
            foreach (BoxCollider2D box in boxes.Where(b => b.GetComponent<Rigidbody2D>() != null).ToList())
            {
                Rigidbody2D body = box.GetComponent<Rigidbody2D>();
                Vector3 before = body.transform.position;
                body.transform.position = before + new Vector3(body.velocity.x, body.velocity.y, 0) * deltaTime;
                List<BoxCollider2D> touched = boxes.Where(o => o.gameObject != body.gameObject && o.enabled && box.enabled && Overlap(box, o)).ToList();
                List<BoxCollider2D> walls = touched.Where(o => !o.isTrigger && !box.isTrigger).ToList();
                if (walls.Count > 0)
                {
                    body.transform.position = before;
                    touched = touched.Where(o => Overlap(box, o)).ToList();
                }
                foreach (BoxCollider2D wall in walls)
                {
                    newContacts.Add((box, wall));
                    if (!contacts.Contains((box, wall)))
                    {
                        // Unity sends collision and trigger messages to both objects. This stub
                        // sends them only to the touched object, and it sends no
                        // OnCollisionExit2D.
                        SendToObject(wall, "OnCollisionEnter2D", new Collision2D { transform = body.transform });
                    }
                }
                foreach (BoxCollider2D trigger in touched.Except(walls))
                {
                    newOverlaps.Add((box, trigger));
                    if (!overlaps.Contains((box, trigger)))
                    {
                        SendToObject(trigger, "OnTriggerEnter2D", box);
                    }
                }
            }
            foreach ((Collider2D box, Collider2D trigger) in overlaps.Except(newOverlaps))
            {
                if (trigger && box)
                {
                    SendToObject(trigger, "OnTriggerExit2D", box);
                }
            }
            contacts = newContacts;
            overlaps = newOverlaps;
        }
    }
}
