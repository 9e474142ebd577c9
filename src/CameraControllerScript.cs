using UnityEngine;

/// <summary>
/// Orbits the rig by rotation and zooms it by stretching its local z scale, which pushes the child
/// camera outward.
/// </summary>
public class CameraControllerScript : MonoBehaviour {

    #region Variables
    /// <summary>
    /// Target Transform that the Camera has locked onto
    /// This is always the camera's parent
    /// </summary>
    [SerializeField]
    public Transform _cameraTarget     = null;
    [SerializeField]
    private Transform cameraOrbit       = null;

    [Header("Zoom")]
    [SerializeField]
    private bool    invertZoom          = true;
    [SerializeField]
    private float   zoomCloseLimit      = 0.5f;
    [SerializeField]
    private float   zoomFarLimit        = 10f;
    [SerializeField]
    private float   zoomSpeed           = 2.5f;


    [Header("Rotation")]
    [SerializeField]
    private bool    invertHorizontalRotation = false;
    [SerializeField]
    private bool    invertVerticalRotation  = false;

    [SerializeField]
    private float   verticalRotationTopLimit    = 80f;
    [SerializeField]
    private float   verticalRotationBottomLimit = 270f;

    [SerializeField]
    private float   rotationSpeed      = 2.5f;
    #endregion

    #region Unity Methods

    // Start is called before the first frame update
    void Start() {
        // This overwrites any inspector value, so the script always rotates its own transform.
        cameraOrbit = transform;
    }

    // Update is called once per frame
    void Update() {
        Rotation();
        CheckCameraZoom();
    }

    #endregion

    #region Private Methods
    private void Rotation() {
        if(Input.GetMouseButton(0)) {
            float xRot = rotationSpeed * Input.GetAxis("Mouse X");
            float yRot = rotationSpeed * Input.GetAxis("Mouse Y");

            //Invert rotation if desired
            if (invertVerticalRotation) {
                yRot = -yRot;
            }

            //Check for vertical rotation limits
            if(cameraOrbit.eulerAngles.x > 0f && cameraOrbit.eulerAngles.x < 180f && cameraOrbit.eulerAngles.x - yRot >= verticalRotationTopLimit) {
                yRot = 0f;
            }

            if (cameraOrbit.eulerAngles.x > 180f && cameraOrbit.eulerAngles.x < 360f && cameraOrbit.eulerAngles.x - yRot <= verticalRotationBottomLimit) {
                yRot = 0f;
            }

            if(invertHorizontalRotation) {
                xRot = -xRot;
            }

            cameraOrbit.eulerAngles = new Vector3(cameraOrbit.eulerAngles.x - yRot, cameraOrbit.eulerAngles.y + xRot, cameraOrbit.eulerAngles.z);
        }
    }


    /// <summary>
    /// Check for mouse wheel movement and change the zoom level of the camera
    /// </summary>
    private void CheckCameraZoom() {
        float zoomIn = Input.GetAxis("Mouse ScrollWheel");

        if (zoomIn != 0) {
            // With invertZoom on, scrolling up grows the z scale and moves the camera away.
            float newZ = (invertZoom) ? transform.localScale.z + (zoomIn * zoomSpeed) : transform.localScale.z - (zoomIn * zoomSpeed);
            // Example: at 10 with zoomSpeed 2.5, scrolling 0.1 gives 10.25, which is clamped back
            // to 10.
            newZ = Mathf.Clamp(newZ, zoomCloseLimit, zoomFarLimit);
            transform.localScale = new Vector3(1, 1, newZ);
        }
    }

    #endregion
}
