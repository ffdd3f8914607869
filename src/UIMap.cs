/*
 * Handles world-map buttons: PressPlay starts play through the WordMap on Point; others load the
 * menu or shop scenes, open settings via UIManager, or buy the no_ads store item. CaiGiDo wipes
 * progress in PlayerPrefs, GameManager and WordMap, then reloads the scene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Soomla.Store;

public class UIMap : MonoBehaviour {

	public string backToMenu;
	public string caiGiDo;
	
	public GameObject Point;
	
	public GameObject ButtonAds;


	void Start () 
	{

	}

	
	public void PressPlay()
	{
		Point.GetComponent<WordMap>().PlayGame();
		
	}
	
	public void BackToMenu()
	{
		Application.LoadLevel(backToMenu);
	}
	
	public void CaiGiDo()
	{
		PlayerPrefs.SetInt("NumberUnlock",1);
		PlayerPrefs.SetInt("StatusPlayer",0);
		PlayerPrefs.SetInt("PointPlaying",0);
		
		PlayerPrefs.SetInt("DaCai",0);
		
		
		
		PersistentSingleton<GameManager>.Instance.Reset();
		Point.GetComponent<WordMap>().ResetPoint();

		Application.LoadLevel(Application.loadedLevel);

		
		// Clears flags Tutorial0 through Tutorial10.
		for(int i=0;i<11;i++)
		{
			PlayerPrefs.SetInt("Tutorial"+Convert.ToString(i),0);
		}
		
		
	}
	
	public void Setting()
	{
		UIManager.Instance.SetActiveUISetting(true);
	}
	
	public void PressButtonShop()
	{
		Application.LoadLevel("Shop Menu");
	}
	
	public void PressButtonAds()
	{
		StoreInventory.BuyItem ("no_ads");
	}
}
