using UnityEngine;

/// <summary>
/// This script's sole purpose is to point the click ray cast to the actual gameobject
/// So it has to be on an object with a sphere collider
/// </summary>
[RequireComponent(typeof(SphereCollider))]
public class ColliderPointerToConstruction : MonoBehaviour {
    /// <summary>
    /// Must be assigned in the inspector, or a click on this collider opens no panel.
    /// </summary>
    public ConstructableController _constructableReference = null;
}
