/*
 * Shows the death panel: Start hides every part and SetActiveUIPlayerDie turns them all on. Retry
 * plays the click sound, hides the panel and reloads the current scene only while GameManager has
 * lives left; QuitMap plays the click sound and loads the scene named World map.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerDie : MonoBehaviour {
	
	public Image imageWhite;
	public Image imageTitle;
	public Image imageSettingBoard;

	public GameObject ButtonRetry;
	public GameObject ButtonQuit;
	public Text textQuit;
	
	public AudioClip ClickSound;

	private bool active;
	void Start () 
	{
		imageWhite.enabled = false;
		imageTitle.enabled = false;
		imageSettingBoard.enabled = false;
		ButtonRetry.SetActive(false);
		ButtonQuit.SetActive(false);
		textQuit.enabled = false;
	}
	
	public void SetActiveUIPlayerDie(bool x)
	{
		active = true;
		imageWhite.enabled = true;
		imageTitle.enabled = true;
		imageSettingBoard.enabled = true;
		ButtonRetry.SetActive(true);
		ButtonQuit.SetActive(true);
		textQuit.enabled = true;
	}
	
	
	public void Retry()
	{
		if(ClickSound!=null)
		{
			PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound,transform.position);
		}
		imageWhite.enabled = false;
		imageTitle.enabled = false;
		imageSettingBoard.enabled = false;
		ButtonRetry.SetActive(false);
		ButtonQuit.SetActive(false);
		textQuit.enabled = false;
		// With zero lives no reload happens here, but checkRetry is still set on GameManager.
		if(PersistentSingleton<GameManager>.Instance.Lifes>0)
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		
		PersistentSingleton<GameManager>.Instance.checkRetry = true;
		
	}
	
	public void QuitMap()
	{
		if(ClickSound!=null)
		{
			PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound,transform.position);
		}
		
		Application.LoadLevel("World map");
		
	}
}
