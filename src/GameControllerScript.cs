using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Put global vaariables here, like time scale
/// affects the speed of objects orbits and rotations
/// </summary>
public class GameControllerScript : MonoBehaviour {

    #region Variables
    [SerializeField]
    private Slider          _timeScaleSlider        = null;

    /// <summary>
    /// Inspector edits are limited to 0.1 to 100, and the slider, read as a fraction of the maximum, gives the same range.
    /// </summary>
    [Range(0.1f,100f)]
    [SerializeField]
    private float           _timeScale              = 1f;
    private float           timeScaleMin            = 0.1f;
    private float           timeScaleMax            = 100f;

    //Each of these sizes are a simple scalar that will affect only that variable

    [Range(0.1f,10f)]
    [SerializeField]
    private float           _solarCenterScale         = 1f;
    [Range(0.1f,10f)]
    [SerializeField]
    private float           _solarSizeScale         = 1f;
    [Range(0.1f, 10f)]
    [SerializeField]
    private float            _solarDistanceScale     = 1f;

    [Range(0.1f, 10f)]
    [SerializeField]
    private float            _moonDistanceScale      = 1f;

    /// <summary>
    /// 0 keeps true relative planet sizes. 1 draws every planet at the Earth reference size.
    /// </summary>
    [Range(0f, 1f)]
    [SerializeField]
    private float            _planetNormalization    = 0f;

    #region Properties
    /// <summary>
    /// The setter does not clamp, so a value set in code can fall outside the slider's range.
    /// </summary>
    public float TimeScale { get => _timeScale; set => _timeScale = value; }
    public float SolarCenterScale { get => _solarCenterScale; set => _solarCenterScale = value; }
    public float SolarSizeScale { get => _solarSizeScale; set => _solarSizeScale = value; }
    public float SolarDistanceScale { get => _solarDistanceScale; set => _solarDistanceScale = value; }
    public float MoonDistanceScale { get => _moonDistanceScale; set => _moonDistanceScale = value; }
    public float PlanetNormalization { get => _planetNormalization; set => _planetNormalization = value; }
    #endregion
    #endregion

    #region Public Methods
    //UI Call function
    public void SetTimeScale() {
        // The slider is read as a fraction of the maximum, so 0.5 gives 50. The clamp keeps 0 from
        // stopping time by raising it to 0.1.
        float newValue = _timeScaleSlider.value * timeScaleMax;
        newValue = Mathf.Clamp(newValue, timeScaleMin, timeScaleMax);

        _timeScale = newValue;
    }

    #endregion
    #region Private Methods
    #endregion
}
