/*
 * Plays camera gestures, taps and waits on a Device and checks the compass, camera movement and
 * limits, wandering animals, driving cars, ground tiles and the CropTesting scene layout.
 * Coordinates are pulled from shown lines with position and the camera's last state with camera,
 * while repeat builds long command lists.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The compass, the camera, the living world and the crop testing scene.
public class WorldTests
{
	/// <summary>
	/// Flattens times copies of the commands in order, so repeat(2, "a", "b") gives a, b, a, b.
	/// </summary>
	static string[] repeat(int times, params string[] commands) => Enumerable.Repeat(commands, times).SelectMany(c => c).ToArray();

	/// <summary>
	/// Parses the first parenthesised triple, such as (6.00, 40.00, -4.00), into floats with the
	/// invariant culture, so a locale with comma decimals cannot break it.
	/// </summary>
	static float[] position(string shown) => Regex.Match(shown, @"\((.*?)\)").Groups[1].Value.Split(", ").Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();

	/// <summary>
	/// Drops the leading active or inactive word from the camera's last shown line, leaving its
	/// position and field of view.
	/// </summary>
	static string camera(string output) => string.Join(" ", Device.shown(output, "Main Camera").Last().Split(' ').Skip(1));

	[Fact]
	public void theCompassShowsFarFromTheHouseAndBringsTheViewBack()
	{
		using Device phone = new Device().with("150.0", 0);
		// Three leftward drags take the view far enough for the compass to appear; pressing it
		// must bring the camera back to (0, 40, 0) at fov 20 and hide the compass again.
		string output = phone.play(new[] { "wait 1", "show Compass" }.Concat(repeat(3, "drag 540 960 100 960")).Concat(new[] { "wait 1", "show Compass", "press CompassButton", "wait 2",
			"show Main Camera", "wait 1", "show Compass" }).ToArray());
		Assert.Equal(new[] { "inactive", "active", "inactive" }, Device.shown(output, "Canvas/Compass").Select(s => s.Split(' ')[0]));
		Assert.Equal("(0.00, 40.00, 0.00) fov 20", camera(output));
	}

	[Fact]
	public void theCameraDragsZoomsAndFocusesOnATappedFarm()
	{
		using Device phone = new Device().with("150.0", 0).farms(("Wheat", 0, 6, -4, 0));
		// One drag from x 540 to 100 puts the camera at an x starting with 10; pinching 400 and
		// then -150 gives fov 16.75; tapping the farm at (6, -4) centres the camera on it at fov
		// 15.
		string output = phone.play("wait 1", "drag 540 960 100 960", "wait 0.5", "show Main Camera", "pinch 400", "pinch -150", "show Main Camera", "tap 6 -4", "wait 2",
			"show Main Camera", "show ObjectDialog/Title");
		string[] views = Device.shown(output, "Main Camera");
		Assert.StartsWith("active (10.", views[0]);
		Assert.EndsWith("fov 16.75", views[1]);
		Assert.Equal("active (6.00, 40.00, -4.00) fov 15", views[2]);
		Assert.EndsWith(" Wheat", Device.shown(output, "Canvas/ObjectDialog/Title")[0]);
	}

	[Fact]
	public void theCameraStaysWithinItsBoundsAndZoomLimits()
	{
		using Device phone = new Device().with("150.0", 0);
		string output = phone.play(repeat(5, "drag 100 100 1000 1800").Concat(new[] { "pinch 800", "show Main Camera" }).Concat(repeat(8, "drag 1000 1800 100 100"))
			.Concat(new[] { "pinch -700", "pinch -700", "show Main Camera" }).ToArray());
		string[] views = Device.shown(output, "Main Camera");
		// Dragging and pinching far past the limits must clamp at (-54, -54) with fov 13 one way
		// and at (28, 28) with fov 27 the other way.
		Assert.Equal("active (-54.00, 40.00, -54.00) fov 13", views[0]);
		Assert.Equal("active (28.00, 40.00, 28.00) fov 27", views[1]);
	}

	[Fact]
	public void animalsWanderCarsDriveTheGroundFollowsAndPensShareAFence()
	{
		using Device phone = new Device();
		// Car names run from car-45 to car39 in steps of 7; each is shown at 0.07 s and again one
		// second later.
		string[] cars = Enumerable.Range(0, 13).Select(i => "show Cars/car" + (7 * i - 45)).ToArray();
		string driving = phone.play(new[] { "wait 0.07" }.Concat(cars).Append("wait 1").Concat(cars).ToArray());
		// The same phone is reseeded with two adjacent chicken pens at x 2 and 3 and a sheep pen,
		// then sampled every second for a minute.
		string output = phone.with("150.0", 0, ("animalsIndex", "1")).farms(("Chicken", 3, 2, -2, 0), ("Chicken", 3, 3, -2, 0), ("Sheep", 3, 8, -2, 0)).play(new[] { "wait 1", "show Fence" }.Concat(repeat(60, "wait 1", "show farm0/entity0", "show farm2/entity0", "show Generator"))
			.Concat(new[] { "wait 0.1", "show Generator" }).Concat(repeat(4, "drag 100 100 1000 1800")).Concat(new[] { "wait 1", "show Ground(Clone)", "show" }).ToArray());
		string[] fences = Device.shown(output, "farm0/Fence").Concat(Device.shown(output, "farm1/Fence")).ToArray();
		Assert.Equal(8, fences.Length);
		// Of the eight fence pieces of the two chicken pens, the ones at x 2.5, the line the pens
		// share, must be exactly the inactive ones.
		Assert.All(fences, f => Assert.Equal(f.StartsWith("active"), position(f)[0] != 2.5f));

		// Each car name yields four positions, two per show, one in each lane at z -39.55 and
		// -40.45.
		foreach (float[][] car in cars.Select(c => Device.shown(driving, c.Substring(5)).Select(position).ToArray()))
		{
			Assert.Equal(new[] { -39.55f, -40.45f, -39.55f, -40.45f }, car.Select(c => c[2]));
			Assert.All(car.Take(2), c => Assert.InRange(c[0], -46.1f, 39.1f));
			// Over one second the -39.55 lane moves +3 in x and the other lane -3; IEEERemainder
			// by 91 absorbs a wrap, so a car going from 38 to -50 still counts as 3 (-88 + 91).
			Assert.Equal(3f, Math.IEEERemainder(car[2][0] - car[0][0], 91), 2);
			Assert.Equal(-3f, Math.IEEERemainder(car[3][0] - car[1][0], 91), 2);
		}

		float[][] chicken = Device.shown(output, "farm0/entity0").Select(position).ToArray();
		// The chicken must visit more than 20 spots, stay within 0.7 of z -2 and of x 2 or 3, and
		// at least once jump back to within 0.1 of (2, -2).
		Assert.True(chicken.Select(c => (c[0], c[2])).Distinct().Count() > 20);
		Assert.All(chicken, c => Assert.True(Math.Min(Math.Abs(c[0] - 2), Math.Abs(c[0] - 3)) < 0.7 && Math.Abs(c[2] + 2) < 0.7, string.Join(", ", c)));
		Assert.Contains(Enumerable.Range(1, chicken.Length - 1), i => Math.Abs(chicken[i][0] - chicken[i - 1][0]) + Math.Abs(chicken[i][2] - chicken[i - 1][2]) > 0.3f
			&& Math.Abs(chicken[i][0] - 2) + Math.Abs(chicken[i][2] + 2) < 0.1f);
		// Walks last from the least to the most walk time (2 to 6 s for a chicken), and a sheep walks on the heading it turned to.
		string moves = string.Concat(Enumerable.Range(1, chicken.Length - 1).Select(i => chicken[i][0] != chicken[i - 1][0] || chicken[i][2] != chicken[i - 1][2] ? 'm' : '.'));
		// The string has one letter per one-second sample, so a bounded run of m between dots
		// shows a walk that both starts and stops.
		Assert.Matches(@"\.m{2,4}\.", moves);
		string[] sheep = Device.shown(output, "farm2/entity0");
		// At some sample the sheep moved in z while its angle was between 31 and 329 degrees.
		Assert.Contains(Enumerable.Range(1, sheep.Length - 1), i => position(sheep[i])[2] != position(sheep[i - 1])[2] && Math.Abs(int.Parse(Regex.Match(sheep[i], @"angle (\d+)").Groups[1].Value) - 180) < 150);

		// The generator's height takes exactly two values across the samples, 1.00 and 1.01.
		Assert.Equal(new[] { "1.00", "1.01" }, Device.shown(output, "Generator").Select(g => position(g)[1].ToString("F2", CultureInfo.InvariantCulture)).Distinct().OrderBy(y => y));
		float[][] ground = Device.shown(output, "Ground(Clone)").Select(position).ToArray();
		// After four drags the ground consists of nine tiles on a 30-unit grid at x and z of -90,
		// -60 and -30.
		Assert.Equal(new[] { -90f, -60f, -30f }, ground.Select(g => g[0]).Distinct().OrderBy(x => x));
		Assert.Equal(new[] { -90f, -60f, -30f }, ground.Select(g => g[2]).Distinct().OrderBy(z => z));
		Assert.Equal(9, ground.Select(g => (g[0], g[2])).Distinct().Count());
		Assert.Equal("30.0", Device.screen(output)["Canvas/FPSText"]);
	}

	[Fact]
	public void theCropTestingSceneLaysOutEveryFarmAndCyclesTheStages()
	{
		using Device phone = new Device { scene = "CropTesting" };
		string output = phone.play("wait 0.5", "show EmptyCropFarm(Clone)", "show Crop19(Clone)", "show Pen(Clone)", "show Hive(Clone)", "show Trees/Stage0(Clone)", "show Bushes/Stage0(Clone)",
			"wait 3", "show Trees/Stage1(Clone)", "show Trees/Stage0(Clone)", "show Bushes/Stage1(Clone)", "wait 3", "show Trees/Stage2(Clone)", "wait 3", "show Trees/Stage0(Clone)");
		// column joins the position groups of every shown line for a path, at formats a point at
		// ground level, and columns lists z = from, from - 2, and so on for count rows, leaving
		// out row skip.
		string column(string path) => string.Join(" ", Device.shown(output, path).Select(s => Regex.Match(s, @"\(.*?\)").Value));
		string at(float x, float z) => string.Format(CultureInfo.InvariantCulture, "({0:F2}, 0.00, {1:F2})", x, z);
		string columns(int x, int from, int count, int skip = 99) => string.Join(" ", Enumerable.Range(0, count).Where(a => a != skip).Select(a => at(x, from - 2 * a)));
		// Empty crop farms sit at x -7 from z 2 down to -36, and the Crop19 plants of the last
		// farm sit 0.2 to either side of (-7, -36).
		Assert.Equal(columns(-7, 2, 20), column("Crops/EmptyCropFarm(Clone)"));
		Assert.Equal(string.Join(" ", at(-7.2f, -35.8f), at(-7.2f, -36.2f), at(-6.8f, -35.8f), at(-6.8f, -36.2f)), column("Crops/EmptyCropFarm(Clone)/Crop19(Clone)"));
		// Pens leave out row 8, at z -12, where the hive stands.
		Assert.Equal(columns(-13, 4, 20, 8), column("Animals/Pen(Clone)"));
		Assert.Equal(at(-13, -12), column("Animals/Hive(Clone)"));
		// Stage0 trees are listed twice, at 0.5 s and again at the end, so the stages cycle back;
		// Stage1 and Stage2 appear at the 3 s and 6 s steps in between.
		Assert.Equal(columns(-9, 2, 20) + " " + columns(-9, 2, 20), column("Trees/Stage0(Clone)"));
		Assert.Equal(columns(-9, 2, 20), column("Trees/Stage1(Clone)"));
		Assert.Equal(columns(-9, 2, 20), column("Trees/Stage2(Clone)"));
		Assert.Equal(columns(-11, 2, 20), column("Bushes/Stage0(Clone)"));
		Assert.Equal(columns(-11, 2, 20), column("Bushes/Stage1(Clone)"));
	}
}
