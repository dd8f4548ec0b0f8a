/*
 * Checks the race scene's props by stepping Engine.Frame and reading component fields and
 * transforms found with FindObjectsOfType. It covers turning decor, crossing cars, coins, wheels,
 * ramps, the thief car, street lights and the frame-time readout. Step sizes are checked per
 * frame, and durations are counted in frames at 60 per second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests
{
	const string Race = "scene_mainRun";

	static List<T> All<T>() where T : Component => ((T[])Object.FindObjectsOfType(typeof(T))).ToList();

	/// <summary>
	/// A prop counts as on the road when its grandparent is RoadContainer, and the decor test skips
	/// all others.
	/// </summary>
	static bool OnRoad(Component item) => item.transform.parent.parent.name == "RoadContainer";

	[Fact]
	public void SceneryTurnsAsideOnceItPassesTheCamera()
	{
		Game.Run(Race);
		HashSet<decorsTourne> turned = new HashSet<decorsTourne>();
		for (int frame = 0; frame < 60 * 60; frame++)
		{
			Engine.Frame();
			// Until checked, a piece must stay at (-20, 0, 50). Once checked it is recorded as
			// turned.
			foreach (decorsTourne decor in All<decorsTourne>().Where(OnRoad))
				if (decor.@checked == 0) Assert.Equal(new Vector3(-20, 0, 50), decor.transform.localPosition);
				else turned.Add(decor);
		}
		Assert.Contains(turned, decor => decor.direction == 90);
		Assert.Contains(turned, decor => decor.direction == -90);
		// A piece with direction -90 ends at x 45, z 86, facing 270, while direction 90 ends at x
		// -34.83, z 96, facing 90.
		Assert.All(turned, decor =>
		{
			Assert.Equal(decor.direction == -90 ? 45 : -34.83f, decor.transform.localPosition.x);
			Assert.Equal(decor.direction == -90 ? 50 + 36 : 50 + 46, decor.transform.localPosition.z, 3);
			Assert.Equal(decor.direction == -90 ? 270 : 90, decor.transform.rotation.eulerAngles.y, 1);
		});
	}

	[Fact]
	public void CrossingCarsRollTheirChanceOnceAndMoveBySpeed()
	{
		Game.Run(Race, "wait:10");
		List<traverse> cars = All<traverse>();
		// activate is a z trigger between 25 and 324, and unchecked cars have not yet reached it.
		Assert.All(cars, car => Assert.InRange(car.activate, 25, 324));
		Assert.All(cars.Where(car => car.@checked == 0), car => Assert.True(car.transform.position.z >= car.activate));
		// Checked 1 is a car whose roll failed, left with chance 0 at x 8. Checked 2 has chance
		// 100 and moves.
		Assert.All(cars.Where(car => car.@checked == 1), car => Assert.Equal((0, 8f), (car.chances, car.transform.localPosition.x)));
		Assert.All(cars.Where(car => car.@checked == 2), car => Assert.Equal(100, car.chances));
		Dictionary<traverse, Vector3> before = cars.ToDictionary(car => car, car => car.transform.localPosition);
		Engine.Frame();
		foreach (traverse car in cars.Where(car => car.@checked == 2))
		{
			Vector3 step = car.transform.localPosition - before[car];
			// Per frame, direction 0 moves -0.1 in x, direction 1 moves +0.1 in x, and any other
			// direction moves -0.3 in z.
			Vector3 expected = car.direction == 0 ? new Vector3(-0.1f, 0, 0) : car.direction == 1 ? new Vector3(0.1f, 0, 0) : new Vector3(0, 0, -0.3f);
			Assert.Equal(expected.x, step.x, 3);
			Assert.Equal(expected.z, step.z, 3);
		}
		Assert.Contains(cars, car => car.@checked == 2 && car.direction == 2);
		Assert.Contains(cars, car => car.@checked == 1);
	}

	[Fact]
	public void CoinsSpinAndWheelsTurnOnlyWhenTheSavedSpeedWasAboveZero()
	{
		Game.Run(Race, "wait:5");
		piece coin = All<piece>().Last();
		float angle = coin.transform.rotation.eulerAngles.z;
		for (int i = 0; i < 6; i++) Engine.Frame();
		// Six frames turn the coin 25 degrees about z. Adding 360 before the modulo handles
		// wrap-around.
		Assert.Equal(25, (coin.transform.rotation.eulerAngles.z - angle + 360) % 360, 1);

		List<roue> wheels = All<roue>();
		Assert.Contains(wheels, wheel => wheel.transform.parent.name == "voitureJoueur");
		Quaternion[] before = wheels.Select(wheel => wheel.transform.rotation).ToArray();
		Engine.Frame();
		// In the race every wheel, including the player car's, turns on each frame. In the shop
		// and game over scenes, wheel rotations stay at identity.
		Assert.All(wheels.Select((wheel, i) => (wheel, i)), w => Assert.NotEqual(before[w.i].x, w.wheel.transform.rotation.x));

		foreach (string scene in new[] { "scene_boutique", "scene_gameOver" })
		{
			Game.Run(scene, "wait:1");
			Assert.All(All<roue>(), wheel => Assert.Equal(Quaternion.identity.w, wheel.transform.rotation.w));
		}
	}

	[Fact]
	public void RampsRemoveTrafficCarsThatMeetThem()
	{
		// A ramp removes a TrafficCar it touches but leaves TrafficBurlgar in place.
		Game.Run(Race, "touch:Tremplin:TrafficCar");
		Assert.Null(GameObject.Find("TrafficCar"));
		Game.Run(Race, "touch:Tremplin:TrafficBurlgar");
		Assert.NotNull(GameObject.Find("TrafficBurlgar"));
	}

	[Fact]
	public void TheThiefStaysBetweenItsHeightsAndJumpsOffRamps()
	{
		// Once the intro's tween has brought it to z 120.
		Game.Run(Race, "wait:8.5", "touch:VoleursCar:Tremplin");
		Transform thief = GameObject.Find("VoleursCar").transform;
		// The ramp gives the thief an upward velocity of 500/60.
		Assert.Equal(500f / 60, thief.GetComponent<Rigidbody>().velocity.y, 4);
		// A height above 7 is clamped to 7, one below -0.8 is raised to -0.8, and 3 is kept.
		foreach (var (set, kept) in new[] { (9f, 7f), (-2f, -0.8f), (3f, 3f) })
		{
			thief.position = new Vector3(thief.position.x, set, thief.position.z);
			Engine.Frame();
			Assert.Equal(kept, thief.position.y);
		}
	}

	[Fact]
	public void StreetLightTakesTheDefaultsAndFlickersStepByStep()
	{
		Game.Run(Race);
		lightSoftFlicker plain = GameObject.Find("Lampadaire0").GetComponent<lightSoftFlicker>();
		// Lampadaire0 keeps the default settings listed here.
		Assert.Equal((10, 5, 5, 1f, 0.25f, 1f, 20), (plain.SetupDelayBetweenFlickerMax, plain.SetupDelayBetweenFlickerMin, plain.SetupDelayBetweenTwoTests,
			plain.SetupIntensityMax, plain.SetupIntensityMin, plain.SetupIntensityNormal, plain.SetupFlickerChances));
		Assert.Equal(plain.DefaultFlicker, plain.SetupFlicker);

		// The light that always flickers: each step's intensity and how many frames it lasts, then the pause.
		Light light = GameObject.Find("Lampadaire1").light;
		// Records each run of one intensity value and how many frames it lasted.
		List<(float intensity, int frames)> steps = new List<(float, int)> { (light.intensity, 1) };
		for (int frame = 0; frame < 60 * 12; frame++)
		{
			Engine.Frame();
			if (light.intensity == steps.Last().intensity) steps[^1] = (light.intensity, steps[^1].frames + 1);
			else steps.Add((light.intensity, 1));
		}
		// Lampadaire1 alternates between 0.25 and 1. Steps last 6 frames, except the first and the
		// sixth, which last 30.
		Assert.Equal(new[] { 0.25f, 1, 0.25f, 1, 0.25f, 1, 0.25f, 1, 0.25f }, steps.Take(9).Select(step => step.intensity));
		Assert.Equal(new[] { 30, 6, 6, 6, 6, 30, 6 }, steps.Take(7).Select(step => step.frames));
		// The pause at steps[7] lasts 5 to 9 seconds of frames, plus 2 frames of slack.
		Assert.InRange(steps[7].frames, 60 * 5, 60 * 9 + 2);
	}

	[Fact]
	public void FrameTimeReadoutStartsAfterFourSeconds()
	{
		// Before four seconds the readout label has no values.
		Assert.Contains("text TXT_DeltaTime: ", Game.Run(Race, "wait:3.9"));
		var lines = Game.Run(Race, "set:PPREF_CarPlayer=2", "wait:4.5");
		string readout = lines.Single(line => line.StartsWith("text TXT_DeltaTime: "));
		// Every frame is 1/60 s, the printed FPS is 59, and car 2 reports speed 3.25 and handle
		// 0.15.
		Assert.StartsWith("text TXT_DeltaTime: Actuel : 0.016666668\\nMin : 0.016666668\\nMax : 0.016666668\\nTotal : 4.5", readout);
		Assert.EndsWith("\\nFPS : 59\\nSpeed : 3.25\\nPlayer X : 5\\nHandle : 0.15", readout);
		Assert.Contains("\\nMoyenne : 0.01666", readout);
	}
}
