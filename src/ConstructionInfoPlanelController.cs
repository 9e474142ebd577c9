/*
 * Shows a construction's name, diameter, mass and semi-major axis on a panel and lets UI buttons
 * change its orbit size. SetPanelTarget stores the target and fills the texts at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller for a pannel that has information about an object that has been clicked on in game
/// </summary>
public class ConstructionInfoPlanelController : MonoBehaviour {

    #region Variables
    [SerializeField]
    private ConstructableController     _target = null;

    [SerializeField]
    private Text                    _bodyNameText = null;
    [SerializeField]
    private Text                    _diameterText = null;
    [SerializeField]
    private Text                    _massText = null;
    [SerializeField]
    private Text                    _semiMajorAxisText = null;
    #endregion

    #region Public Methods
    public void SetPanelTarget(ConstructableController c) {
        _target = c;

        UpdatePanelValues();
    }

    /// <summary>
    /// Update the values on the panel with new ones
    /// </summary>
    public void UpdatePanelValues() {
        // Returning early leaves the texts as they were in the prefab.
        if (_target == null) {
            Debug.LogError("Panel does not have a target");
            return;
        }

        // This uses the GameObject's name rather than a stored field.
        _bodyNameText.text = _target.name;

        string equatorialString = "Diameter: ";
        equatorialString += _target.Diameter.ToString();
        equatorialString += " km";
        _diameterText.text = equatorialString;


        string massString = "Mass: ";
        massString += _target.Mass.ToString();
        massString += " kg";
        _massText.text = massString;

        string semiMajorAxisString = "Semi Major Axis: ";
        semiMajorAxisString += _target.SemiMajorAxis.ToString();
        semiMajorAxisString += " km";
        _semiMajorAxisText.text = semiMajorAxisString;

    }

    public void ChangeFocusBody() {
        Debug.Log("Change body focus to " + _target.name);
    }

    /// <summary>
    /// Multiplies the semi-major axis, so a factor of 1.1 on 14036 gives about 15440. The
    /// construction only moves if its ScaleSystem runs every frame, and the panel texts are not
    /// refreshed here.
    /// </summary>
    public void AlterOrbit(float f) {
        _target.SemiMajorAxis = _target.SemiMajorAxis * f;
    }
    #endregion
}
