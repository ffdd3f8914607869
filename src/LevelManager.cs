using UnityEngine;

/// <summary>
/// The level's own objects; found in the scene through Instance.
/// </summary>
public class LevelManager : MonoBehaviour {

	public AudioSource SoundBackGround;
	
	protected static LevelManager _instance;
	
	public static LevelManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			}
			
			return _instance;
		}
	}
	
	public void TurnOffSoundBackGround(bool mute)
	{
		SoundBackGround.mute = mute;
	}
}
