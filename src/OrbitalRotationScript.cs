using UnityEngine;

public class OrbitalRotationScript : MonoBehaviour {

    #region Variables
    [SerializeField]
    private Vector3     rotationAxis        = Vector3.zero;
    [SerializeField]
    private float       rotationSpeed       = 0f;
    #endregion

    #region Unity Methods
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Degrees per second around the given axis. Unlike the body controllers, this ignores the
        // game time scale.
        transform.Rotate(rotationAxis, rotationSpeed * Time.deltaTime);
    }
    #endregion
    #region Private Methods
    #endregion
}
