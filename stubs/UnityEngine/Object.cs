/*
 * Stand-in for Unity's engine (not Unity's code): objects, game objects, components and behaviours,
 * with only the members the scripts call. Instantiate clones a whole hierarchy with its components'
 * field values, re-pointing references inside the hierarchy at the clone; Destroy takes effect at
 * the end of the frame (Host.Frame).
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(original, null, map);
            clone.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    for (System.Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    {
                        if (type == typeof(MonoBehaviour)) continue;
                        // Every instance field is copied, private and non-serialized ones
                        // included, unlike Unity, which copies only serialized fields.
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            field.SetValue(pair.Value, CloneValue(field.GetValue(component), map));
                    }
                }
            }
            if (clone.activeSelf)
                foreach (MonoBehaviour behaviour in map.Values.OfType<MonoBehaviour>().ToList()) Host.Awake(behaviour);
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// Only a GameObject is ever destroyed here; a component passed in stays, unlike Unity,
        /// which removes that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject && !Host.doomed.Contains(gameObject)) Host.doomed.Add(gameObject);
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, original.components.Select(c => c.GetType()).ToArray());
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.SetActive(original.activeSelf);
            for (int i = 0; i < original.components.Count; i++) map[original.components[i]] = copy.components[i];
            map[original] = copy;
            copy.transform.Attach(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Transform child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out Object mapped)) return mapped;
            if (value is UnityEvent unityEvent) return unityEvent.Clone(map);
            // Arrays are not generic types, so an array field is shared by the original and the
            // clone, unlike Unity, which gives the clone its own copy.
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)System.Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CloneValue(item, map));
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name, params System.Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Host.roots.Add(this);
            foreach (System.Type type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) Attach((Component)System.Activator.CreateInstance(type));
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            return Host.Objects().FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.Objects().Where(o => o.tag == tag).ToArray();
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Host.StopCoroutines(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
