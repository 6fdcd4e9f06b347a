// Stand-in for the Unity engine: the host's part, for which Unity has no API. A host (the example or a
// test) lays objects out in code, presses keys, sets serialized fields and steps frames here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of one frame, which is also one physics step.</summary>
        public const float StepSeconds = 0.02f;

        /// <summary>The button that has focus.</summary>
        public static Button focused;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<(Object target, double due)> timedDestroys = new List<(Object, double)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static double clock;

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public double due;
            public bool done;
        }

        /// <summary>Starts again from a fresh engine with no scene.</summary>
        public static void Reset()
        {
            objects.Clear();
            pendingDestroys.Clear();
            timedDestroys.Clear();
            routines.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            Time.timeScale = 1;
            clock = 0;
            focused = null;
            quit = false;
            Random.source = new System.Random();
            SceneManager.Reset();
        }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
            Input.up.Add(key);
        }

        /// <summary>Presses a key for one frame, then releases it for one.</summary>
        public static void Tap(KeyCode key)
        {
            Press(key);
            Step();
            Release(key);
            Step();
        }

        /// <summary>Sets a field by name, private ones included, as the inspector does.</summary>
        public static void Set(Object target, string field, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info == null) continue;
                info.SetValue(target, value);
                return;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>Runs frames: Start, FixedUpdate (unless paused), Update, coroutines, audio, destroys, scene load.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                EndOfFrame();
                clock += Time.deltaTime;
                var waiting = routines.FindAll(r => !r.done);
                var behaviours = new List<MonoBehaviour>();
                foreach (var gameObject in objects.FindAll(o => o.activeInHierarchy))
                {
                    foreach (var component in gameObject.components)
                    {
                        if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
                    }
                }
                foreach (var behaviour in behaviours)
                {
                    if (behaviour.started) continue;
                    behaviour.started = true;
                    // Only Start, FixedUpdate and Update are called here. Unity also calls Awake
                    // and OnEnable before Start, which this loop never does.
                    TryCall(behaviour, "Start", null, out _);
                }
                if (Time.timeScale > 0)
                {
                    // FixedUpdate runs once per frame here, whereas Unity runs it zero or more
                    // times per frame to keep a fixed physics rate.
                    foreach (var behaviour in behaviours) TryCall(behaviour, "FixedUpdate", null, out _);
                }
                foreach (var behaviour in behaviours) TryCall(behaviour, "Update", null, out _);
                foreach (var routine in waiting)
                {
                    if (!routine.done && routine.owner && clock >= routine.due - 1e-6) Advance(routine);
                }
                routines.RemoveAll(r => r.done || !r.owner);
                foreach (var gameObject in objects)
                {
                    foreach (var component in gameObject.components)
                    {
                        (component as AudioSource)?.Advance(StepSeconds);
                    }
                }
                foreach (var timed in timedDestroys.FindAll(t => clock >= t.due - 1e-6))
                {
                    timedDestroys.Remove(timed);
                    Object.Destroy(timed.target);
                }
                EndOfFrame();
                Input.down.Clear();
                Input.up.Clear();
            }
        }

        /// <summary>
        /// Removes what was destroyed and loads a pending scene; a frame starts with it too, since
        /// what the host did between frames belongs to the frame before.
        /// </summary>
        static void EndOfFrame()
        {
            foreach (var target in pendingDestroys.ToArray()) Remove(target);
            pendingDestroys.Clear();
            if (SceneManager.pending == null) return;
            foreach (var gameObject in objects.FindAll(o => o.transform.parent == null && !o.keptOnLoad)) Remove(gameObject);
            SceneManager.Load();
        }

        internal static void Advance(Routine routine)
        {
            if (routine.steps.MoveNext())
            {
                // Any yielded value other than WaitForSeconds resumes on the next frame. A yielded
                // nested coroutine is therefore not waited for, unlike in Unity.
                routine.due = clock + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
            }
            else
            {
                routine.done = true;
            }
        }

        static void Remove(Object target)
        {
            if (target.destroyed) return;
            target.destroyed = true;
            if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)target;
            foreach (var child in gameObject.transform.children.ToArray()) Remove(child.gameObject);
            foreach (var part in gameObject.components) part.destroyed = true;
            gameObject.transform.SetParent(null);
            objects.Remove(gameObject);
        }

        internal static object Call(Object target, string method)
        {
            if (!TryCall(target, method, null, out object result)) throw new MissingMethodException(target.GetType().Name, method);
            return result;
        }

        /// <summary>Calls a method by name, private ones included, with the value if it takes one.</summary>
        internal static bool TryCall(Object target, string method, object value, out object result)
        {
            result = null;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo info in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (info.Name != method || info.GetParameters().Length > 1) continue;
                    try
                    {
                        result = info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { value });
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
