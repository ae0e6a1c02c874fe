// The start: the game's scene, and the Unity player reading the device from standard input.
using System;
using UnityEngine;

static T Animal<T>(string tag) where T : AnimalsBehaviour, new()
{
	// Each prefab starts inactive, so Player runs none of its components and the output loop skips
	// it. Its Collider is copied into any Instantiate clone, which lets Physics.Raycast hit that
	// clone and lets the loop print it.
	var prefab = new GameObject(tag) { tag = tag, activeSelf = false };
	prefab.AddComponent<Collider>();
	var animal = prefab.AddComponent<T>();
	animal.DropRate = -1;
	animal.AcelerometerInfluence = 3;
	return animal;
}

var spawner = new GameObject("Spawner").AddComponent<SpawnController>();
var pig = Animal<PigBehaviour>("Pig");
pig.Bacon = Animal<BaconBehaviour>("Bacon").gameObject;
pig.Bacon.AddComponent<Rigidbody>();
spawner.Pig = pig.gameObject;
spawner.Chick = Animal<ChickBehaviour>("Chick").gameObject;
spawner.Duck = Animal<DuckBehaviour>("Duck").gameObject;
var chicken = Animal<ChickenBehaviour>("Chicken");
chicken.TranslateRate = 1.5f;
spawner.Chicken = chicken.gameObject;
spawner.MaxSpawnAnimals = 20;
spawner.RateSpawn = 1;
spawner.MinWidth = -2;
spawner.MaxWidth = 3;
spawner.MinHeigth = 4;
spawner.MaxHeigth = 5;
new GameObject("Scenario").AddComponent<Scenario>();
var runner = new GameObject("Runner").AddComponent<AnimalBehaviourScript>();
runner.gameObject.AddComponent<Collider>();
runner.transform.position = new Vector3(0, 4, 0);
runner.Speed = -.5f;
runner.AcelerometerInfluence = 3;

// Each input line is one command. "tilt x" sets the sideways acceleration, "touch x y" adds one
// began touch at that screen point, and "wait n" runs n frames. Every other line, tilt and touch
// included, runs a single frame, so a touch is seen in exactly one frame.
for (string line; (line = Console.ReadLine()) != null;)
{
	var words = line.Split(' ');
	if (words[0] == "tilt")
	{
		Input.acceleration = new Vector3(float.Parse(words[1]), 0, 0);
	}
	if (words[0] == "touch")
	{
		Input.touches = [new Touch { position = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0), phase = TouchPhase.Began }];
	}
	for (var frame = words[0] == "wait" ? int.Parse(words[1]) : 1; frame > 0; frame--)
	{
		Player.Frame(1 / 30f);
	}
	Input.touches = [];
	// Only active objects with a Collider are printed, in screen pixels cut to whole numbers: an
	// object at world (0, 4) prints as 360 1152.
	foreach (var shown in Player.Scene.FindAll(o => o.activeSelf && o.GetComponent<Collider>() != null))
	{
		var point = Camera.main.WorldToScreenPoint(shown.transform.position);
		Console.WriteLine(shown.name + " at " + (int)point.x + " " + (int)point.y);
	}
	Player.Draw();
}
