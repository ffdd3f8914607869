using UnityEngine;
using UnityEngine.UI;

public class UIHeart : MonoBehaviour {

	public Image bar;
	
	/// <summary>
	/// Fills the bar to the given share of full health.
	/// </summary>
	public void SetHealth(float health)
	{
		bar.fillAmount = health;
	}
}
