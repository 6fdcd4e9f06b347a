// Stand-in for the Unity engine: Object, Component and MonoBehaviour with the members src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool keptOnLoad;

        public virtual string name { get; set; }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists.destroyed;
        }

        // Like Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        public static void Destroy(Object obj)
        {
            if (obj) Engine.pendingDestroys.Add(obj);
        }

        public static void Destroy(Object obj, float seconds)
        {
            if (obj) Engine.timedDestroys.Add((obj, Engine.clock + seconds));
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            // Passing a component marks only the component here, and scene loads check the
            // GameObject's flag, so it has no effect. Unity applies it to the component's
            // GameObject.
            obj.keptOnLoad = true;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            // Unity keeps the clone of an inactive original inactive; here every copy is
            // activated.
            copy.SetActive(true);
            copy.transform.position = position;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(string methodName)
        {
            var routine = new Engine.Routine
            {
                owner = this,
                name = methodName,
                steps = (IEnumerator)Engine.Call(this, methodName)
            };
            Engine.routines.Add(routine);
            Engine.Advance(routine);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var routine in Engine.routines)
            {
                if (routine.owner == this && routine.name == methodName) routine.done = true;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
