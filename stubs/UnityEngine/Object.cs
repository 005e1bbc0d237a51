// Stand-in for the Unity engine (not Unity's code): objects, components and the scene's hierarchy,
// with Awake, Instantiate and Destroy as the engine does them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        // copies the object, its components' public fields and its children; the copy has no parent
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            // Only public fields are copied, so references still point at the originals; Unity
            // also copies serialized private fields and re-points references into the copied
            // hierarchy.
            GameObject copy = source.copy(null);
            copy.name = source.name + "(Clone)";
            copy.wake();
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform transform = copy is GameObject o ? o.transform : ((Component)(Object)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Removal happens at once and OnDestroy is never sent; Unity destroys at the end of the
        /// frame and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject o)
            {
                foreach (Transform child in o.transform.children.ToList())
                {
                    Destroy(child.gameObject);
                }
                o.transform.parent?.children.Remove(o.transform);
                Engine.objects.Remove(o);
                o.components.ForEach(c => c.destroyed = true);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            active = value;
            wake();
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here; Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        // as a button's call or SendMessage with a required receiver
        public void SendMessage(string methodName)
        {
            if (components.ToList().Count(c => c.send(methodName)) == 0)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal void wake()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components.ToList().Where(c => !c.awake))
            {
                c.awake = true;
                c.send("Awake");
            }
            transform.children.ToList().ForEach(child => child.gameObject.wake());
        }

        internal GameObject copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            foreach (Component c in components)
            {
                Component cc = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType());
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    f.SetValue(cc, f.GetValue(c));
                }
                if (cc != copy.transform)
                {
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                }
            }
            transform.children.ForEach(child => child.gameObject.copy(copy.transform));
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awake;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        // calls a script's own method by name, as the engine's messages do; a script's exception is logged
        internal bool send(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (method == null || destroyed)
            {
                return method != null;
            }
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
            return true;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        private List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>
        /// What a routine yields is ignored, so each yield, WaitForSeconds included, waits one
        /// frame; Unity honours yield instructions and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }

        public void StopAllCoroutines() => coroutines.Clear();

        internal void stepCoroutines() => coroutines.RemoveAll(c => !c.MoveNext());
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        // like the engine's, a new parent keeps the world position and rotation
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Vector3 right => rotation * Vector3.right;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }
}
