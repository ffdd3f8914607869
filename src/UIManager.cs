/*
 * Drives the in-game HUD and the overlay panels for level, world map, menu and shop scenes,
 * reached through the lazily found static Instance. Awake picks the panel layout from the atShop,
 * atWorldMap and atMenu flags and attaches a Service component to the main camera, which the
 * stage-clear and buy-lives paths later use to show ads. During a level, FixedUpdate runs a
 * one-second countdown in time, pushes it to GameManager, handles time-out, and slides HeadWhite1
 * along a progress bar as the player moves between StartLevel and EndLevel. Most other methods
 * copy GameManager values into text fields or forward show and hide requests to panel components.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {
	
	public GameObject ButtonPause;
	public GameObject TimeSplash;
	
	public GameObject LeftPanel;
	public GameObject RightPanel;
	public GameObject RightUpPanel;
	public GameObject LeftUpPanel;
	public GameObject WorldMapPanel;

	public Text LevelText;
	public Text LifesText;
	public Text CoinText;
	public Text PointsText;
	public Text TimeText;
	
	public Image HeadWhite;
	
	
	public GameObject UIDiamond1;
	public GameObject UIDiamond2;
	public GameObject UIDiamond3;
	
	//UI
	public GameObject mStageClear;
	public GameObject UIGameOver;
	public GameObject UISetting;
	public GameObject UIQuitGame;
	public Image BlackImage;
	
	/// <summary>
	/// Cached by Instance on first access.
	/// </summary>
	protected static UIManager _instance;

	public bool atWorldMap;

	public GameObject UITutorial;
	public GameObject UIMenu;
	public GameObject UIQuitGamePlay;
	public GameObject UIHeart;
	public GameObject UIPlayerDie;
	public GameObject UIShop;
	public GameObject UIBuy5Lifes;
	public GameObject UIUpdateLevel;
	public Text textKey;
	public GameObject UIBuyKey;
	public bool pauseGame;

	public Image HeadWhite1;
	public GameObject StartLevel;
	public GameObject EndLevel;
	
	
	private Transform _player;
	/// <summary>
	/// Player position at the last progress-bar update; FixedUpdate moves the head icon by the x
	/// change since this point.
	/// </summary>
	private Vector3 _lastPosition;
	
	
	
	//time count
	public bool activeTime = true;
	/// <summary>
	/// Remaining level seconds; FixedUpdate lowers it by one per completed Invoke of Time.
	/// </summary>
	public int time = 300;
	/// <summary>
	/// True while a call to Time is pending, so only one decrement is scheduled at a time.
	/// </summary>
	private bool checkTime;
	
	//position player
	private Vector3 startPosPlayer;
	
	/// <summary>
	/// Head icon's local position at level start, restored when the player goes back left of their
	/// start point.
	/// </summary>
	private Vector3 StartPosHead;

	public bool atMenu;
	public bool atShop;

	private GameObject _camera;
	
	//end time
	public bool bonusMap;
	public GameObject UITimeOut;
	/// <summary>
	/// Set by SetEndLevel; stops the countdown and the time-out checks in FixedUpdate.
	/// </summary>
	private bool finishLevel;
	/// <summary>
	/// Makes the time-out outcome fire only once.
	/// </summary>
	private bool endTime;
	
	
	/// <summary>
	/// Searches the scene with FindObjectOfType on first use, and again whenever the cached
	/// reference compares equal to null, such as after its object is destroyed. Returns null if no
	/// UIManager is in the scene.
	/// </summary>
	public static UIManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(UIManager)) as UIManager;
			}			
			
			return _instance;
		}
	}
	
	/// <summary>
	/// Toggles the five HUD texts, skipping any that are unassigned.
	/// </summary>
	public void SetHBUIActive(bool state)
	{
		
		
		if(LevelText!=null)
			LevelText.enabled = state;
		if(LifesText!=null)
			LifesText.enabled = state;
		if(CoinText!=null)
			CoinText.enabled = state;
		if(PointsText!=null)
			PointsText.enabled = state;
		if(TimeText!=null)
			TimeText.enabled = state;
		
	}
	
	public virtual void SetTimeSplash(bool state)
	{
		
		
		if(TimeSplash!=null)
		{
			TimeSplash.SetActive(state);
		}
	}
	
	public GameObject BackGroundHealth;
	
	public virtual void RefreshPoints()
	{
		
		if(PointsText!=null)
		{
			// Format "00000000" pads to eight digits, so 1234 points shows as 00001234.
			PointsText.text = "分数 : "+PersistentSingleton<GameManager>.Instance.Points.ToString("00000000");
		}
	}
	
	
	
	public virtual void SetLevelName(string name)
	{
		
		if(LevelText!=null)
		{
			LevelText.text = "关卡 : " + name;
			// The generic label written above stays for any name other than the four bonus names
			// below.
			switch(name)
			{
			case "Bonus 01":
				LevelText.text = "关卡 : 奖励 01";
				break;
			case  "Bonus 02":
				LevelText.text = "关卡 : 奖励 02";
				break;
			case  "Bonus 03":
				LevelText.text = "关卡 : 奖励 03";
				break;
			case "Bonus 04":
				LevelText.text = "关卡 : 奖励 04";
				break;
				
			}
		}
	}
	
	public void SetLifes(int n)
	{
		if(LifesText!=null)
		{
			// Shows GameManager's current Lifes value.
			LifesText.text = " x "+PersistentSingleton<GameManager>.Instance.Lifes;
		}
	}
	
	public void SetCoin(int n)
	{
		if(CoinText!=null)
		{
			// "00" gives at least two digits: 7 coins shows as x 07, 123 as x 123.
			CoinText.text = "x " + PersistentSingleton<GameManager>.Instance.Coin.ToString("00");
		}
	}
	
	public void SetTextKey(int n)
	{
		if(textKey!=null)
		{
			textKey.text = "x" + PersistentSingleton<GameManager>.Instance.KeyItem.ToString("00");
		}
	}
	
	/// <summary>
	/// Unlike the setters above there are no null checks, so all five text fields must be assigned.
	/// </summary>
	public void Refresh()
	{
		
		PointsText.text = "分数 : "+PersistentSingleton<GameManager>.Instance.Points.ToString("00000000");
		LifesText.text = "x "+PersistentSingleton<GameManager>.Instance.Lifes;
		CoinText.text = "x " + PersistentSingleton<GameManager>.Instance.Coin.ToString("00");
		TimeText.text = "" + PersistentSingleton<GameManager>.Instance.TimePlay.ToString("000");
		textKey.text = "x" + PersistentSingleton<GameManager>.Instance.KeyItem.ToString("00");
	}
	
	public void SetTime(float time)
	{
		
		if(TimeText != null)
		{
			// The text shows GameManager.TimePlay padded to three digits (45 becomes 045), while
			// the flicker check uses the time argument.
			TimeText.text = "" + PersistentSingleton<GameManager>.Instance.TimePlay.ToString("000");
			
			// Under 30 seconds each call starts another Flicker run, unless a tutorial has set
			// pauseGame.
			if(time < 30 && !pauseGame)
			{
				StartCoroutine("Flicker");

			}
		}
	}
	
	// Use this for initialization
	void Awake () 
	{
		
		
		// In shop mode every gameplay, map and menu panel is hidden; those fields must be assigned
		// here, since only UIShop is null-checked.
		if(atShop)
		{
			atWorldMap = false;
			this.LeftPanel.SetActive(false);
			this.RightPanel.SetActive(false);
			this.RightUpPanel.SetActive(false);
			this.LeftUpPanel.SetActive(false);
			this.WorldMapPanel.SetActive(false);
			this.UIMenu.SetActive(false);
			if(this.UIShop!=null)
			{
				this.UIShop.SetActive(true);
			}
			
		}
		else
		{
			if(this.UIShop!=null)
			{
				this.UIShop.SetActive(false);
			}
			if(atWorldMap)
			{
				SetWorldMapUI(true);
			}
			else
			{
				SetWorldMapUI(false);
			}
		}
		
		// The Service added here is fetched from Camera.main by SetActiveStageClear and
		// SetActiveUIBuy5Lifes, so those rely on Awake having run in the same scene.
		if(Camera.main.gameObject!=null)
		{
			Camera.main.gameObject.AddComponent<Service>();

		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
		
		if(this.UIHeart!=null)
		{
			this.UIHeart.SetActive(false);
		}
		// Only level scenes cache the player and the starting positions that the progress bar in
		// FixedUpdate measures from.
		if(!atWorldMap && !atShop)
		{
			_player = PersistentSingleton<GameManager>.Instance.Player.transform;
			if(_player.GetComponent<Controller>()==null)
			{
				// A player without a Controller ends Start here, skipping the checkpoint, lives
				// and video setup below.
				return;
			}
			_lastPosition = _player.position;
			startPosPlayer = _player.position;
			StartPosHead = HeadWhite1.transform.localPosition;
			
			_camera = GameObject.FindGameObjectWithTag("MainCamera");
		}
		
		// Outside levels both checkpoint flags are cleared.
		if(Instance.atWorldMap || Instance.atMenu || Instance.atShop)
		{
			PersistentSingleton<GameManager>.Instance._checkCheckPoint = false;
			PersistentSingleton<GameManager>.Instance.checkPoint = false;
			
		}
		
		// With no lives left, saved Lifes is set back to 3 and Coin to 0 before GameManager.Reset.
		if(PersistentSingleton<GameManager>.Instance.Lifes<=0)
		{
			PlayerPrefs.SetInt("Lifes",3);
			PlayerPrefs.SetInt("Coin",0);
			PersistentSingleton<GameManager>.Instance.Reset();
		}
		
		
		
		// The first child of the object named VideoProp is drawn at half scale only when the
		// screen is exactly 1600 pixels wide.
		if(Screen.width==1600)
		{
			GameObject.Find("VideoProp").transform.GetChild(0).localScale = new Vector3(0.5f,0.5f,1);
		}
		else
		{
			GameObject.Find("VideoProp").transform.GetChild(0).localScale = new Vector3(1f,1f,1);
		}
		
		
		// That child shows only when GlobalValue.VideoAppear is 1.
		if(GlobalValue.VideoAppear==1)
		{
			GameObject.Find("VideoProp").transform.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			GameObject.Find("VideoProp").transform.GetChild(0).gameObject.SetActive(false);
		}
	}
	
	void FixedUpdate () 
	{
		// Countdown, time-out and progress bar apply only in levels.
		if(atWorldMap || atShop)
		{
			return;
		}
		// Each pass through here pushes time to GameManager and, with activeTime on, schedules one
		// decrement a second later; Time clears checkTime so a later FixedUpdate repeats this,
		// giving about one tick per second. With activeTime off, checkTime stays set after the
		// first push, so the count and the pushed value stay fixed.
		if(PersistentSingleton<GameManager>.Instance.Player != null && !PersistentSingleton<GameManager>.Instance.Player.BehaviorState.IsDead && !PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Burn && time>=0 && !checkTime && !finishLevel)
		{
			checkTime = true;
			PersistentSingleton<GameManager>.Instance.SetTimePlay(time);
			if(activeTime)
			{
				Invoke("Time",1f);
			}
		}
		
		// Time-out in a normal level kills the player; in a bonus map the next block instead
		// freezes movement and jumping and shows the time-out panel. endTime limits either outcome
		// to once.
		if(time<=0 && !finishLevel && !endTime && !bonusMap)
		{
			endTime= true;
			
			PersistentSingleton<GameManager>.Instance.Player.EnemyKillPlayer();
			
		}
		
		if(time<=0 && !finishLevel && !endTime && bonusMap)
		{
			PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = false;
			PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false; 
			endTime = true;
			UITimeOut.GetComponent<UITimeOut>().SetActiveUITimeOut(true);
		}
		
		
		// Without both level markers the progress bar is skipped.
		if(EndLevel==null || StartLevel==null)
		{
			return;
		}
		//head white bar
		float distanceMovedInX = (_player.position - _lastPosition).x;
		// The head icon moves by the x change scaled from world units to bar units: with
		// StartLevel and EndLevel 200 apart, a 4-unit step moves it 4 / 200 * 135.5 = 2.71. It
		// moves only while the player is right of their start point and left of EndLevel.
		if(Mathf.Abs(distanceMovedInX) > 0 && _player.position.x>startPosPlayer.x && _player.position.x < EndLevel.transform.position.x)
		{
			HeadWhite1.rectTransform.localPosition = new Vector3(HeadWhite1.rectTransform.localPosition.x + distanceMovedInX / Mathf.Abs(EndLevel.transform.position.x - StartLevel.transform.position.x) * 135.5f,HeadWhite1.rectTransform.localPosition.y,HeadWhite1.rectTransform.localPosition.z);
			// Left of StartLevel, the reference point is clamped to StartLevel's position.
			if(_player.position.x-StartLevel.transform.position.x >0)
			{
				_lastPosition = _player.position;
			}
			else
			{
				_lastPosition = StartLevel.transform.position;
			}
		}
		else
		{
			// Outside the tracked range the icon snaps to its start position, or to x 39.5 once
			// the player is past EndLevel.
			if(_player.position.x < startPosPlayer.x)
			{
				
				HeadWhite1.rectTransform.localPosition = new Vector3(StartPosHead.x,StartPosHead.y,StartPosHead.z);
				
				
			}
			else if(_player.position.x > EndLevel.transform.position.x)
			{
				HeadWhite1.rectTransform.localPosition = new Vector3(39.5f,StartPosHead.y,StartPosHead.z);

			}
		}
	}
	
	public void SetEndLevel(bool x)
	{
		finishLevel = true;
	}
	
	/// <summary>
	/// Called by name through Invoke in FixedUpdate, so renaming it stops the countdown.
	/// </summary>
	void Time()
	{
		time --;
		
		checkTime = false;
	}
	
	/// <summary>
	/// Places diamond marker i on the bar at the head icon's scale: offset + (pos.x - StartLevel.x)
	/// * 135.5 / level length. With StartLevel at 0, EndLevel at 200 and pos.x at 100, marker 1
	/// lands at -39.5 + 67.75 = 28.25. Markers 2 and 3 use offset -39; other i values change
	/// nothing. StartLevel and EndLevel must differ in x.
	/// </summary>
	public void SetPosDiamond(int i,Vector3 pos)
	{
		if(i==1)
			UIDiamond1.GetComponent<RectTransform>().localPosition = new Vector3(-39.5f+ (pos.x-StartLevel.transform.position.x) * 135.5f / (EndLevel.transform.position.x - StartLevel.transform.position.x),UIDiamond1.GetComponent<RectTransform>().localPosition.y,UIDiamond1.GetComponent<RectTransform>().localPosition.z);
		
		if(i==2)
			UIDiamond2.GetComponent<RectTransform>().localPosition = new Vector3(-39f+ (pos.x-StartLevel.transform.position.x) * 135.5f / (EndLevel.transform.position.x - StartLevel.transform.position.x),UIDiamond2.GetComponent<RectTransform>().localPosition.y,UIDiamond2.GetComponent<RectTransform>().localPosition.z);
		
		if(i==3)
			UIDiamond3.GetComponent<RectTransform>().localPosition = new Vector3(-39f+ (pos.x-StartLevel.transform.position.x) * 135.5f / (EndLevel.transform.position.x - StartLevel.transform.position.x),UIDiamond3.GetComponent<RectTransform>().localPosition.y,UIDiamond3.GetComponent<RectTransform>().localPosition.z);
		
	}
	/// <summary>
	/// Flags marker 1, 2 or 3 through its UIDiamon component; other values are ignored.
	/// </summary>
	public void SetUIDiamond(int i)
	{
		if(i==1)
		{
			UIDiamond1.GetComponent<UIDiamon>().state = true;
		}
		if(i==2)
		{
			UIDiamond2.GetComponent<UIDiamon>().state = true;
		}
		if(i==3)
		{
			UIDiamond3.GetComponent<UIDiamon>().state = true;
		}
	}
	
	/// <summary>
	/// One half-second white then half-second red cycle, ending red; repeated starts from SetTime
	/// keep it alternating.
	/// </summary>
	protected virtual IEnumerator Flicker()
	{
		
		
		TimeText.color = Color.white;
		yield return new WaitForSeconds(0.5f);
		TimeText.color = Color.red;
		yield return new WaitForSeconds(0.5f);
		
		
		
	}
	

	/// <summary>
	/// Besides showing the stage-clear panel, mutes background sound, hides the side panels, clears
	/// _checkCheckPoint, hides the video prop child and shows an ad through the camera's Service.
	/// </summary>
	public void SetActiveStageClear(bool i)
	{
		mStageClear.GetComponent<StageClear>().SetActiveChil(i);
		
		LevelManager.Instance.TurnOffSoundBackGround(true);
		
		this.LeftPanel.SetActive(false);
		this.RightPanel.SetActive(false);
		PersistentSingleton<GameManager>.Instance._checkCheckPoint = false;

		GameObject.Find("VideoProp").transform.GetChild(0).gameObject.SetActive(false);
		Camera.main.GetComponent<Service>().CallShowAds();

	}
	
	public void SetActiveUIGameOver(bool i)
	{
		// No game-over panel on the menu or world map.
		if(Instance.atMenu || Instance.atWorldMap)
		{
			return;
		}
		
		UIGameOver.GetComponent<UIGameOver>().SetActiveUI(i);
		this.LeftPanel.SetActive(false);
		this.RightPanel.SetActive(false);
	}
	
	public void SetActiveUISetting(bool i)
	{

		UISetting.GetComponent<UISetting>().SetActiveUI(i);
	}
	
	public void SetActiveUIQuitGame(bool i)
	{

		UIQuitGame.GetComponent<UIQuitGame>().SetActiveUI(i);
	}
	public void SetActiveUIQuitGamePlay(bool i)
	{

		UIQuitGamePlay.GetComponent<UIQuitGamePlay>().SetActiveUI(i);
	}
	
	public void SetActiveUIButtonPause(bool i)
	{
		ButtonPause.SetActive(i);
	}
	
	public void SetActiveUIHeart(bool i)
	{

		this.UIHeart.SetActive(i);
	}
	
	public void SetActiveUIPlayerDie(bool i)
	{

		this.UIPlayerDie.GetComponent<UIPlayerDie>().SetActiveUIPlayerDie(true);
	}
	
	
	public void SetHealth(float i)
	{ 
		BackGroundHealth.GetComponent<UIHeart>().SetHealth(i);
	}
	
	public void SetActiveUITimeOut(bool x)
	{
		UITimeOut.GetComponent<UITimeOut>().SetActiveUITimeOut(x);
	}
	
	
	/// <summary>
	/// When GlobalValue.VideoAppear is 1 the buy-five-lives offer appears, except in the shop or
	/// world map, where the method returns before any ad; otherwise the game-over panel is shown
	/// instead. Both reached paths then show an ad.
	/// </summary>
	public void SetActiveUIBuy5Lifes(bool x)
	{
		if(GlobalValue.VideoAppear==1)
		{
			if(Instance.atShop || Instance.atWorldMap)
			{
				return;
			}
			
			UIBuy5Lifes.GetComponent<UIBuy5Lifes>().SetActiveUIBuy5Lifes(true);
		}
		else
		{
			Instance.SetActiveUIGameOver(true);
		}
		
		Camera.main.GetComponent<Service>().CallShowAds();
		
	}
	
	public void SetActiveUIUpdateLevel(bool x)
	{
		UIUpdateLevel.GetComponent<UIUpdateLevel>().SetActiveUIUpdateLevel(x);
	}
	
	public void SetActiveUIBuyKey(bool x)
	{
		UIBuyKey.GetComponent<UIBuyKey>().SetActiveUIBuyKey(x);
	}
	
	/// <summary>
	/// Stops a second fade-in from starting while one runs; cleared when the fade finishes.
	/// </summary>
	bool checkimage;
	
	/// <summary>
	/// Raises alpha from 0 to 255 in steps of 5, 52 steps 0.02 seconds apart, so the fade takes a
	/// little over a second. The tint stays white; only alpha changes.
	/// </summary>
	private IEnumerator SetActiveBlackImageUp()
	{
		for(int i=0;i<=255;i+=5)
		{
			Color32 color32 = new Color32(255,255,255,Convert.ToByte(i));
			BlackImage.color = color32;
			
			yield return new WaitForSeconds(0.02f);
			
		}
		checkimage = false;
		
	}
	
	/// <summary>
	/// Same guard for the fade-out.
	/// </summary>
	bool checkimage2;
	
	/// <summary>
	/// Mirror of the fade-in, 255 down to 0 in 52 steps; the image stays enabled at alpha 0
	/// afterwards.
	/// </summary>
	private IEnumerator SetActiveBlackImageDown()
	{
		for(int i=255;i>-1;i-=5)
		{
			Color32 color32 = new Color32(255,255,255,Convert.ToByte(i));
			BlackImage.color = color32;
			
			yield return new WaitForSeconds(0.02f);
			
		}
		
		checkimage2 = false;
		
	}

	
	/// <summary>
	/// true enables the image and fades it in, false fades it out; a call while the same direction
	/// is still running is ignored.
	/// </summary>
	public void SetActiveUIBlackImage(bool x)
	{
		if(x)
		{
			BlackImage.enabled = true;
			if(!checkimage)
			{
				checkimage = true;
				StartCoroutine("SetActiveBlackImageUp");
			}
		}
		else
		{
			if(!checkimage2)
			{	
				checkimage2 = true;
				StartCoroutine("SetActiveBlackImageDown");
			}
		}
	}
	
	/// <summary>
	/// true hides the gameplay panels and shows either the menu (atMenu) or the world-map panel
	/// with LeftUpPanel; false shows all four gameplay panels and hides map and menu.
	/// </summary>
	public void SetWorldMapUI(bool worldMap)
	{
		if(worldMap)
		{
			this.LeftPanel.SetActive(false);
			this.RightPanel.SetActive(false);
			this.RightUpPanel.SetActive(false);
			if(atMenu)
			{
				this.LeftUpPanel.SetActive(false);
				this.UIMenu.SetActive(true);
				this.WorldMapPanel.SetActive(false);
			}
			else
			{
				this.UIMenu.SetActive(false);
				this.WorldMapPanel.SetActive(true);
				this.LeftUpPanel.SetActive(true);
			}
		}
		else
		{
			this.WorldMapPanel.SetActive(false);
			this.LeftPanel.SetActive(true);
			this.LeftUpPanel.SetActive(true);
			this.RightPanel.SetActive(true);
			this.RightUpPanel.SetActive(true);
			this.UIMenu.SetActive(false);
		}
	}
	
	/// <summary>
	/// Both tutorial entry points set pauseGame, which stops SetTime from starting Flicker, and
	/// hide the side panels through TurnOnOffTutorial(false).
	/// </summary>
	public void SetActiveUITutorial(bool x)
	{
		pauseGame = true;
		
		this.UITutorial.SetActive(true);
		this.UITutorial.GetComponent<UITutorial>().SetActiveTutirial(true);
		Instance.TurnOnOffTutorial(false);
	}
	
	public void SetHelpUITutorial(bool x)
	{

		pauseGame = true;
		
		this.UITutorial.SetActive(true);
		this.UITutorial.GetComponent<UITutorial>().SetHelpTutorial(true);
		Instance.TurnOnOffTutorial(false);
	}
	
	/// <summary>
	/// Unlike the two methods above, leaves the side panels as they are.
	/// </summary>
	public void SetSpriteTutorial(int i)
	{
		
		pauseGame = true;
		this.UITutorial.SetActive(true);
		this.UITutorial.GetComponent<UITutorial>().SetSpriteTutorial(i);
		
	}
	
	/// <summary>
	/// On the world map the side panels are hidden whatever x is.
	/// </summary>
	public void TurnOnOffTutorial(bool x)
	{
		if(atWorldMap)
		{
			LeftPanel.SetActive(false);
			RightPanel.SetActive(false);
		}
		else
		{
			LeftPanel.SetActive(x);
			RightPanel.SetActive(x);
		}
	}
}
