/*
 * Base class for falling, touchable animals. Each frame Update runs the subclass's DownBehaviour
 * and deactivates the object once it is below y -6. It then calls OnTouch if a new touch ray hits
 * this object's collider. Last, it shifts the object sideways by accelerometer x and clamps x to
 * between -2.5 and 2.5.
 */
using UnityEngine;

public abstract class AnimalsBehaviour : MonoBehaviour {
	GameObject _animal;
	public float DropRate;
	public float AcelerometerInfluence;

	public abstract void DownBehaviour();
	public abstract void OnTouch();

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
		DownBehaviour();

		VerifyBounds();

		VerifyTouch();

		var accelerometerChange = Input.acceleration.x * Time.deltaTime * AcelerometerInfluence;

		transform.Translate (accelerometerChange, 0, 0);

		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -2.5f, 2.5f), transform.position.y, transform.position.z);

	}

	void VerifyBounds()
	{
		if (transform.position.y < -6)
		{
			gameObject.SetActive(false);
		}
	}

	void VerifyTouch()
	{
		if(Input.touchCount > 0)
		{
			// Only the Began phase counts, so a finger held on the animal calls OnTouch once
			// rather than every frame.
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				
				if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject == gameObject)
				{
					OnTouch();
				}
			}
		}
	}
}
