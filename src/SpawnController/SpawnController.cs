/*
 * Pools animal instances and periodically reactivates one. Start fills _animals with inactive
 * copies split among four prefabs. Update calls Spawn whenever the accumulated time reaches
 * RateSpawn. Spawn swaps two random list entries, then reactivates the first inactive animal at a
 * random position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SpawnController : MonoBehaviour 
{
	public GameObject Duck;
	public GameObject Chicken;
	public GameObject Chick;
	public GameObject Pig;

	public int MaxSpawnAnimals;
	public int MinWidth, MaxHeigth, MinHeigth, MaxWidth;
	public double RateSpawn;

	List<GameObject> _animals;
	
	double _currentRateSpawn;

	void Start () 
	{
		_animals = new List<GameObject>();
		
		// Chick, chicken and duck each get 10% truncated and pig takes the rest, e.g.
		// MaxSpawnAnimals 25 gives 2, 2, 2 and 19.
		var maxChick = (int)(MaxSpawnAnimals * .1f);
		var maxChicken = (int)(MaxSpawnAnimals * .1f);
		var maxDuck = (int)(MaxSpawnAnimals * .1f);
		var maxPig = MaxSpawnAnimals - (maxChick + maxChicken + maxDuck);

		AddAnimal(Chick, maxChick);
		AddAnimal(Chicken, maxChicken);
		AddAnimal(Duck, maxDuck);
		AddAnimal(Pig, maxPig);

		// Starting the timer at RateSpawn makes the first Update spawn at once.
		_currentRateSpawn = RateSpawn;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_currentRateSpawn >= RateSpawn) 
		{
			Spawn();
			_currentRateSpawn = 0;
		}

		_currentRateSpawn += Time.deltaTime;
	}

	void Spawn()
	{
		var posArray1 = UnityEngine.Random.Range (0, MaxSpawnAnimals - 1);
		var posArray2 = UnityEngine.Random.Range (0, MaxSpawnAnimals - 1);
		var temp = _animals[posArray1];
		
		_animals [posArray1] = _animals [posArray2];
		_animals [posArray2] = temp;
		
		foreach (var animal in _animals) 
		{
			if (!animal.activeSelf) {
				
				// Chicken-tagged animals always start at x 0; others get a random integer x in
				// [MinWidth, MaxWidth).
				animal.transform.position = new Vector3((animal.tag.Equals("Chicken") ? 0 : UnityEngine.Random.Range(MinWidth, MaxWidth)), UnityEngine.Random.Range (MinHeigth, MaxHeigth), transform.position.z);
				animal.SetActive (true);

				break;
			}
		}
	}
	
	void AddAnimal(GameObject animal, int quantity)
	{
		for (int i = 0; i < quantity; i++) 
		{
			var _object = Instantiate (animal) as GameObject;

			_object.SetActive(false);

			// The list receives a clone of the deactivated instance, so that entry also starts
			// inactive.
			_animals.Add (Instantiate (_object) as GameObject);
		}
	}
}
