// A stand-in of the Unity engine, written from this project's scripts: objects, components and the
// cloning of Instantiate. Not the engine's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public virtual string name { get; set; }

        /// <summary>Clones the object with its children under parent, keeping its local values.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent) {
            GameObject clone = Clone(original);
            clone.transform.Attach(parent);
            return clone;
        }

        /// <summary>Clones the object with its children under parent, at a world position and rotation.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
            GameObject clone = Instantiate(original, parent);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>Takes a GameObject and its children out of the scene.</summary>
        public static void Destroy(Object obj) {
            // Here the object leaves the scene at once and only a GameObject is accepted, since a
            // component fails the cast; Unity destroys after the current Update loop and can
            // destroy a single component.
            GameObject gameObject = (GameObject)obj;
            gameObject.transform.Attach(null);
            EngineLoop.Remove(gameObject);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineLoop.Scene.SelectMany(g => g.components).OfType<T>().ToArray();

        private static GameObject Clone(GameObject original) {
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(original, map);
            clone.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map) {
                if (pair.Key is Component from && !(from is Transform)) {
                    CopySerializedFields(from, (Component)pair.Value, map);
                }
            }
            return clone;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map) {
            var clone = new GameObject(original.name);
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localRotation = original.transform.localRotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform))) {
                map[component] = clone.Attach(component.GetType());
            }
            foreach (Transform child in original.transform.children) {
                CloneTree(child.gameObject, map).transform.Attach(clone.transform);
            }
            return clone;
        }

        // Copies what the engine serializes, public and [SerializeField] fields, pointing references
        // to objects inside the original at their clones.
        private static void CopySerializedFields(Component from, Component to, Dictionary<Object, Object> map) {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) {
                        continue;
                    }
                    object value = field.GetValue(from);
                    if (value is Object reference && map.TryGetValue(reference, out Object cloned)) {
                        value = cloned;
                    }
                    // Values are copied as they are, so a list or array field is shared by
                    // original and clone, whereas Unity's serializer gives the clone its own copy.
                    field.SetValue(to, value);
                }
            }
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool live;

        public GameObject(string name) {
            this.name = name;
            transform = (Transform)Attach(typeof(Transform));
            EngineLoop.Add(this);
        }

        public Transform transform { get; }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type) {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>()) {
                if (!components.Any(required.type.IsInstanceOfType)) {
                    AddComponent(required.type);
                }
            }
            return Attach(type);
        }

        internal Component Attach(Type type) {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;
    }
}
