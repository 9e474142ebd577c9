/*
 * Positions, sizes and animates one body of a scaled solar-system view. Start fetches the
 * GameControllerScript and the parent's HeavenlyBodyController, then ScaleSystem picks a formula
 * by body class. Stars get a fixed mesh size, and planets are sized and spaced against Earth
 * reference values blended with the global sliders. Moons are sized against a referenced Earth
 * body and offset from their parent, and other classes can use Earth references. Moons and the
 * last branch read their parent's scale, which may lag a frame because Unity does not order Update
 * between objects.
 */
using UnityEngine;

public enum BodyClass { Star, Planet, Moon, Construction }

public class HeavenlyBodyController : MonoBehaviour {
    [SerializeField]
    private bool            _updateEveryFrame = true;

    #region Variables

    /// <summary>
    /// Read only in the last branch of ScaleSystem; without it, that branch sets only the parent
    /// scale and the orbital speed.
    /// </summary>
    [SerializeField]
    private bool            _refernceFromEarth  = false;
    /// <summary>
    /// Stops the orbit container rotating, but the body still spins.
    /// </summary>
    [SerializeField]
    private bool            _freezeOrbit        = false;


    [Header("Reference Objects")]
    [SerializeField]
    private BodyClass       _bodyClass          = BodyClass.Star;
    /// <summary>
    /// Must be assigned even for a star, because Start calls GetComponent on it in every case.
    /// </summary>
    [SerializeField]
    private Transform       _parentBody         = null;
    private HeavenlyBodyController   _parentBodyController = null;
    [SerializeField]
    private Transform       _orbitContainer     = null;
    [SerializeField]
    private Transform       _bodyContainer      = null;
    [SerializeField]
    public Transform       _bodyMeshScale      = null;
    /// <summary>
    /// Moved to the body's offset, so moons, satellites and a focused camera parented here travel
    /// with the body.
    /// </summary>
    [SerializeField]
    private Transform       _childrenOrbitContainer = null;
    [SerializeField]
    private Transform       _surfaceStructures  = null;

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

    [Header("References")]
    [SerializeField]
    private HeavenlyBodyController   _referenceOfEarthController    = null;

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

    #region Inspector Axes of Orbit and Rotation - More Control Bad
    [SerializeField]
    private Vector3         _orbitalAxis    = Vector3.up;
    [SerializeField]
    private Vector3         _rotationAxis   = Vector3.up;
    #endregion
    #region Scale Variables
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
    #endregion

    //Game Controller object
    private GameControllerScript       _gameControllerScript   = null;

    #region References
    private float           _gravConstant         = 6.673e-11f;
    private float           _refEarthDiameter           = 12760;
    private float           _refEarthSemiMajorAxis      = 149600000;
    [SerializeField]
    private float            _refEarthScale      = 10;
    [SerializeField]
    private float            _refEarthDistance   = 150f;

    private float            _starRefSize        = 100f;
    #endregion

    #region Properties
    public float Diameter { get => _equatorialDiameter; set => _equatorialDiameter = value; }
    public float Mass { get => _mass; set => _mass = value; }
    public float SemiMajorAxis { get => _semiMajorAxis; set => _semiMajorAxis = value; }
    /// <summary>
    /// A star's branch never sets this, so a star keeps whatever _bodyScale already holds.
    /// </summary>
    public float BodyScale { get => _bodyScale; }
    public Transform ChildrenOrbitContainer { get => _childrenOrbitContainer; }
    #endregion
    #endregion

    #region Unity Methods


    // Start is called before the first frame update
    void Start() {
        //Find the game controller script
        _gameControllerScript = GameObject.FindObjectOfType<GameControllerScript>();

        //Get the parent body info

        _parentBodyController = _parentBody.GetComponent<HeavenlyBodyController>();

        // Runs once so positions are set before the first frame, even when _updateEveryFrame is
        // false.
        ScaleSystem();
    }

    // Update is called once per frame
    void Update() {
        if(_updateEveryFrame) {
            ScaleSystem();
        }

        CheckParentDistance();

        AdvanceOrbitAndRotation();
    }
    #endregion

    #region Private Methods
    private void ScaleSystem() {
        if (_bodyClass == BodyClass.Star) {
            // Stars ignore their diameter and get 100 times SolarCenterScale, for example 200 at a
            // scale of 2.
            float bodyScale = _starRefSize * _gameControllerScript.SolarCenterScale;

            _bodyMeshScale.localScale = new Vector3(bodyScale, bodyScale, bodyScale);
        } else if(_bodyClass == BodyClass.Planet) {
            // Earth's diameter maps to _refEarthScale, so 6380 km gives 10/12760 × 6380 = 5.
            float bodyScale = (_refEarthScale / _refEarthDiameter) * _equatorialDiameter;

            // PlanetNormalization blends toward Earth's size. At 0.5 the size 5 becomes 10 × 0.5 +
            // 5 × 0.5 = 7.5, and at 1 every planet gets 10.
            bodyScale = (_refEarthScale * _gameControllerScript.PlanetNormalization) + (bodyScale * (1 - _gameControllerScript.PlanetNormalization));

            _bodyScale = bodyScale;

            _bodyMeshScale.localScale = new Vector3(bodyScale, bodyScale, bodyScale);

            // Earth's semi-major axis maps to _refEarthDistance, so 299200000 km gives 300 before
            // the dampening and multiplier.
            float distance = (_refEarthDistance / _refEarthSemiMajorAxis) * _semiMajorAxis;
            distance *= Mathf.Pow(_refDampeningDistance, 2);
            distance *= _distanceMultiplier;

            // SolarDistanceScale stretches distance around Earth's orbit. At scale 2, a distance
            // of 300 becomes 150 + 150 × 2 = 450, while a planet at Earth's distance stays at 150.
            distance = _refEarthDistance + ( distance - _refEarthDistance) * _gameControllerScript.SolarDistanceScale;
            _bodyContainer.localPosition = new Vector3(0f, 0f, distance);
            _childrenOrbitContainer.localPosition = new Vector3(0f, 0f, distance);

            // Speed grows with the semi-major axis, and the orbit step divides by it, so farther
            // planets turn more slowly.
            _orbitalSpeed = Mathf.Sqrt(_gravConstant * _parentBodyController.Mass) * _semiMajorAxis;
            _orbitalPeriod = Mathf.Sqrt(Mathf.Pow(_semiMajorAxis, 3));

        } else if(_bodyClass == BodyClass.Moon) {
            // A moon of diameter 3190 around an Earth reference of 12760 at scale 10 gets a size
            // of 2.5.
            float bodyScale = (_equatorialDiameter / _referenceOfEarthController.Diameter) * _referenceOfEarthController.BodyScale;

            _bodyScale = bodyScale;

            _bodyMeshScale.localScale = new Vector3(bodyScale, bodyScale, bodyScale);

            //Orbits negatively if retrograde is true
            float dir = (_retrograde) ? -1 : 1;

            _orbitalSpeed = Mathf.Sqrt(_gravConstant * _parentBodyController.Mass) * _semiMajorAxis * dir;
            _orbitalPeriod = Mathf.Sqrt(Mathf.Pow(_semiMajorAxis, 3)) * dir;

            // The offset is half the parent's display scale per parent diameter of distance, times
            // MoonDistanceScale squared. An axis of 25520 around 12760 at scale 10 gives 10, or 40
            // at a MoonDistanceScale of 2.
            float offset = (_semiMajorAxis / _parentBodyController.Diameter) * _parentBodyController.BodyScale * 0.50f * Mathf.Pow(_gameControllerScript.MoonDistanceScale,2);

            _bodyContainer.localPosition = new Vector3(0f, 0f, offset);
            _childrenOrbitContainer.localPosition = new Vector3(0f, 0f, offset);
        } else {

            // Reads the parent mesh's z scale as the parent's displayed diameter.
            _parentBodyScale = _parentBodyController._bodyMeshScale.localScale.z;

            _orbitalSpeed = Mathf.Sqrt(_gravConstant * _parentBodyController.Mass) * _semiMajorAxis;

            if(_refernceFromEarth) {
                float bodyScale = (_refEarthScale / _refEarthDiameter) * _equatorialDiameter * Mathf.Pow(_refDampeningScale,2) * _scaleMultiplier;

                _bodyScale = bodyScale;

                _bodyMeshScale.localScale = new Vector3(bodyScale, bodyScale, bodyScale);
                // Parent radius plus own radius plus the Earth-scaled distance, so the gap starts
                // at the parent's surface. A parent of 10, own size 1 and distance 0 give 5.5.
                float offset = (_parentBodyScale / 2) + (_bodyMeshScale.localScale.z / 2) + ((_refEarthDistance / _refEarthSemiMajorAxis) * _semiMajorAxis * Mathf.Pow(_refDampeningDistance,2) * _distanceMultiplier);

                _bodyContainer.localPosition = new Vector3(0f, 0f, offset);

                // Unlike the planet and moon branches, this one checks for a missing children
                // container and logs instead of using it.
                if (_childrenOrbitContainer != null) {
                    _childrenOrbitContainer.localPosition = new Vector3(0f, 0f, offset);
                } else {
                    Debug.LogError(this.name + " does not have a children orbit container");
                }
            }
        }
    }

   
    private void CheckParentDistance() {
        _distanceFromParent = Vector3.Distance(_bodyContainer.localPosition, _parentBody.localPosition);
    }

    private void AdvanceOrbitAndRotation() {
        if(!_freezeOrbit) {
            // The angle in degrees per frame is inversely proportional to _orbitalSpeed, so a
            // negative retrograde speed reverses the direction.
            _orbitContainer.Rotate(_orbitalAxis, ((1 / _orbitalSpeed) * _orbitMultiplier / _orbitDampener) * Time.deltaTime * _gameControllerScript.TimeScale);
        }
        
        _bodyContainer.Rotate(_rotationAxis, _rotationalSpeed * Time.deltaTime * _gameControllerScript.TimeScale);
    }

    #endregion

}
