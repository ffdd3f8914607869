using UnityEngine;

/// <summary>
/// Carries what stays on the platform at SpeedMovingPlatforms, which the platform's mover sets.
/// </summary>
public class MovingPlatforms : MonoBehaviour {

	public Vector2 SpeedMovingPlatforms;
	
	void OnTriggerStay2D(Collider2D other)
	{
		other.transform.Translate(SpeedMovingPlatforms * Time.deltaTime);
	}
}
