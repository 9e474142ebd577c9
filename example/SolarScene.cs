/*
 * Builds the whole scene in code: a canvas with a time slider, a game controller, a Sun, Earth,
 * Saturn, Moon and station hierarchy, cloud and ring objects, a camera rig, two info panels and a
 * star background. Private fields are filled by name through reflection with Set and read back
 * with Get, which Host also uses. Order matters: NewScene empties the old scene first, a body must
 * exist before any body under it, and each template is made a prefab only once its whole tree is
 * built. The satellite, panel and star templates stay out of the scene, so none of their
 * behaviours run until an instance is made.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's scene, built in code as the engine would load it from a scene file: serialized fields
/// are set by their names, as the scene loader sets them. Values are the real bodies' km and kg.
/// </summary>
public class SolarScene {
    public readonly GameControllerScript GameController;
    public readonly Slider TimeScaleSlider;
    public readonly HeavenlyBodyController Sun, Earth, Saturn, Moon, Station;
    public readonly CameraControllerScript CameraRig;
    public readonly starBackgroundScript StarBackground;
    public readonly OrbitalRotationScript Clouds;
    public readonly RotationPeriodScript Rings;

    /// <summary>The four text fields that both panels have: name, diameter, mass and semi-major axis.</summary>
    public static readonly string[] PanelTextFields = { "_bodyNameText", "_diameterText", "_massText", "_semiMajorAxisText" };

    public SolarScene() {
        // Each GameObject joins the scene list as it is constructed, so the list is emptied first;
        // otherwise a second SolarScene would run beside the first.
        EngineLoop.NewScene();

        Transform canvas = new GameObject("Canvas").transform;
        TimeScaleSlider = Child("Time Scale Slider", canvas).gameObject.AddComponent<Slider>();
        TimeScaleSlider.value = 0.01f;
        GameController = new GameObject("Game Controller").AddComponent<GameControllerScript>();
        Set(GameController, "_timeScaleSlider", TimeScaleSlider);

        // The Sun has no parent body, so Body makes it a top-level object whose _parentBody is its
        // own transform.
        Sun = Body("Sun", BodyClass.Star, null, null, 1392700f, 0f, 1.989e30f, 1f);
        Set(Sun, "_freezeOrbit", true);
        Earth = Body("Earth", BodyClass.Planet, Sun, null, 12760f, 149600000f, 5.972e24f, 15f);
        Set(Earth, "_orbitMultiplier", 1e18f);
        Saturn = Body("Saturn", BodyClass.Planet, Sun, null, 120536f, 1433500000f, 5.683e26f, 34f);
        Set(Saturn, "_orbitMultiplier", 1e18f);
        // Turn sets only the yaw of a body's orbit container at build time; the Sun and Earth keep
        // zero.
        Turn(Saturn, -10f);
        // The Moon names Earth as both parent and Earth reference, while the station hangs under
        // Earth with no Earth reference, only the _refernceFromEarth flag.
        Moon = Body("Moon", BodyClass.Moon, Earth, Earth, 3474.8f, 384400f, 7.342e22f, 0.5f);
        Set(Moon, "_orbitMultiplier", 1e13f);
        Turn(Moon, 30f);
        // In km, 0.109 is a diameter of 109 m and 6771 is the semi-major axis of the orbit.
        Station = Body("Space Station", BodyClass.Construction, Earth, null, 0.109f, 6771f, 420000f, 4f);
        Set(Station, "_refernceFromEarth", true);
        Set(Station, "_freezeOrbit", true);
        Turn(Station, 90f);

        // Made children of Earth's and Saturn's mesh transforms, so they follow each mesh's
        // position, rotation and scale.
        Clouds = Child("Clouds", Earth._bodyMeshScale).gameObject.AddComponent<OrbitalRotationScript>();
        Set(Clouds, "rotationAxis", Vector3.up);
        Set(Clouds, "rotationSpeed", 5f);
        Rings = Child("Rings", Saturn._bodyMeshScale).gameObject.AddComponent<RotationPeriodScript>();
        Set(Rings, "rotationAxis", Vector3.up);
        // Field names must match the declared fields letter for letter, as here, or Field finds
        // nothing.
        Set(Rings, "rotaitonSpeed", 3f);

        // The rig hangs under Earth's children orbit container, so it is carried along with
        // Earth's orbit.
        CameraRig = Child("Camera Rig", Earth.ChildrenOrbitContainer).gameObject.AddComponent<CameraControllerScript>();
        // This z scale is the zoom that Show prints; with the camera at local z -1, a scale of 15
        // puts it 15 units behind the rig's centre.
        CameraRig.transform.localScale = new Vector3(1f, 1f, 15f);
        CameraRig._cameraTarget = Earth.transform;
        Set(CameraRig, "zoomCloseLimit", 6f);
        Set(CameraRig, "zoomFarLimit", 300f);
        Transform camera = Child("Main Camera", CameraRig.transform);
        camera.localPosition = new Vector3(0f, 0f, -1f);
        camera.gameObject.AddComponent<Camera>();
        Set(camera.gameObject.AddComponent<mainCameraScript>(), "_target", Earth._bodyMeshScale);

        GameObject bodyPanel = Panel<BodyInfoPlanelController>("Body Info Panel");
        // The satellite template goes only to the body panel, the panel whose CreateSatelite Host
        // calls.
        Set(bodyPanel.GetComponent<BodyInfoPlanelController>(), "_prefabSatelite", SatellitePrefab());
        BodyInfoInteractionController interaction = new GameObject("Body Info Interaction").AddComponent<BodyInfoInteractionController>();
        Set(interaction, "_canvasContainer", canvas);
        Set(interaction, "_bodyInfoPanelPrefab", bodyPanel);
        // Both panels are handed over as templates; Host finds an open panel only after one of
        // them has been instantiated into the scene.
        Set(interaction, "_constructionInfoPanelPrefab", Panel<ConstructionInfoPlanelController>("Construction Info Panel"));

        var star = new GameObject("Star");
        EngineLoop.Prefab(star);
        StarBackground = new GameObject("Star Background").AddComponent<starBackgroundScript>();
        Set(StarBackground, "_seed", 42);
        Set(StarBackground, "_numStars", 300);
        Set(StarBackground, "_starDistance", 2000f);
        Set(StarBackground, "_starPrefab", star);
        // Show reports the number of children of this container as the star count.
        Set(StarBackground, "_starsContainer", Child("Stars", StarBackground.transform));
    }

    /// <summary>
    /// Field searches the public and non-public instance fields of the object's runtime type, which
    /// leaves out private fields declared in a base class; a name that matches nothing gives null,
    /// and Set or Get then throws NullReferenceException.
    /// </summary>
    public static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

    public static object Get(object target, string field) => Field(target, field).GetValue(target);

    private static FieldInfo Field(object target, string field) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    /// <summary>
    /// Local position and rotation are reset, so the child sits at its parent's origin and faces
    /// the parent's way.
    /// </summary>
    private static Transform Child(string name, Transform parent) {
        Transform child = new GameObject(name).transform;
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        return child;
    }

    private static void Turn(HeavenlyBodyController body, float degrees) =>
        ((Transform)Get(body, "_orbitContainer")).localRotation = Quaternion.Euler(new Vector3(0f, degrees, 0f));

    /// <summary>
    /// A body with its orbit container, body container, mesh scale (with its collider and pointer)
    /// and children orbit container, under its parent body's children orbit container.
    /// </summary>
    private static HeavenlyBodyController Body(string name, BodyClass bodyClass, HeavenlyBodyController parent, HeavenlyBodyController earth,
                                               float diameter, float semiMajorAxis, float mass, float rotationalSpeed) {
        // A parentless body becomes a top-level object; any other goes under its parent's
        // ChildrenOrbitContainer, so the parent must already be built.
        Transform root = parent == null ? new GameObject(name).transform : Child(name, parent.ChildrenOrbitContainer);
        HeavenlyBodyController body = root.gameObject.AddComponent<HeavenlyBodyController>();
        Transform orbit = Child(name + " Orbit", root);
        Transform container = Child(name + " Body", orbit);
        Transform mesh = Child(name + " Mesh", container);
        mesh.gameObject.AddComponent<ColliderPointerToBody>()._bodyReference = body;

        Set(body, "_bodyClass", bodyClass);
        // A root body's _parentBody is its own transform.
        Set(body, "_parentBody", parent == null ? root : parent.transform);
        Set(body, "_orbitContainer", orbit);
        Set(body, "_bodyContainer", container);
        body._bodyMeshScale = mesh;
        // The children container hangs from the orbit transform, beside the body container rather
        // than under it.
        Set(body, "_childrenOrbitContainer", Child(name + " Children", orbit));
        Set(body, "_referenceOfEarthController", earth);
        body.Diameter = diameter;
        body.SemiMajorAxis = semiMajorAxis;
        body.Mass = mass;
        Set(body, "_rotationalSpeed", rotationalSpeed);
        return body;
    }

    /// <summary>
    /// Same layout as a body but with no children container, and with a ConstructableController and
    /// a ColliderPointerToConstruction in place of the body's parts.
    /// </summary>
    private static GameObject SatellitePrefab() {
        var satellite = new GameObject("Satellite");
        ConstructableController controller = satellite.AddComponent<ConstructableController>();
        Transform orbit = Child("Satellite Orbit", satellite.transform);
        Transform container = Child("Satellite Body", orbit);
        Transform mesh = Child("Satellite Mesh", container);
        mesh.gameObject.AddComponent<ColliderPointerToConstruction>()._constructableReference = controller;

        Set(controller, "_orbitContainer", orbit);
        Set(controller, "_bodyContainer", container);
        controller._bodyMesh = mesh;
        controller.Diameter = 0.005f;
        controller.Mass = 1000f;
        Set(controller, "_rotationalSpeed", 10f);
        // EngineLoop.Remove walks only the children present at the call, so Prefab has to come
        // after the tree is complete.
        EngineLoop.Prefab(satellite);
        return satellite;
    }

    /// <summary>A panel with its four texts: name, diameter, mass and semi-major axis.</summary>
    private static GameObject Panel<T>(string name) where T : MonoBehaviour {
        var panel = new GameObject(name);
        T controller = panel.AddComponent<T>();
        // Each name in PanelTextFields serves both as the child object's name and as the
        // controller field that receives its Text.
        foreach (string text in PanelTextFields) {
            Set(controller, text, Child(text, panel.transform).gameObject.AddComponent<Text>());
        }
        EngineLoop.Prefab(panel);
        return panel;
    }
}
