// A stand-in of the Unity engine, written from this project's scripts: the frame loop, time, input,
// the console log, the screen and the inspector attributes. Not the engine's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// The engine's side that the host calls: the objects of the open scene and the frame loop.
    /// </summary>
    public static class EngineLoop {
        private static readonly List<GameObject> _scene = new List<GameObject>();

        internal static IEnumerable<GameObject> Scene => _scene;

        /// <summary>Empties the scene before a new one is built.</summary>
        public static void NewScene() => _scene.Clear();

        /// <summary>Makes a built object and its children a prefab: out of the scene until instantiated.</summary>
        public static void Prefab(GameObject root) => Remove(root);

        /// <summary>
        /// One frame: Start on each live behaviour that has not started yet, then Update on every live
        /// behaviour; then the frame's input is cleared.
        /// </summary>
        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.live && !b.started)) {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.live)) {
                Call(behaviour, "Update");
            }
            Input.EndFrame();
        }

        internal static void Add(GameObject gameObject) {
            gameObject.live = true;
            _scene.Add(gameObject);
        }

        internal static void Remove(GameObject gameObject) {
            gameObject.live = false;
            _scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children) {
                Remove(child.gameObject);
            }
        }

        private static void Call(MonoBehaviour behaviour, string message) {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Screen {
        public static int width => 800;
        public static int height => 600;
    }

    /// <summary>
    /// The mouse as the host sets it. Buttons and axes hold for one frame; the position stays.
    /// </summary>
    public static class Input {
        public static Vector3 mousePosition { get; set; }
        public static bool leftButtonHeld, leftButtonReleased;
        public static float mouseX, mouseY, scrollWheel;

        public static bool GetMouseButton(int button) => button == 0 && leftButtonHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && leftButtonReleased;

        public static float GetAxis(string axisName) => axisName switch {
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            "Mouse ScrollWheel" => scrollWheel,
            _ => throw new ArgumentException("Input axis " + axisName + " is not set up"),
        };

        internal static void EndFrame() {
            leftButtonHeld = leftButtonReleased = false;
            mouseX = mouseY = scrollWheel = 0f;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        public readonly Type type;

        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }
}
