using UnityEngine;

public class SoundsManager : PersistentSingleton<SoundsManager> {

	public void PlaySound(AudioClip clip, Vector3 position)
	{
		AudioSource.PlayClipAtPoint(clip,position);
	}
}
