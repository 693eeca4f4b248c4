// Stands in for Unity, which these machines lack: the little of the engine's own work that runs a
// scene. It keeps the scene's objects and runs frames: Awake and Start once, then Update, of the
// behaviours of active objects, and the coroutines whose wait has passed. A click holds the left
// button down for one frame and sends OnMouseDown to the object whose collider is under it. Set
// fills a serialized field as a scene file would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const float frameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();

        class Routine
        {
            public IEnumerator steps;
            public float resumeAt;
            public int frame;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        /// <summary>
        /// Empties the scene and sets the clock and the mouse back, before a scene is built.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            frame = 0;
            Time.time = 0;
            Input.mousePosition = Vector3.zero;
            Input.buttonDown = false;
        }

        internal static List<T> Active<T>() where T : Component =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

        public static void Frame()
        {
            frame++;
            Time.deltaTime = frameTime;
            Time.time += frameTime;

            List<MonoBehaviour> behaviours = Active<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }

            if (Input.buttonDown && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit,
                float.MaxValue, ~LayerMask.GetMask("Ignore Raycast")))
            {
                foreach (MonoBehaviour behaviour in hit.collider.gameObject.components.OfType<MonoBehaviour>())
                {
                    Send(behaviour, "OnMouseDown");
                }
            }

            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeSelf))
            {
                Send(behaviour, "Update");
            }

            foreach (Routine routine in routines.ToList())
            {
                if (routine.frame < frame && Time.time >= routine.resumeAt)
                {
                    Step(routine);
                }
            }

            Input.buttonDown = false;
        }

        /// <summary>
        /// Runs frames for the given seconds of game time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime); i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// A left click at a screen point, played as one frame.
        /// </summary>
        public static void Click(float x, float y)
        {
            MoveMouse(x, y);
            Input.buttonDown = true;
            Frame();
        }

        public static void MoveMouse(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y);
        }

        internal static void StartCoroutine(IEnumerator steps)
        {
            Routine routine = new Routine { steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            routine.resumeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// Sets a public or [SerializeField] field of the component, as the scene file would.
        /// </summary>
        public static T Set<T>(this T component, string field, object value) where T : Component
        {
            FieldInfo info = component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null || !info.IsPublic && info.GetCustomAttribute<SerializeField>() == null)
            {
                throw new ArgumentException(component.GetType().Name + " has no serialized field " + field);
            }
            info.SetValue(component, value);
            return component;
        }
    }
}
