/*
 * Quit-confirmation dialog: SetActiveUI stores a show request that Update applies on the next
 * frame, OK quits the application, and KO sets check so Update hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIQuitGame : MonoBehaviour {

	public GameObject ImageQuitGame;
	public GameObject Image;
	public GameObject ButtonOK;
	public GameObject ButtonKO;
	public GameObject TextQuit;
	
	private bool activeUI;
	
	public AudioClip ClickSound;
	
	private bool check;
	
	public Image WhiteImage;
	
	void Start () 
	{
		ImageQuitGame.SetActive(false);
		Image.SetActive(false);
		ButtonOK.SetActive(false);
		ButtonKO.SetActive(false);
		TextQuit.SetActive(false);
		
		WhiteImage.enabled = false;
	}
	
	/// <summary>
	/// Each flag is cleared as it is handled, so a request runs once; if both are set in one frame
	/// the dialog ends hidden. SetActiveUI(false) only cancels a pending show.
	/// </summary>
	void Update()
	{
		if(activeUI)
		{
			activeUI = false;
			ImageQuitGame.SetActive(true);
			Image.SetActive(true);
			ButtonOK.SetActive(true);
			ButtonKO.SetActive(true);
			TextQuit.SetActive(true);
			
			WhiteImage.enabled = true;
		}
		
		if(check)
		{
			check = false;
			ImageQuitGame.SetActive(false);
			Image.SetActive(false);
			ButtonOK.SetActive(false);
			ButtonKO.SetActive(false);
			TextQuit.SetActive(false);
			
			WhiteImage.enabled = false;
		}
	}
	
	public void SetActiveUI(bool i)
	{
		activeUI = i;
	}
	
	public void UIButtonOK()
	{
		if(ClickSound!=null)
		{
			PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound,transform.position);
		}
		
		Application.Quit();
	}
	
	public void UIButtonKO()
	{
		if(ClickSound!=null)
		{
			PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound,transform.position);
		}
		
		check = true;
	}
}
