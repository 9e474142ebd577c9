using UnityEngine;

public class RotationPeriodScript : MonoBehaviour {

    #region Variables
    [SerializeField]
    private Vector3 rotationAxis      = Vector3.zero;
    [SerializeField]
    private float   rotaitonSpeed       = 0f;
    #endregion

    #region Unity Methods

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // The axis is multiplied in, so its length also scales the speed.
        transform.Rotate(rotationAxis * rotaitonSpeed * Time.deltaTime);
    }
    #endregion
    #region Private Methods
    #endregion
}
