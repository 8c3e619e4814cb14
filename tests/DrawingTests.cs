/*
 * Drives the line-drawing scripts and a rotating object through the host's touches and frames,
 * then checks the points and angles they leave. Each test builds only the objects it needs and
 * does not load a scene.
 */
using UnityEngine;
using Xunit;

public class DrawingTests : GameTest
{
    [Fact]
    public void PressDragAndReleaseDrawOneSegmentPerPress()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("LineDrawManager").AddComponent<LineDrawManagerScript>();
        // Two presses in a row act as a drag: the first point anchors Line0 and the second ends
        // it, and both are expected at z = -1.
        Host.Touch(new Vector2(0, 0), true);
        Host.Touch(new Vector2(1, 1), true);
        LineRenderer line = Script<LineRenderer>("Line0");
        Assert.Equal("(0.00, 0.00, -1.00) (1.00, 1.00, -1.00)", line.GetPosition(0) + " " + line.GetPosition(1));
        // Find skips destroyed and inactive objects, so the release must remove or hide Line0, and
        // the next press starts a new line, Line1.
        Host.Touch(new Vector2(2, 0), false);
        Assert.Null(GameObject.Find("Line0"));
        Host.Touch(new Vector2(2, 0), true);
        Assert.NotNull(Script<LineRenderer>("Line1"));
    }

    [Fact]
    public void GuideLineGrowsRestartsAndFollowsItsSwitch()
    {
        PlayGuideScript guide = new GameObject("Guide").AddComponent<PlayGuideScript>();
        (guide.startPosition, guide.incrementPosition, guide.endPosition) = (new Vector3(1, 1, 0), new Vector3(-1, -1, 0), new Vector3(0.1f, 0.1f, 0));
        Host.Frame(4);
        LineRenderer line = Script<LineRenderer>("GuideLine1");
        Assert.Equal("(1.00, 1.00, 0.00) (0.20, 0.20, 0.00)", line.GetPosition(0) + " " + line.GetPosition(1));
        // Four frames take the second point from (1, 1) to (0.2, 0.2); two more would pass the end
        // point (0.1, 0.1), so the line is expected to have restarted and reached (0.8, 0.8).
        Host.Frame(2);
        Assert.Equal("(0.80, 0.80, 0.00)", line.GetPosition(1).ToString());

        PlayGuideScript.isLineAllowed = false;
        Host.Frame();
        Assert.Empty(Resources.FindObjectsOfTypeAll<LineRenderer>());
        PlayGuideScript.isLineAllowed = true;
        Host.Frame();
        Assert.Single(Resources.FindObjectsOfTypeAll<LineRenderer>());
    }

    [Fact]
    public void RotatingObjectTurnsSpeedDegreesASecond()
    {
        RotateObjectScript wheel = new GameObject("wheel").AddComponent<RotateObjectScript>();
        wheel.speed = 90;
        // The check holds only if 50 frames make one second: 90 degrees a second over 50 frames of
        // 0.02 s each is 90 degrees.
        Host.Frame(50);
        Assert.Equal(90, wheel.transform.eulerAngles.z, 2);
    }
}
