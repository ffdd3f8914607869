using UnityEngine;

/// <summary>
/// The game's state across scenes: score, lives, coins, keys, the time left and the player.
/// </summary>
public class GameManager : PersistentSingleton<GameManager> {

	public int Points;
	public int Lifes;
	public int Coin;
	public int KeyItem;
	public int TimePlay;
	
	public Controller Player;
	
	public bool _checkCheckPoint;
	public bool checkPoint;
	public bool checkRetry;
	
	/// <summary>
	/// Keeps the time left and shows it on the HUD.
	/// </summary>
	public void SetTimePlay(int time)
	{
		TimePlay = time;
		UIManager.Instance.SetTime(time);
	}
	
	/// <summary>
	/// Zeroes the points and reads lives (3 when unset) and coins back from PlayerPrefs.
	/// </summary>
	public void Reset()
	{
		Points = 0;
		Lifes = PlayerPrefs.GetInt("Lifes",3);
		Coin = PlayerPrefs.GetInt("Coin",0);
	}
}
