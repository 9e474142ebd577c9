/*
 * Places a construction, such as a satellite, in orbit around a parent heavenly body and moves it
 * each frame. Start finds the GameControllerScript and the parent's HeavenlyBodyController. It
 * then calls ScaleSystem, which derives orbital speed from the parent's mass and sets the body
 * container's distance from the parent's diameter and display scale. Each frame it can rescale,
 * then measures the distance from the parent. It then rotates the orbit container by an angle that
 * shrinks with that distance and grows with the global time scale.
 */
using UnityEngine;

/// <summary>
/// Controller for constructable objects, like a space station or a satelite
/// These constructions are ultimately mass orbiting another body
/// </summary>
public class ConstructableController : MonoBehaviour {
    /// <summary>
    /// When false, ScaleSystem runs only in Start, so a semi-major axis changed at runtime, for
    /// example from the panel, is never applied.
    /// </summary>
    [SerializeField]
    private bool            _updateEveryFrame   = true;

    #region Variables

    [SerializeField]
    private bool            _refernceFromEarth  = false;


    [Header("Reference Objects")]
    [SerializeField]
    private Transform       _parentBody         = null;
    /// <summary>
    /// Set in Start from _parentBody, which must have a HeavenlyBodyController; ScaleSystem reads
    /// its Mass, Diameter and BodyScale.
    /// </summary>
    private HeavenlyBodyController   _parentBodyController = null;
    [SerializeField]
    private Transform       _orbitContainer     = null;
    [SerializeField]
    private Transform       _bodyContainer      = null;
    [SerializeField]
    public Transform       _bodyMesh           = null;

    [Header("Variables")]
    [SerializeField]
    private float           _equatorialDiameter = 0f;
    [SerializeField]
    private float           _semiMajorAxis      = 0f;
    [SerializeField]
    public float           _mass               = 0f;
    [SerializeField]
    private float           _lengthOfDay        = 0f;

    [Header("Modifiers")]
    [SerializeField]
    private bool            _retrograde         = false;

    [Header("Read Only")]
    [SerializeField]
    private float           _distanceFromParent = 0f;
    [SerializeField]
    private float           _orbitalSpeed       = 0f;
    [SerializeField]
    private float           _orbitalPeriod      = 0f;
    [SerializeField]
    private float           _bodyScale          = 0f;
    [SerializeField]
    private float           _parentBodyScale    = 0f;
    [SerializeField]
    private float           _rotationalSpeed    = 0f;

    [SerializeField]
    private Vector3         _orbitalAxis    = Vector3.up;
    [SerializeField]
    private Vector3         _rotationAxis   = Vector3.up;

    [SerializeField]
    private float           _refDampeningScale  = 1f;
    [SerializeField]
    private float           _refDampeningDistance = 1f;
    [SerializeField]
    private float           _scaleMultiplier    = 1f;
    [SerializeField]
    private float           _distanceMultiplier = 1f;
    [SerializeField]
    private float           _orbitMultiplier    = 1f;
    [SerializeField]
    private float           _orbitDampener      = 1f;

    //Game Controller object
    private GameControllerScript       _gameControllerScript   = null;


    [Header("References")]
    private float           _gravConstant         = 6.673e-11f;
    private float           _refEarthDiameter           = 12760;
    private float           _refEarthSemiMajorAxis      = 149600000;
    private float           _refEarthMass               = 5.972e+12f;
    [SerializeField]
    private float            _refEarthScale      = 10;
    [SerializeField]
    private float            _refEarthDistance   = 150f;

    private float            _starRefSize        = 100f;

    #region Properties
    public float Diameter { get => _equatorialDiameter; set => _equatorialDiameter = value; }
    public float Mass { get => _mass; set => _mass = value; }
    public float SemiMajorAxis { get => _semiMajorAxis; set => _semiMajorAxis = value; }
    /// <summary>
    /// The spawner assigns this before Start runs, and Start reads it.
    /// </summary>
    public Transform ParentBody { get => _parentBody; set => _parentBody = value; }

    #endregion
    #endregion

    #region Unity Methods

    // Start is called before the first frame update
    void Start() {
        //Find the game controller script
        _gameControllerScript = GameObject.FindObjectOfType<GameControllerScript>();

        //Get the parent body info
        _parentBodyController = _parentBody.GetComponent<HeavenlyBodyController>();

        ScaleSystem();
    }

    // Update is called once per frame
    void Update() {
        if (_updateEveryFrame) {
            ScaleSystem();
        }

        CheckParentDistance();

        AdvanceOrbitAndRotation();
    }
    #endregion

    #region Private Methods
    private void ScaleSystem() {

        float dir = (_retrograde) ? -1 : 1;
        // Retrograde flips the sign, which reverses the orbit direction. Speed falls as the
        // semi-major axis grows, and an axis of 0 gives an infinite float.
        _orbitalSpeed = (Mathf.Sqrt(_gravConstant * _parentBodyController.Mass) / _semiMajorAxis) * dir;

        _orbitalPeriod = Mathf.Sqrt(Mathf.Pow(_semiMajorAxis, 3)) * dir;

        // The offset is in the parent's display units: half of the parent's BodyScale for each
        // parent diameter of distance. Example: an axis of 14036 around a diameter of 12760 at
        // scale 10 gives 1.1 × 10 × 0.5 = 5.5.
        float offset = (_semiMajorAxis / _parentBodyController.Diameter) * _parentBodyController.BodyScale * 0.50f;

        _bodyContainer.localPosition = new Vector3(0f, 0f, offset);
    }


    private void CheckParentDistance() {
        // This runs after ScaleSystem, so the distance reflects this frame's offset.
        _distanceFromParent = Vector3.Distance(_bodyContainer.localPosition, _parentBody.localPosition);
    }

    private void AdvanceOrbitAndRotation() {
        
        // Degrees per frame are speed divided by distance, times multiplier over dampener, frame
        // time and the global TimeScale. Farther constructions therefore sweep more slowly.
        _orbitContainer.Rotate(_orbitalAxis, ((_orbitalSpeed / _distanceFromParent) * _orbitMultiplier / _orbitDampener) * Time.deltaTime * _gameControllerScript.TimeScale);
        // Spin uses the serialized _rotationalSpeed in degrees per second, also scaled by
        // TimeScale.
        _bodyContainer.Rotate(_rotationAxis, _rotationalSpeed * Time.deltaTime * _gameControllerScript.TimeScale);
    }

    #endregion

}
