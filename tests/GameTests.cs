/*
 * Drives the game scripts frame by frame through the stub Player: each test builds objects
 * straight into Player.Scene, sets a tilt or a touch, calls Player.Frame and checks positions,
 * activity and MainGame.Points. The scene, input, points and PlayerPrefs files are static and
 * shared, so the constructor resets them before each test and parallel runs are switched off.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests()
	{
		Player.Scene.Clear();
		Input.acceleration = new Vector3(1, 0, 0);
		MainGame.Points = 0;
	}

	/// <summary>
	/// Every made object gets a Collider, so the stub Physics.Raycast can hit it.
	/// </summary>
	static T Make<T>(string tag, float x = 0, float y = 0, bool active = true) where T : Component, new()
	{
		var made = new GameObject(tag) { tag = tag, activeSelf = active };
		made.transform.position = new Vector3(x, y, 0);
		made.AddComponent<Collider>();
		return made.AddComponent<T>();
	}

	/// <summary>
	/// The world point is turned into screen pixels so that Camera.ScreenPointToRay maps it back
	/// exactly, and the touch is cleared after one 0.1 s frame.
	/// </summary>
	static void Touch(Vector3 world)
	{
		Input.touches = [new Touch { position = Camera.main.WorldToScreenPoint(world), phase = TouchPhase.Began }];
		Player.Frame(.1f);
		Input.touches = [];
	}

	[Fact]
	public void SpawnerWakesOneAnimalEachRateSpawn()
	{
		var spawner = new GameObject("Spawner").AddComponent<SpawnController>();
		spawner.Chick = Make<ChickBehaviour>("Chick", active: false).gameObject;
		spawner.Duck = Make<DuckBehaviour>("Duck", active: false).gameObject;
		spawner.Chicken = Make<ChickenBehaviour>("Chicken", active: false).gameObject;
		spawner.Pig = Make<PigBehaviour>("Pig", active: false).gameObject;
		spawner.MaxSpawnAnimals = 10;
		spawner.RateSpawn = 1;
		spawner.MinWidth = 1;
		spawner.MaxWidth = 2;
		spawner.MinHeigth = 4;
		spawner.MaxHeigth = 5;

		// With 0.5 s frames and RateSpawn 1, the expected active count is (frame + 1) / 2 + 1, and
		// the extra one is the spawner. Frames 1 and 2 give 2, frame 3 gives 3, and frame 19 gives
		// 11, which is 10 animals, the MaxSpawnAnimals.
		for (var frame = 1; frame < 20; frame++)
		{
			Player.Frame(.5f);
			Assert.Equal((frame + 1) / 2 + 1, Player.Scene.Count(o => o.activeSelf));
		}
		var animals = Player.Scene.FindAll(o => o.activeSelf && o.tag != "Untagged");
		Assert.Equal("Chick Chicken Duck Pig Pig Pig Pig Pig Pig Pig", string.Join(" ", animals.Select(a => a.tag).OrderBy(t => t)));
		Assert.All(animals, a => Assert.Equal((a.tag == "Chicken" ? 0 : 1, 4f), (a.transform.position.x, a.transform.position.y)));
	}

	[Fact]
	public void AnimalFallsTiltsAndLeaves()
	{
		var chick = Make<ChickBehaviour>("Chick");
		chick.DropRate = -1;
		chick.AcelerometerInfluence = 10;
		Player.Frame(.3f);
		// The expected y of −0.3 equals DropRate −1 times the 0.3 s frame.
		Assert.Equal((2.5f, -.3f), (chick.transform.position.x, chick.transform.position.y));

		chick.transform.position = new Vector3(0, -5.95f, 0);
		Player.Frame(.1f);
		Assert.False(chick.gameObject.activeSelf);
	}

	[Fact]
	public void ChickenZigZags()
	{
		var chicken = Make<ChickenBehaviour>("Chicken");
		chicken.TranslateRate = 4;
		// TranslateRate 4 over 0.25 s frames is one unit a frame, and the expected x turns back at
		// 2 and at −2.
		foreach (var x in new[] { 1, 2, 1, 0, -1, -2, -1 })
		{
			Player.Frame(.25f);
			Assert.Equal(x, chicken.transform.position.x, 3);
		}
	}

	[Fact]
	public void TouchHidesAndScores()
	{
		var chick = Make<ChickBehaviour>("Chick", 0, -3);
		var duck = Make<DuckBehaviour>("Duck");
		var chicken = Make<ChickenBehaviour>("Chicken", 0, 3);

		// (2, 3) lies 2 units from the chicken at (0, 3), outside the half-unit square Raycast
		// hits, so nothing scores.
		Touch(new Vector3(2, 3, 0));
		Assert.Equal(0, MainGame.Points);
		Touch(chick.transform.position);
		Touch(chick.transform.position);
		Assert.Equal(1, MainGame.Points);
		Touch(duck.transform.position);
		Assert.Equal(3, MainGame.Points);
		Touch(chicken.transform.position);
		Assert.Equal(8, MainGame.Points);
		Assert.Empty(Player.Scene.FindAll(o => o.activeSelf));
	}

	[Fact]
	public void PigBurstsIntoBacons()
	{
		var pig = Make<PigBehaviour>("Pig", 1);
		pig.Bacon = Make<BaconBehaviour>("Bacon", active: false).gameObject;
		pig.Bacon.AddComponent<Rigidbody>();

		Touch(pig.transform.position);
		Player.Frame(.3f);
		var bacons = Player.Scene.Where(o => o.activeSelf).Select(b => b.transform.position).ToList();
		Assert.Equal(3, MainGame.Points);
		// The three active objects are the bacons in scene order: one left of 0, one right of 2,
		// and the last still at the pig's x of 1.
		Assert.True(bacons.Count == 3 && bacons[0].x < 0 && bacons[1].x > 2 && bacons[2].x == 1);
		Touch(bacons[2]);
		Assert.Equal(4, MainGame.Points);
	}

	[Fact]
	public void HighScoreNeverGoesDown()
	{
		// The high score persists across runs in the file PlayerPrefs.HighScore, so the test
		// starts 2 above whatever is already stored.
		var high = PlayerPrefs.GetInt("HighScore") + 2;
		MainGame.Points = high;
		MainGame.Points = 1;
		Assert.Equal(high, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void ScenarioDrawsPointsAndHighScore()
	{
		new GameObject("Scenario").AddComponent<Scenario>();
		var screen = new System.IO.StringWriter();
		Console.SetOut(screen);
		MainGame.Points = 7;
		Player.Frame(.1f);
		Player.Draw();
		Assert.True(Input.gyro.enabled);
		Assert.Equal("7\nHighscore: \n" + PlayerPrefs.GetInt("HighScore") + "\n", screen.ToString());
	}

	[Fact]
	public void AnimalBehaviourScriptWrapsAndHides()
	{
		var script = Make<AnimalBehaviourScript>("Runner", 3.3f);
		script.Speed = -1;
		script.AcelerometerInfluence = 2;
		Player.Frame(.1f);
		Player.Frame(.1f);
		// Two 0.1 s frames at Speed −1 give y −0.2, while x is expected to have moved from 3.3 to
		// the opposite side, −3.3.
		Assert.Equal(-3.3f, script.transform.position.x, 3);
		Assert.Equal(-.2f, script.transform.position.y, 3);

		Touch(script.transform.position);
		Assert.False(script.gameObject.activeSelf);
		Assert.Equal(0, MainGame.Points);
	}
}
