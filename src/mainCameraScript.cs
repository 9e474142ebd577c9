/*
 * Records the camera's relation to a target when the scene starts. It stores the distances to the
 * target and to the target's grandparent, an angle sum and a world-space offset. Update does
 * nothing, so these values are captured only once.
 */
using UnityEngine;

public class mainCameraScript : MonoBehaviour {

    #region Variables
    [SerializeField]
    private Transform _target       = null;
    [SerializeField]
    private Transform _targetParent = null;

    [SerializeField]
    private float _distFromTarget           = 0f;
    [SerializeField]
    private float _distFromTargetParent     = 0f;
    [SerializeField]
    private float _targetParentAngle        = 0f;
    [SerializeField]
    private Vector3 _posOffset              = Vector3.zero;

    //Used to keep from zooming too close or far away
    [SerializeField]
    private float _minDistanceFromTarget    = 1f;
    [SerializeField]
    private float _maxDistanceFromTarget    = 20f;
    #endregion

    #region Unity Methods


    // Start is called before the first frame update
    void Start() {
        SetTarget(_target);
    }

    // Update is called once per frame
    void Update() {
        
    }
    #endregion

    #region Private Methods
    private void SetTarget(Transform target) {
        _target = target;
        // The target needs a parent that has its own parent, or this line throws.
        _targetParent = target.parent.parent;

        _distFromTarget = Vector3.Distance(_target.position, transform.position);
        _distFromTargetParent = Vector3.Distance(_targetParent.position, transform.position);
        // Vector3.Angle here compares position vectors measured from the world origin, not
        // directions from the camera.
        _targetParentAngle = Vector3.Angle(_target.position, transform.position) + Vector3.Angle(transform.position, _targetParent.position);

        _posOffset = transform.position - _target.position;
    }
    #endregion
}
