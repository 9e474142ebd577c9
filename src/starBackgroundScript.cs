/*
 * Scatters star prefabs once at start on a sphere around the world origin, each turned toward the
 * camera's starting position.
 */
using UnityEngine;

public class starBackgroundScript : MonoBehaviour {

    #region Variables
    [SerializeField]
    private int         _seed           = 0;
    [Range(100,1000)]
    [SerializeField]
    private int         _numStars       = 0;

    [SerializeField]
    private float       _starDistance   = 100f;
    [SerializeField]
    private float       _starScale   = 2.5f;

    [SerializeField]
    private GameObject  _starPrefab     = null;

    [SerializeField]
    private Transform   _starsContainer = null;


    #endregion

    #region Unity Methods

    // Start is called before the first frame update
    void Start() {
        Vector3 camPos = Camera.main.transform.position;

        // A fixed seed gives the same sky every run, and it also reseeds UnityEngine.Random for
        // any later callers.
        Random.InitState(_seed);

        for(int i = 0; i < _numStars; i++) {
            var pos = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            // Normalizing a random point in the cube yields a direction, and _starDistance then
            // sets the radius.
            pos.Normalize();
            pos *= _starDistance;

            GameObject go = Instantiate(_starPrefab, pos, Quaternion.identity, _starsContainer);

            // Multiplies the prefab's own scale, so 2.5 applied to a scale of 1 gives 2.5.
            go.transform.localScale *= _starScale;
            go.transform.LookAt(camPos);
        }
    }

    // Update is called once per frame
    void Update() {
        
    }
    #endregion
}
