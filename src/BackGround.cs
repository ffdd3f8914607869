using UnityEngine;

/// <summary>
/// Once it has the camera, the background keeps to the camera's position.
/// </summary>
public class BackGround : MonoBehaviour {

	private Transform _camera;
	
	public void FindCamera()
	{
		_camera = Camera.main.transform;
	}
	
	void Update()
	{
		if(_camera == null)
		{
			return;
		}
		transform.position = new Vector3(_camera.position.x,_camera.position.y,transform.position.z);
	}
}
