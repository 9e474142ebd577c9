/*
 * Checks the solar scene's layout and motion with a fresh Play per test. Each one sends text
 * commands such as set, frames or slider, then compares world distances between body mesh
 * transforms, local scales, or the y angle of private containers read by name through Play.Get.
 * Expected values are written as the km-to-unit conversions themselves.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BodyTests {
    /// <summary>
    /// Measures between world positions, so every parent container's rotation and scale is
    /// included.
    /// </summary>
    private static float Distance(HeavenlyBodyController a, HeavenlyBodyController b) =>
        Vector3.Distance(a._bodyMeshScale.position, b._bodyMeshScale.position);

    /// <summary>
    /// eulerAngles wraps into 0–360, so differences between two readings hold only while no wrap
    /// falls between them.
    /// </summary>
    private static float OrbitAngle(HeavenlyBodyController body) => Play.Get<Transform>(body, "_orbitContainer").localRotation.eulerAngles.y;

    [Fact]
    public void BodiesArePlacedAndSizedFromKmAndKg() {
        SolarScene scene = new Play().Scene;

        Assert.Equal(100f, scene.Sun._bodyMeshScale.localScale.z, 0.001f);
        Assert.Equal(10f, scene.Earth._bodyMeshScale.localScale.z, 0.001f);
        // Earth's 12760 km diameter maps to 10 units and its 149600000 km distance to 150; the
        // lines below build on these two ratios.
        Assert.Equal(150f, Distance(scene.Sun, scene.Earth), 0.01f);
        Assert.Equal(10f / 12760f * 120536f, scene.Saturn.BodyScale, 0.001f);
        Assert.Equal(150f / 149600000f * 1433500000f, Distance(scene.Sun, scene.Saturn), 0.1f);
        Assert.Equal(3474.8f / 12760f * 10f, scene.Moon._bodyMeshScale.localScale.z, 0.001f);
        // Moon distances use the diameter ratio, not the solar one, and are halved: 384400 km
        // gives about 150.6 units.
        Assert.Equal(384400f / 12760f * 10f * 0.5f, Distance(scene.Earth, scene.Moon), 0.01f);
        float stationScale = 10f / 12760f * 0.109f;
        Assert.Equal(stationScale, scene.Station._bodyMeshScale.localScale.z, 1e-7f);
        // Earth's radius 5, plus half the station's size, plus 6771 km at the solar ratio, about
        // 0.0068 units.
        Assert.Equal(5f + stationScale / 2f + 150f / 149600000f * 6771f, Distance(scene.Earth, scene.Station), 0.001f);
    }

    [Fact]
    public void TheSettingsRescaleAsTheirRulesSay() {
        var play = new Play();
        SolarScene scene = play.Scene;
        float saturnScale = scene.Saturn.BodyScale, saturnDistance = Distance(scene.Sun, scene.Saturn), moonDistance = Distance(scene.Earth, scene.Moon);

        play.Run("set PlanetNormalization 0.5", "set SolarDistanceScale 2", "set MoonDistanceScale 2", "set SolarCenterScale 3");

        // PlanetNormalization 0.5 pulls Saturn halfway toward Earth's 10: 5 + 47.2 ≈ 52.2, while
        // Earth stays 10.
        Assert.Equal(10f * 0.5f + saturnScale * 0.5f, scene.Saturn.BodyScale, 0.001f);
        Assert.Equal(10f, scene.Earth.BodyScale, 0.001f);
        // Only the span past Earth's 150 units stretches: about 1287 units beyond it becomes about
        // 2575.
        Assert.Equal(150f + (saturnDistance - 150f) * 2f, Distance(scene.Sun, scene.Saturn), 0.1f);
        Assert.Equal(150f, Distance(scene.Sun, scene.Earth), 0.01f);
        // MoonDistanceScale 2 is expected to multiply the Earth–Moon distance by four.
        Assert.Equal(moonDistance * 4f, Distance(scene.Earth, scene.Moon), 0.05f);
        Assert.Equal(300f, scene.Sun._bodyMeshScale.localScale.z, 0.001f);
    }

    [Fact]
    public void BodiesOrbitAndSpinWithTheTimeScale() {
        var play = new Play();
        SolarScene scene = play.Scene;
        Transform earthBody = Play.Get<Transform>(scene.Earth, "_bodyContainer");
        // Expected orbit speed in degrees per second, about 0.58 for Earth.
        float perSecond = 1e18f / (Mathf.Sqrt(6.673e-11f * 1.989e30f) * 149600000f);

        float orbit = OrbitAngle(scene.Earth), spin = earthBody.localRotation.eulerAngles.y;
        play.Run("frames 10");
        // Ten frames are expected to advance 0.2 s at TimeScale 1, so 0.02 s per frame; the spin
        // is 15 degrees per second.
        Assert.Equal(perSecond * 0.2f, OrbitAngle(scene.Earth) - orbit, 0.001f);
        Assert.Equal(15f * 0.2f, earthBody.localRotation.eulerAngles.y - spin, 0.01f);

        play.Run("set TimeScale 2");
        orbit = OrbitAngle(scene.Earth);
        play.Run("frames 10");
        Assert.Equal(perSecond * 0.4f, OrbitAngle(scene.Earth) - orbit, 0.001f);

        // The Sun's orbit is frozen; its body still spins.
        Assert.Equal(0f, OrbitAngle(scene.Sun));
        Assert.NotEqual(0f, Play.Get<Transform>(scene.Sun, "_bodyContainer").localRotation.eulerAngles.y);

        // A construction whose orbit is not frozen keeps its place on its orbit.
        float station = Distance(scene.Earth, scene.Station);
        SolarScene.Set(scene.Station, "_freezeOrbit", false);
        play.Run("frames 10");
        // With the orbit unfrozen, ten frames must leave the Earth–Station distance unchanged
        // within 0.001.
        Assert.Equal(station, Distance(scene.Earth, scene.Station), 0.001f);
    }

    [Fact]
    public void TheSliderSetsAFractionOfTheMaximumTimeScale() {
        var play = new Play();

        play.Run("slider 0.5");
        // 0.5 gives 50, half of a maximum of 100.
        Assert.Equal(50f, play.Scene.GameController.TimeScale, 0.001f);

        play.Run("slider 0");
        // At 0 the time scale is 0.1 rather than zero, so the slider's low end does not stop time.
        Assert.Equal(0.1f, play.Scene.GameController.TimeScale, 0.001f);
    }

    [Fact]
    public void TheStarBackgroundPlacesTheSameSkyForTheSameSeed() {
        Vector3[] Stars(SolarScene scene) {
            Transform container = Play.Get<Transform>(scene.StarBackground, "_starsContainer");
            // Takes transforms directly under the stars container in FindObjectsOfType's order, so
            // the final equality also checks order.
            return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == container).Select(t => t.position).ToArray();
        }

        Vector3[] sky = Stars(new Play().Scene);
        Assert.Equal(300, sky.Length);
        Assert.All(sky, star => Assert.Equal(2000f, Vector3.Distance(star, Vector3.zero), 0.01f));
        // More than 290 distinct x values out of 300 shows the stars are spread, not stacked.
        Assert.True(sky.Select(star => star.x).Distinct().Count() > 290);

        Assert.Equal(sky, Stars(new Play().Scene));
    }

    [Fact]
    public void TheRotationScriptsTurnAtTheirSetSpeeds() {
        var play = new Play().Run("set TimeScale 7");
        SolarScene scene = play.Scene;
        float clouds = scene.Clouds.transform.localRotation.eulerAngles.y, rings = scene.Rings.transform.localRotation.eulerAngles.y;

        play.Run("frames 50");

        // Fifty frames make one second, so clouds and rings turn 5 and 3 degrees per second,
        // unaffected by TimeScale 7.
        Assert.Equal(5f, scene.Clouds.transform.localRotation.eulerAngles.y - clouds, 0.01f);
        Assert.Equal(3f, scene.Rings.transform.localRotation.eulerAngles.y - rings, 0.01f);
    }

    [Fact]
    public void AConstructionWithoutChildrenOrbitContainerLogsItsError() {
        var play = new Play();
        // Writes the private field by name, removing the container the frame update needs.
        SolarScene.Set(play.Scene.Station, "_childrenOrbitContainer", null);

        Assert.Contains("Space Station does not have a children orbit container", play.Log(() => play.Run("frames 1")));
    }
}
