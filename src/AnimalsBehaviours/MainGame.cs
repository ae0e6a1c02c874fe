/*
 * Holds the shared score; every assignment to Points also raises the stored HighScore preference
 * when the new score exceeds it.
 */
using UnityEngine;

public static class MainGame
{
	static int points;

	public static int Points
	{
		set
		{
			points = value;
			if(PlayerPrefs.GetInt("HighScore") < points)
			{
				PlayerPrefs.SetInt("HighScore", points);
			}
		}
		get{ return points; }
	}
}
