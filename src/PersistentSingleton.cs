using UnityEngine;

/// <summary>
/// Instance is the one T in the scene, created on a new GameObject when there is none.
/// </summary>
public class PersistentSingleton<T> : MonoBehaviour where T : MonoBehaviour {

	protected static T _instance;

	public static T Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if(_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			
			return _instance;
		}
	}
}
