/*
 * Enables the gyroscope at start; each GUI pass draws the current score near the top left and the
 * stored HighScore at x 600.
 */
using UnityEngine;

public class Scenario : MonoBehaviour 
{
	public GUIStyle FontStyle;

	void Start () 
	{
		Input.gyro.enabled = true;
	}

	void Update () 
	{
	}

	void OnGUI()
	{
		GUI.Label(new Rect(10, 10, 30, 30), MainGame.Points.ToString(), FontStyle);
		GUI.Label(new Rect(600, 10, 30, 30), "Highscore: \n" + PlayerPrefs.GetInt("HighScore").ToString(), FontStyle);
	}
}
