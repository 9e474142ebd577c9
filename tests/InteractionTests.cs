/*
 * Drives the camera rig and info panel through Play with screen input commands: drags, wheel
 * scrolls, clicks where a transform appears on screen, and focus, satellite and alter commands
 * acting on the panel's current body. Assertions read the rig's angles and local scale, objects
 * found by type, and text written to Output or the console.
 */
using UnityEngine;
using Xunit;

public class InteractionTests {
    /// <summary>
    /// World angles, so pitch shows as x in 0–360: one way lands in 0–80, the other wraps to
    /// 270–360.
    /// </summary>
    private static Vector3 RigAngles(Play play) => play.Scene.CameraRig.transform.eulerAngles;

    [Fact]
    public void ADragOrbitsTheCameraAndStopsBeforeTheVerticalLimits() {
        var play = new Play();
        float yaw = play.Scene.CameraRig.transform.localRotation.eulerAngles.y;

        // A 4-unit horizontal drag turns the yaw 10 degrees, 2.5 degrees per unit.
        play.Run("drag 4 0");
        Assert.Equal(10f, play.Scene.CameraRig.transform.localRotation.eulerAngles.y - yaw, 0.01f);

        for (int i = 0; i < 6; i++) {
            play.Run("drag 0 -10");
            // Six drags in a row must never carry the pitch past 80 degrees.
            Assert.InRange(RigAngles(play).x, 0f, 80f);
        }
        for (int i = 0; i < 12; i++) {
            play.Run("drag 0 10");
            // Zero roll after each drag shows the rig does not flip over while clamped.
            Assert.Equal(0f, RigAngles(play).z, 0.01f);
        }
        // After twelve drags the other way, the pitch has wrapped below zero into 270–360.
        Assert.InRange(RigAngles(play).x, 270f, 360f);
    }

    [Fact]
    public void WithInvertedVerticalRotationADragStillStopsBeforeTheTopLimit() {
        var play = new Play();
        // Inverted, positive vertical drags move toward the 0–80 side, which must still clamp
        // without roll.
        SolarScene.Set(play.Scene.CameraRig, "invertVerticalRotation", true);

        for (int i = 0; i < 6; i++) {
            play.Run("drag 0 10");
            Assert.InRange(RigAngles(play).x, 0f, 80f);
            Assert.Equal(0f, RigAngles(play).z, 0.01f);
        }
    }

    [Fact]
    public void TheWheelZoomsWithinTheZoomLimits() {
        var play = new Play();
        Transform rig = play.Scene.CameraRig.transform;

        play.Run("scroll 2");
        // Zoom is stored in the rig's local z scale; 300 and 6 are the clamp ends.
        Assert.Equal(20f, rig.localScale.z, 0.001f);
        play.Run("scroll 1000");
        Assert.Equal(300f, rig.localScale.z);
        play.Run("scroll -1000");
        Assert.Equal(6f, rig.localScale.z);
    }

    [Fact]
    public void AClickOnABodyOpensItsOnePanelAndAClickOnEmptySpaceClosesIt() {
        var play = new Play();

        play.ClickOn(play.Scene.Earth._bodyMeshScale).ClickOn(play.Scene.Moon._bodyMeshScale);
        // The output ends with the last clicked body's panel, and only one panel exists.
        Assert.EndsWith("Panel: Moon | Diameter: 3474.8 km | Mass: 7.342E+22 kg | Semi Major Axis: 384400 km\n", play.Output.ToString());
        Assert.Single(Object.FindObjectsOfType<BodyInfoPlanelController>());

        // A click where no body is seen removes the panel.
        play.Run("click 5 5");
        Assert.Null(Object.FindObjectOfType<BodyInfoPlanelController>());
    }

    [Fact]
    public void FocusMovesTheCameraToTheBodyAndCarriesTheZoomOverTwice() {
        var play = new Play();
        SolarScene scene = play.Scene;
        Transform rig = scene.CameraRig.transform;

        play.ClickOn(scene.Moon._bodyMeshScale).Run("focus");
        // Focus reparents the rig to the body's children orbit container.
        Assert.Same(scene.Moon.ChildrenOrbitContainer, rig.parent);
        // The zoom keeps an offset of 15 − 10 = 5 above the focused body's scale, both times.
        Assert.Equal(15f - 10f + scene.Moon.BodyScale, rig.localScale.z, 0.001f);

        play.ClickOn(scene.Saturn._bodyMeshScale).Run("focus");
        Assert.Same(scene.Saturn.ChildrenOrbitContainer, rig.parent);
        Assert.Equal(15f - 10f + scene.Saturn.BodyScale, rig.localScale.z, 0.001f);
    }

    [Fact]
    public void ASatelliteOrbitsJustAboveTheBodyAndItsPanelAltersItsOrbit() {
        var play = new Play();
        SolarScene scene = play.Scene;
        Transform earth = scene.Earth._bodyMeshScale;

        play.ClickOn(earth).Run("satellite");
        ConstructableController satellite = Object.FindObjectOfType<ConstructableController>();
        // It starts behind the body and comes round to the camera's side.
        for (int frame = 0; frame < 100 && play.Depth(satellite._bodyMesh) > play.Depth(earth) - 2f; frame++) {
            play.Run("frames 1");
        }
        Assert.True(play.Depth(satellite._bodyMesh) < play.Depth(earth) - 2f);
        // 1.1 Earth diameters is 14036 km; at 10 units per 12760 km that is 11 units, and the
        // expected world distance is half of it, 5.5.
        Assert.Equal(12760f * 1.1f, satellite.SemiMajorAxis, 0.01f);
        Assert.Equal(5.5f, Vector3.Distance(earth.position, satellite._bodyMesh.position), 0.001f);

        play.ClickOn(satellite._bodyMesh);
        Assert.EndsWith("Panel: Satellite(Clone) | Diameter: 0.005 km | Mass: 1000 kg | Semi Major Axis: 14036 km\n", play.Output.ToString());

        play.Run("alter 2");
        // alter 2 doubles the distance from 5.5 to 11.
        Assert.Equal(11f, Vector3.Distance(earth.position, satellite._bodyMesh.position), 0.001f);
    }

    [Fact]
    public void APanelWithNoTargetLogsItsErrorAndKeepsItsTexts() {
        var play = new Play();
        play.ClickOn(play.Scene.Earth._bodyMeshScale);
        BodyInfoPlanelController panel = Object.FindObjectOfType<BodyInfoPlanelController>();

        Assert.Contains("Panel does not have a target body", play.Log(() => panel.SetPanelTarget(null)));
        // A null target leaves the previous name text in place.
        Assert.Equal("Earth", Play.Get<UnityEngine.UI.Text>(panel, "_bodyNameText").text);
    }

    [Fact]
    public void AHitOnAColliderWithNoPointerLogsThatNoKnownBodyWasHit() {
        var play = new Play();
        // A bare sphere collider at Earth's position, scaled past Earth's 10 units, so it encloses
        // the Earth mesh and the click meets it.
        Transform rock = new GameObject("Rock").AddComponent<SphereCollider>().transform;
        rock.position = play.Scene.Earth._bodyMeshScale.position;
        rock.localScale = new Vector3(12f, 12f, 12f);

        Assert.Contains("No known body was hit", play.Log(() => play.Run("click 400 300")));
        Assert.Null(Object.FindObjectOfType<BodyInfoPlanelController>());
    }
}
