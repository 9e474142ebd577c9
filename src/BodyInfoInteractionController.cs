/*
 * Turns a left-click in the scene into an info panel. When the mouse button is released it removes
 * any panel already shown and casts a ray from the main camera through the cursor. It then follows
 * the pointer component on the hit collider to a heavenly body or a construction. A matching panel
 * prefab is spawned under the canvas container and given its target, and the panel is kept so the
 * next click can remove it. Because it acts on release, ending a left-drag also closes or opens a
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyInfoInteractionController : MonoBehaviour {

    #region Variables
    [SerializeField]
    private Transform               _canvasContainer    = null;

    [SerializeField]
    private GameObject              _bodyInfoPanelPrefab    = null;

    [SerializeField]
    private GameObject              _constructionInfoPanelPrefab = null;


    [SerializeField]
    private GameObject              _displayedPanel     = null; 

    [SerializeField]
    private float                   _rayLength          = 2500f;
    #endregion

    #region Unity Methods

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (Input.GetMouseButtonUp(0)) {
            // This runs on every release, before the raycast, so at most one panel exists and a
            // click on empty space just closes the current one.
            if (_displayedPanel != null) {
                Destroy(_displayedPanel);
                _displayedPanel = null;
            }

            RaycastHit hit;

            // The ray stops at _rayLength world units, so anything farther away is never hit.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, _rayLength)) {
                ColliderPointerToBody           linkToBody          = hit.collider.GetComponent<ColliderPointerToBody>();
                HeavenlyBodyController      hitBody           = null;
                ColliderPointerToConstruction   constructionPointer = hit.collider.GetComponent<ColliderPointerToConstruction>();
                ConstructableController        hitConstruction   = null;

                if (linkToBody != null) {
                    hitBody = linkToBody._bodyReference;
                }

                if (constructionPointer != null) {
                    hitConstruction = constructionPointer._constructableReference;
                }

                // If a collider carries both pointer components, the body panel wins.
                if(hitBody != null) {
                    GameObject go = Instantiate(_bodyInfoPanelPrefab, _canvasContainer);
                    go.GetComponent<BodyInfoPlanelController>().SetPanelTarget(hitBody);

                    _displayedPanel = go;
                }
                else if (hitConstruction != null) {
                    GameObject go = Instantiate(_constructionInfoPanelPrefab, _canvasContainer);
                    go.GetComponent<ConstructionInfoPlanelController>().SetPanelTarget(hitConstruction);

                    _displayedPanel = go;
                }
                else {
                    Debug.Log("No known body was hit");
                }
            }
        }
    }
    #endregion
    #region Private Methods
    #endregion
}
