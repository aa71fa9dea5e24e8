/*
 * Drives example scenes through the GameTest command script (wait, tap, tilt, show) and checks
 * transforms, the GUI lines that show prints, and a projection matrix against values worked out by
 * hand.
 */
using UnityEngine;
using Xunit;

public class ComponentTests : GameTest {
	static Transform Find(string name) => GameObject.Find(name).transform;

	[Fact]
	public void PunchSwingsOutAndBackEachSecond() {
		Start("wait 0.1", "ExamplePunchJS");
		Vector3 out1 = Find("Cube").eulerAngles;
		// About 0.1 s in, the cube is tilted to an x between 310 and 330, a negative pitch wrapped
		// past 360, and has some yaw.
		Assert.True(out1.x > 310 && out1.x < 330 && out1.y > 5);
		Do("wait 0.9");
		Vector3 back = Find("Cube").eulerAngles;
		// Euler angles wrap, so min(a, 360 - a) is the distance from zero on either side; after a
		// full second the cube is back near rest.
		Assert.True(System.Math.Min(back.x, 360 - back.x) < 2 && System.Math.Min(back.y, 360 - back.y) < 2);
		Do("wait 0.2");
		Assert.True(Find("Cube").eulerAngles.x > 180);
		// The punch ease is zero at both ends, so each swing starts and ends at the rest rotation.
		Assert.Equal(0, LeanTween.Ease(LeanTweenType.punch, 1), 4);
		Assert.Equal(0, LeanTween.Ease(LeanTweenType.punch, 0), 4);
	}

	[Fact]
	public void ScaleButtonGrowsOnEachTap() {
		// Each tap grows the button by 1.3: 100x50 becomes 130x65, then 169x84.5.
		Assert.Contains("GUI Button (0, 0, 100, 50) \"Scale\"", Start("show", "MenuSimpleJS"));
		Assert.Contains("GUI Button (0, 0, 130, 65) \"Scale\"", Do("tap 50 455\nwait 0.3\nshow"));
		Assert.Contains("GUI Button (0, 0, 169, 84.5) \"Scale\"", Do("tap 50 455\nwait 0.3\nshow"));
	}

	[Fact]
	public void ImageSlidesToTheCentre() {
		Assert.Contains("GUI DrawTexture (-180.2, 140, 200, 200) grumpy", Start("show", "SlideImageIn"));
		Assert.Contains("GUI DrawTexture (300, 140, 200, 200) grumpy", Do("wait 1\nshow"));
	}

	[Fact]
	public void LogoFollowsTheCurveAndTheTimeModeFlips() {
		Start("", "MoveLocalCurveJS");
		Vector3 start = Find("LeanTweenLogo").localPosition;
		Assert.Contains("\"useEstimatedTime:False\"", Do("show"));
		Do("wait 1.48");
		// t works out to 0.5, so the cubic Bezier weights u³, 3u²t, 3ut² and t³ are 0.125, 0.375,
		// 0.375 and 0.125 for the start, pt1, pt2 and pt3.
		float t = 0.5f * 0.5f * 2, u = 1 - t;
		Vector3 expected = start * (u * u * u) + Find("pt1").position * (3 * u * u * t) + Find("pt2").position * (3 * u * t * t) + Find("pt3").position * (t * t * t);
		Assert.True((expected - Find("LeanTweenLogo").localPosition).magnitude < 0.05f);
		Do("wait 1.6");
		Assert.Contains("\"useEstimatedTime:True\"", Do("show"));
		// With timeScale at 0 the scaled spin of the cube freezes, while the tween that uses
		// estimated time keeps moving the logo.
		Assert.Equal(0, Time.timeScale);
		float spin = Find("ContaingCube").eulerAngles.y;
		Vector3 at = Find("LeanTweenLogo").localPosition;
		Do("wait 1");
		Assert.Equal(spin, Find("ContaingCube").eulerAngles.y);
		Assert.NotEqual(at, Find("LeanTweenLogo").localPosition);
	}

	[Fact]
	public void TiltRollsTheBallAndTheCameraFollows() {
		Start("tilt 0 -1 0\nwait 1", "RollABall");
		Transform ball = Find("Ball");
		Assert.True(ball.position.x > 0.5f);
		// Rolling about z leaves the forward vector on z, so a small x part rules out turning
		// about y.
		Assert.Equal(0, ball.position.z, 3);
		Vector3 axis = ball.rotation * Vector3.forward;
		Assert.True(ball.eulerAngles.z > 0 && axis.x * axis.x < 0.5f);
		Assert.Equal(ball.position, Find("Follower").position);
	}

	[Fact]
	public void LabelRisesFadesAndGoes() {
		Assert.Contains("Label \"Label\" alpha 0.6", Start("wait 0.48\nshow", "ObjectLabel"));
		Assert.DoesNotContain("Label \"Label\"", Do("wait 1\nshow"));
	}

	[Fact]
	public void ObliqueMatrixPutsTheNearPlaneOnThePlane() {
		Assert.Contains("projection", Start("show", "ObliqueNear"));
		var near = new ObliqueNear();
		var p = new Matrix4x4();
		// This is an OpenGL-style projection with near 1 and an infinite far plane.
		p[0, 0] = 1; p[1, 1] = 1; p[2, 2] = -1; p[2, 3] = -2; p[3, 2] = -1;
		// Plane y = -1 seen from the origin: clip plane (0, -1, 0, -1); q = P^-1 (-1, -1, 1, 1) = (-1, -1, -1, 0)
		// so c = plane * 2 / 1 and the third row is c - (0, 0, -1, 0) = (0, -2, 1, -2).
		Matrix4x4 m = near.CalculateObliqueMatrix(p, new Vector4(0, -1, 0, -1));
		Assert.Equal(new[] { 0f, -2f, 1f, -2f }, new[] { m[2, 0], m[2, 1], m[2, 2], m[2, 3] });
	}
}
