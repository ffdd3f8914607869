using UnityEngine;

public class UITutorial : MonoBehaviour {

	public GameObject Tutorial;
	public GameObject HelpTutorial;
	public GameObject[] SpriteTutorial;
	
	public void SetActiveTutirial(bool x)
	{
		Tutorial.SetActive(x);
	}
	
	public void SetHelpTutorial(bool x)
	{
		HelpTutorial.SetActive(x);
	}
	
	/// <summary>
	/// Shows picture i alone.
	/// </summary>
	public void SetSpriteTutorial(int i)
	{
		for(int j=0;j<SpriteTutorial.Length;j++)
		{
			SpriteTutorial[j].SetActive(j==i);
		}
	}
}
