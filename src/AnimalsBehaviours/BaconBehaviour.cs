/*
 * Moves bacon vertically by DropRate per second; a touch hides it and adds one point.
 */
using UnityEngine;

public class BaconBehaviour : AnimalsBehaviour {
	public override void DownBehaviour ()
	{
		transform.position += new Vector3(0, DropRate * Time.deltaTime, 0);
	}

	public override void OnTouch()
	{
		this.gameObject.SetActive(false);
		MainGame.Points++;
	}
}
