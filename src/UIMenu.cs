/*
 * Main-menu buttons: PlayGame loads the scene named in Map; QuitGame opens the quit dialog via
 * UIManager.
 */
using UnityEngine;

public class UIMenu : MonoBehaviour {

	public string Map;

	
	void Start () 
	{

	}

	public void PlayGame()
	{
		Application.LoadLevel(Map);
	}
	
	public void Rate()
	{

	}
	
	public void QuitGame()
	{
		
		UIManager.Instance.SetActiveUIQuitGame(true);
	}
	
	public void RateGame()
	{
		
	}
}
