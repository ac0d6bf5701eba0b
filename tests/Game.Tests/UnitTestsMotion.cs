/*
 * Checks motion, rendering and device-adaptation helpers: orbiting, spinning, upright-keeping and
 * grid-placed transforms, rotating and scrolling UVs, particle clipping to a RectMask2D, impact
 * sounds, the mute setting, notch offsets and animation events. Each test builds a level from
 * JSON, lets time pass with Host.Wait and compares positions, shader values and component state.
 * Near compares vectors within 0.01 for positions that carry float error.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UnitTestsMotion : UnitTests
{
    /// <summary>
    /// Passes when the two points are less than 0.01 apart, and reports both values when they are
    /// not.
    /// </summary>
    private static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
    }

    [Fact]
    public void OrbitsSpinsUprightPartsAndGridsTurnAsSet()
    {
        Level("""
            {"name": "Earth", "position": [5, 0, 0]}
            , {"name": "Moon", "position": [7, 0, 0], "components": [{"type": "RotateAround", "fields": {"Target": "./Root/Earth", "AngleSpeed": 90, "KeepUp": true}}]}
            , {"name": "Fan", "components": [{"type": "AutoRotate", "fields": {"speed": [0, 0, 90]}}]}
            , {"name": "Crane", "rotation": [0, 0, 45], "children": [{"name": "Sign", "components": [{"type": "ForceUpDirect"}]}]}
            , {"name": "Hub", "position": [0, -5, 0]}
            , {"name": "Wheel", "position": [0, -3, 0], "components": [{"type": "GridRotateAround", "fields": {"Center": "./Root/Hub", "SpaceAngle": 90, "ResetRotate": true}}],
               "children": [{"name": "A"}, {"name": "B"}, {"name": "C"}]}
            """);
        // The Moon starts at (7, 0) around the Earth at (5, 0), radius 2; at (5, 2) it has turned
        // a quarter counterclockwise, and KeepUp keeps its up axis pointing world up.
        Near(new Vector3(5, 2, 0), Unit("Moon").transform.position);
        Near(Vector3.up, Unit("Moon").transform.up);
        // ForceUpDirect cancels the Crane's 45° tilt for the Sign.
        Near(Vector3.up, Unit("Crane/Sign").transform.up);
        float fan = Unit("Fan").transform.localEulerAngles.z;
        Host.Wait(1f);
        // At speed 90 the Fan's z angle rises by 90 in one second, compared to one decimal place.
        Assert.Equal(fan + 90f, Unit("Fan").transform.localEulerAngles.z, 1);

        // Grid Item spaces the children 90° apart around the Hub at (0, −5), starting from the
        // wheel's (0, −3) at radius 2. A stays at the top, B lands a quarter turn counterclockwise
        // at (−2, −5), and C lands opposite at (0, −7); ResetRotate leaves C upright.
        Menu(Unit("Wheel").GetComponent<GridRotateAround>(), "Grid Item");
        Near(new Vector3(0, -3, 0), Unit("Wheel/A").transform.position);
        Near(new Vector3(-2, -5, 0), Unit("Wheel/B").transform.position);
        Near(new Vector3(0, -7, 0), Unit("Wheel/C").transform.position);
        Near(Vector3.up, Unit("Wheel/C").transform.up);
    }

    [Fact]
    public void MaterialsAndImagesScrollAndTurnAndParticlesClipToTheirMask()
    {
        Level("""
            {"name": "Vortex", "components": [{"type": "MeshRenderer"}, {"type": "RotateUV", "fields": {"Speed": 90}}]}
            , {"name": "Portal", "components": [{"type": "MeshRenderer"}, {"type": "RotateUV", "fields": {"Speed": 3600}}]}
            , {"name": "Sky", "rect": true, "components": [{"type": "RawImage"}, {"type": "ScrollRawUV", "fields": {"Speed": [0.5, 0]}}]}
            , {"name": "List", "rect": true, "components": [{"type": "ScrollRect"}, {"type": "RectMask2D"}], "children": [
               {"name": "Sparkles", "components": [{"type": "ParticleSystem"}, {"type": "Renderer"}, {"type": "ParticleMask"}]}]}
            """);
        Material portal = Unit("Portal").GetComponent<MeshRenderer>().material;
        // At 3600°/s one frame's step is a third of a turn, 120°. Two more frames complete 360°,
        // and the angle wraps to 0.
        Assert.Equal(120 * Mathf.Deg2Rad, Observe.Float(portal, "_Angle"), 3);
        Host.Wait(2 * Host.Frame);
        Assert.Equal(0f, Observe.Float(portal, "_Angle"));
        // Elapsed time now sums to one second, so the Vortex at 90°/s reads π/2 and the Sky,
        // scrolling at 0.5 per second, has moved its uvRect x to 0.5.
        Host.Wait(1f - 3 * Host.Frame);
        Assert.Equal(Mathf.PI / 2, Observe.Float(Unit("Vortex").GetComponent<MeshRenderer>().material, "_Angle"), 2);
        Assert.Equal(0.5f, Unit("Sky").GetComponent<RawImage>().uvRect.x, 2);

        Material sparkles = Unit("List/Sparkles").GetComponent<Renderer>().material;
        // The mask's rect gives a clip rect of (−50, −50, 50, 50) with clipping switched on.
        // Moving the list 10 to the right shifts the x bounds to −40 and 60.
        Assert.Equal(new Vector4(-50, -50, 50, 50), Observe.Vector(sparkles, "_ClipRect"));
        Assert.Equal(1f, Observe.Float(sparkles, "_UseClipRect"));
        Unit("List").transform.position = new Vector3(10, 0, 0);
        Unit("List").GetComponent<ScrollRect>().verticalNormalizedPosition = 0.5f;
        Assert.Equal(new Vector4(-40, -50, 60, 50), Observe.Vector(sparkles, "_ClipRect"));
    }

    [Fact]
    public void FastBodiesSoundOnImpactSoundSourcesFollowTheMuteSettingAndNotchesMoveTheBottomBar()
    {
        // The saved data mutes sound effects and marks the opening cut scene before Launch, and
        // the notch flag is set before Level so the bar adapts to it.
        SavedData("\"isSound2DMuteSoundEffect\": 1, \"CutScenes_Opening\": 1");
        Launch();
        Device.AndroidNotch = true;
        Level("""
            {"name": "Rock", "components": [{"type": "Rigidbody2D", "fields": {"m_Velocity": [3, 0]}}, {"type": "PlaySoundCollision", "fields": {"SoundKey": "stonehit"}}]}
            , {"name": "Leaf", "components": [{"type": "Rigidbody2D", "fields": {"m_Velocity": [0.5, 0]}}, {"type": "PlaySoundCollision", "fields": {"SoundKey": "water"}}]}
            , {"name": "Ground", "components": [{"type": "BoxCollider2D"}]}
            , {"name": "Music", "components": [{"type": "PlaySoundSource"}]}
            , {"name": "Bar", "rect": true, "components": [{"type": "IgnoreXAdaptive"}]}
            """);
        // The Leaf, moving at 0.5, hits the ground without a sound; the Rock, moving at 3, plays
        // stonehit.
        Contact(Unit("Leaf"), Unit("Ground"));
        Assert.NotEqual("Common:water", Common.LastSoundEffect);
        Contact(Unit("Rock"), Unit("Ground"));
        Assert.Equal("Common:stonehit", Common.LastSoundEffect);

        // The Music source follows the saved mute setting, and with a notch the Bar's offsetMax
        // becomes (0, 107).
        Assert.True(Unit("Music").GetComponent<AudioSource>().mute);
        Assert.Equal(new Vector2(0, 107), ((RectTransform)Unit("Bar").transform).offsetMax);
    }

    [Fact]
    public void AnimationEventsReachTheirTargetAndSetThePlugsSortOrder()
    {
        Level("""
            {"name": "Shooter", "components": [{"type": "LevelTool.LevelBorder"}, {"type": "ArrowShootUnit"}]}
            , {"name": "Bow", "components": [
               {"type": "Animator", "fields": {"m_EntryState": "Draw", "m_States": [{"name": "Draw", "events": [{"time": 0.5, "functionName": "DoEvent", "stringParameter": "Shoot"}]}]}},
               {"type": "AnimationEventInvoke", "fields": {"Target": "./Root/Shooter", "TargetType": "ArrowShootUnit"}}]}
            , {"name": "Plug", "components": [{"type": "UnityEngine.Rendering.SortingGroup"}, {"type": "PlugSetSortOrder"},
               {"type": "Animator", "fields": {"m_EntryState": "Pull", "m_States": [{"name": "Pull", "events": [{"time": 0.2, "functionName": "SetSortOrder", "intParameter": 10}]}]}}]}
            """, heroX: -40);
        AnimationEventInvoke invoke = Unit("Bow").GetComponent<AnimationEventInvoke>();
        // Target starts as the LevelBorder, the first component on Shooter; Init Target replaces
        // it with the component named by TargetType.
        Assert.IsType<LevelTool.LevelBorder>(invoke.Target);
        Menu(invoke, "Init Target");
        Assert.IsType<ArrowShootUnit>(invoke.Target);

        // At 0.4 s only the Plug's SetSortOrder event at 0.2 s has run, setting its order to 10.
        // The Bow's Shoot event at 0.5 s has not, so no arrow sound plays until the later check at
        // 0.7 s.
        Host.Wait(0.4f);
        Assert.Equal(10, Unit("Plug").GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder);
        Assert.NotEqual("Common:arrow", Common.LastSoundEffect);
        Host.Wait(0.3f);
        Assert.Equal("Common:arrow", Common.LastSoundEffect);
    }
}
