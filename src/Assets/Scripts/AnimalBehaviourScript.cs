/*
 * Animal behaviour separate from AnimalsBehaviour. Each frame it moves vertically by Speed and
 * hides itself below y -6. It mirrors x when past ±3.35 and hides itself when a touch ray hits it.
 * Last, it tilts by accelerometer x.
 */
using UnityEngine;

public class AnimalBehaviourScript : MonoBehaviour {

	public float Speed;
	public float AcelerometerInfluence;

	void Start () {
	}
	
	void Update () {
		transform.position += new Vector3(0, Speed * Time.deltaTime, 0);

		VerifyBounds ();
		VerifyTouch ();

		transform.Translate (Input.acceleration.x * Time.deltaTime * AcelerometerInfluence, 0, 0);
	}

	void VerifyTouch()
	{
		// Unlike AnimalsBehaviour, any touch phase counts, so a held finger is tested every frame.
		if (Input.touchCount > 0)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject == gameObject)
			{
					OnTouch();
			}
		}
	}

	void OnTouch()
	{
		gameObject.SetActive(false);
	}

	void VerifyBounds()
	{
		if (transform.position.y < -6)
		{
			gameObject.SetActive(false);
		}

		if(transform.position.x < -3.35f || transform.position.x > 3.35f)
		{
			transform.position = new Vector3(transform.position.x *-1, transform.position.y, transform.position.z);
		}

	}
}
