/*
 * Chicken that moves vertically by DropRate and sideways by TranslateRate, bouncing between x -2
 * and 2; a touch hides it for five points.
 */
using UnityEngine;

public class ChickenBehaviour : AnimalsBehaviour 
{
	public float TranslateRate;

	public override void DownBehaviour ()
	{
		transform.position += new Vector3(0, DropRate * Time.deltaTime, 0);

		transform.Translate (TranslateRate * Time.deltaTime, 0, 0);

		//limitando transform e invertendo a direção
		transform.position = new Vector3 (Mathf.Clamp(transform.position.x, -2f, 2f), transform.position.y, transform.position.z);

		// At either clamped edge TranslateRate flips sign, e.g. 1.5 becomes -1.5, so the next
		// frame moves back inward.
		if (transform.position.x <= -2f || transform.position.x >= 2f) 
		{
			TranslateRate *= -1;
		}
	}

	public override void OnTouch()
	{
		this.gameObject.SetActive(false);
		MainGame.Points += 5;
	}
}
