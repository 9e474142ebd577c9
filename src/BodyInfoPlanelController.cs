/*
 * Drives the info panel for one heavenly body. SetPanelTarget stores the body and fills the name,
 * diameter, mass and semi-major axis texts. Button handlers move the camera onto that body or
 * spawn a satellite orbiting it. Start looks up the camera controller on the main camera's parent,
 * and ChangeFocusBody depends on that lookup.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller for a pannel that has information about an object that has been clicked on in game
/// </summary>
public class BodyInfoPlanelController : MonoBehaviour {

    #region Variables
    [SerializeField]
    private HeavenlyBodyController     _targetBody = null;

    [SerializeField]
    private Text                    _bodyNameText = null;
    [SerializeField]
    private Text                    _diameterText = null;
    [SerializeField]
    private Text                    _massText = null;
    [SerializeField]
    private Text                    _semiMajorAxisText = null;


    private CameraControllerScript     _cameraController = null;

    [SerializeField]
    private GameObject  _prefabSatelite = null;

    #endregion

    #region Unity Methods

    // Start is called before the first frame update
    void Start() {
        //Find the camera scripts for changing body focus
        _cameraController = Camera.main.transform.parent.GetComponent<CameraControllerScript>();
    }

    #endregion

    #region Public Methods
    public void SetPanelTarget(HeavenlyBodyController h) {
        _targetBody = h;

        // The spawner calls this right after Instantiate, before this panel's Start has run, so
        // filling the texts cannot rely on _cameraController.
        UpdatePanelValues();
    }

    /// <summary>
    /// Update the values on the panel with new ones
    /// </summary>
    public void UpdatePanelValues() {
        if(_targetBody == null) {
            Debug.LogError("Panel does not have a target body");
            return;
        }

        _bodyNameText.text = _targetBody.name;

        string equatorialString = "Diameter: ";
        equatorialString += _targetBody.Diameter.ToString();
        equatorialString += " km";
        _diameterText.text = equatorialString;


        string massString = "Mass: ";
        massString += _targetBody.Mass.ToString();
        massString += " kg";
        _massText.text = massString;

        string semiMajorAxisString = "Semi Major Axis: ";
        semiMajorAxisString += _targetBody.SemiMajorAxis.ToString();
        semiMajorAxisString += " km";
        _semiMajorAxisText.text = semiMajorAxisString;

    }

    public void ChangeFocusBody() {
        // The camera rig's z scale acts as its zoom distance, so subtracting the current target's
        // BodyScale keeps the same gap from the surface. Example: zoom 15 around a body of scale
        // 10 leaves 5, so a new body of scale 2.5 gets 7.5. The current target must carry a
        // HeavenlyBodyController.
        float zoomDistance = _cameraController.transform.localScale.z;
        float oldBodyScale = _cameraController._cameraTarget.GetComponent<HeavenlyBodyController>().BodyScale;
        float oldBodySizeFactor = zoomDistance - oldBodyScale;

        float newBodyScale = _targetBody.BodyScale;
        float newBodySizeFactor = oldBodySizeFactor + newBodyScale;

        // Parenting the camera to the body's children orbit container makes it follow that body's
        // orbit, and zeroing localPosition centres it there.
        _cameraController.transform.parent = _targetBody.ChildrenOrbitContainer;
        _cameraController._cameraTarget = _targetBody.transform;
        _cameraController.transform.localPosition = Vector3.zero;
        _cameraController.transform.localScale = new Vector3(1,1,newBodySizeFactor);
    }

    public void CreateSatelite() {
        //Offset by 110% of the body's diameter
        float newSemiMajorAxis = _targetBody.Diameter * 1.1f;

        // The satellite's Start runs later than this, so the ParentBody and SemiMajorAxis set
        // below are in place when it first scales itself. A diameter of 12760 gives an axis of
        // 14036.
        GameObject go = Instantiate(_prefabSatelite,_targetBody.ChildrenOrbitContainer);

        go.GetComponent<ConstructableController>().ParentBody = _targetBody.transform;
        go.GetComponent<ConstructableController>().SemiMajorAxis = newSemiMajorAxis;

        Debug.Log("Create statelite at semi major axis " + newSemiMajorAxis);
    }
    #endregion
}
