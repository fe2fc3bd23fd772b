using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TouchTests : GameTest
{
	private Catapult catapult;

	private static void Touch(int finger, Vector2 screen)
	{
		Input.SetTouch(finger, screen);
		Engine.Step();
	}

	private static void Lift(params int[] fingers)
	{
		foreach (int finger in fingers) Input.LiftTouch(finger);
		Engine.Step();
	}

	// Waits for the level's opening pan to end and the first ninja to be tweened into the sling.
	private Ninja ChargeSling()
	{
		Engine.Run(4.5f);
		catapult = Find<Catapult>();
		return catapult.ninja;
	}

	// Touches the sling's middle and drags by the pull in four steps, without letting go.
	private void Pull(float dx, float dy)
	{
		for (int i = 0; i <= 4; i++) Touch(0, ScreenPoint(catapult.middleBeginPos + new Vector3(dx, dy, 0) * (i / 4f)));
	}

	// Two fingers at the screen's middle row go from one spread to another, then lift.
	private static void Pinch(float from, float to)
	{
		Touch(0, new Vector2(512 - from / 2, 300));
		Touch(1, new Vector2(512 + from / 2, 300));
		Input.SetTouch(0, new Vector2(512 - to / 2, 300));
		Touch(1, new Vector2(512 + to / 2, 300));
		Lift(0, 1);
	}

	[Fact]
	public void Job19_SlingPullAndShot()
	{
		LoadLevel();
		Ninja ninja = ChargeSling();
		bool shot = false;
		Messenger.AddListener("CatapultShot", () => shot = true);

		Pull(-3, -1);
		Assert.Equal(CatapultStatus.Strained, catapult.status);
		Assert.Equal(-9, ninja.transform.position.x, 3);
		Assert.Equal(-2.5f, ninja.transform.position.y, 3);
		Assert.True(catapult.switchOn.activeSelf && catapult.rubberSound.isPlaying);
		// Aimed at the finger: the shot goes the opposite way, right and up.
		Assert.True(ninja.throvSpeedVector.x < 0 && ninja.throvSpeedVector.y < 0);

		Lift(0);
		Assert.True(shot);
		Assert.Equal(CatapultStatus.Shot, catapult.status);
		Assert.Equal(NinjaStatus.InAir, ninja.Status);
		Assert.False(ninja.thisRigidbody2D.isKinematic);
		Assert.True(ninja.thisRigidbody2D.velocity.x > 0 && ninja.thisRigidbody2D.velocity.y > 0);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Job26_CameraSwipe()
	{
		LoadLevel();
		Engine.Step();
		tk2dCamera tk = Find<tk2dCamera>();
		float start = tk.transform.position.x;

		for (int i = 0; i <= 3; i++) Touch(0, new Vector2(400 + 100 * i, 400));
		// The scene follows the finger: 300 pixels at 100 a unit.
		Assert.Equal(start - 3, tk.transform.position.x, 3);

		Lift(0);
		Engine.Run(1);
		// Glides on and stops within a unit of the catapult, the view's left edge inside the trigger.
		Assert.InRange(tk.transform.position.x, -12 - tk.ScreenExtents.xMin, -5);
		Assert.Equal(0, Find<MoveCamera>().direction);
	}

	[Fact]
	public void Job27_CameraZoomAndFollow()
	{
		LoadLevel();
		Engine.Step();
		tk2dCamera tk = Find<tk2dCamera>();
		for (int i = 0; i < 3; i++) Pinch(900, 0);
		Assert.Equal(0.5f, tk.ZoomFactor);
		for (int i = 0; i < 6; i++) Pinch(0, 900);
		Assert.Equal(1.5f, tk.ZoomFactor);

		Ninja ninja = ChargeSling();
		Pull(-3, -1);
		Lift(0);
		ninja.transform.position = new Vector3(4, 5, 0);
		Engine.Run(1);
		Transform cam = tk.transform;
		Assert.True(cam.position.x > 0, "camera follows the ninja");
		Assert.True(tk.ZoomFactor < 1, "zooms out with the ninja's height");
		Assert.True(cam.position.x + tk.ScreenExtents.xMax <= 30 + 1e-3f);
	}

	[Fact]
	public void Job68_TouchRelay()
	{
		LoadLevel();
		_TouchManager relay = new GameObject("TouchRelay").AddComponent<_TouchManager>();
		List<string> heard = new List<string>();
		foreach (string name in new[] { "Began", "Moved", "Ended" })
			Messenger.AddListener<MyTouch, TouchPhase>(name, (t, phase) => heard.Add(name + " " + t.fingerId + " " + t.position.x));

		Input.SetMouse(true, new Vector3(100, 200, 0));
		Engine.Step();
		Input.SetMouse(true, new Vector3(150, 200, 0));
		Engine.Step(2);
		// The relay holds the frame's touches: the held button once.
		Assert.Single(relay.touches);
		Input.SetMouse(false, new Vector3(150, 200, 0));
		Engine.Step(2);
		Assert.Empty(relay.touches);
		Touch(3, new Vector2(300, 100));
		Touch(3, new Vector2(320, 100));
		Lift(3);
		Assert.Equal(new[] { "Began 10 100", "Moved 10 150", "Ended 10 150", "Began 3 300", "Moved 3 320", "Ended 3 320" }, heard);
	}

	[Theory]
	[InlineData(-0.6f, 0f, 0.6f, false)]
	[InlineData(-1.75f, 0f, 1.75f, true)]
	[InlineData(-4.8f, -1.4f, 3.5f, true)]
	public void SlingCancelsUnder20PercentClampsAndScalesSpeed(float dx, float dy, float length, bool fires)
	{
		LoadLevel();
		Ninja ninja = ChargeSling();
		Pull(dx, dy);
		Assert.Equal(length, catapult.middle.transform.localPosition.x, 3);
		Assert.Equal(22 * length / 3.5f * 2, ninja.throwSpeed, 3);

		Lift(0);
		Assert.Equal(fires ? CatapultStatus.Shot : CatapultStatus.Charged, catapult.status);
		Assert.Equal(fires ? NinjaStatus.InAir : NinjaStatus.InHolder, ninja.Status);
	}
}
