// A stand-in of the Unity engine, written from this project's scripts: the perspective camera and
// ray casts against sphere colliders. Not the engine's code.
using System;

namespace UnityEngine {
    public class Camera : Behaviour {
        /// <summary>The vertical field of view in degrees.</summary>
        public float fieldOfView = 60f;

        public static Camera main => Object.FindObjectOfType<Camera>();

        private float ViewSlope => (float)Math.Tan(fieldOfView * Math.PI / 360.0);

        /// <summary>The ray from the camera through a screen point (pixels, origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 pos) {
            float halfHeight = Screen.height / 2f;
            var direction = new Vector3((pos.x - Screen.width / 2f) / halfHeight * ViewSlope, (pos.y - halfHeight) / halfHeight * ViewSlope, 1f);
            direction.Normalize();
            return new Ray(transform.position, transform.rotation * direction);
        }

        /// <summary>The screen point of a world position; z is its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 view = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = Screen.height / 2f;
            return new Vector3(Screen.width / 2f + view.x / view.z / ViewSlope * halfHeight, halfHeight + view.y / view.z / ViewSlope * halfHeight, view.z);
        }
    }

    public struct Ray {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit {
        public Collider collider;
    }

    public class Collider : Component {
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;
    }

    public static class Physics {
        /// <summary>The nearest live sphere collider that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (SphereCollider sphere in Object.FindObjectsOfType<SphereCollider>()) {
                Vector3 scale = sphere.transform.lossyScale;
                float radius = sphere.radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
                Vector3 toOrigin = ray.origin - sphere.transform.position;
                float along = Vector3.Dot(toOrigin, ray.direction);
                float discriminant = along * along - Vector3.Dot(toOrigin, toOrigin) + radius * radius;
                if (discriminant < 0f) {
                    continue;
                }
                float distance = -along - Mathf.Sqrt(discriminant);
                if (distance >= 0f && distance <= nearest) {
                    nearest = distance;
                    hitInfo.collider = sphere;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
