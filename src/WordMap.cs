using UnityEngine;

/// <summary>
/// The player's marker on the world map; the points' scenes and positions are set in the scene.
/// </summary>
public class WordMap : MonoBehaviour {

	public string[] levelNames;
	public Vector3[] pointPositions;
	
	/// <summary>
	/// Loads the scene of the point saved under "PointPlaying".
	/// </summary>
	public void PlayGame()
	{
		Application.LoadLevel(levelNames[PlayerPrefs.GetInt("PointPlaying",0)]);
	}
	
	public void ResetPoint()
	{
		transform.position = pointPositions[0];
	}
}
