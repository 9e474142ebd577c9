// A stand-in of the Unity engine, written from this project's scripts: the transform hierarchy.
// Not the engine's code.
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// Derives world position, rotation and scale by walking the parent chain from local values;
    /// Attach keeps each parent's children list in step.
    /// </summary>
    public class Transform : Component {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent {
            get => _parent;
            // Unlike Unity, which also changes localScale to keep the world scale, this stub keeps
            // localScale, so world scale follows the new parent.
            set {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Attach(value);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public int childCount => children.Count;

        public Vector3 position {
            get => TransformPoint(Vector3.zero);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        internal Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        /// <summary>Turns by angle degrees around an axis in local space.</summary>
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        /// <summary>Turns by Euler angles in local space.</summary>
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);

        internal void Attach(Transform newParent) {
            _parent?.children.Remove(this);
            _parent = newParent;
            _parent?.children.Add(this);
        }

        internal Vector3 TransformPoint(Vector3 point) {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return _parent == null ? inParent : _parent.TransformPoint(inParent);
        }

        private Vector3 InverseTransformPoint(Vector3 point) {
            Vector3 local = Quaternion.Inverse(localRotation) * ((_parent == null ? point : _parent.InverseTransformPoint(point)) - localPosition);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }
    }
}
