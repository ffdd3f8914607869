using UnityEngine;

/// <summary>
/// Once it has the camera, the layer moves each frame by parallaxFactor of the camera's movement.
/// </summary>
public class ParallaxLayer : MonoBehaviour {

	public float parallaxFactor;
	
	private Transform _camera;
	private Vector3 _lastCameraPosition;
	
	public void FindCamera()
	{
		_camera = Camera.main.transform;
		_lastCameraPosition = _camera.position;
	}
	
	void Update()
	{
		if(_camera == null)
		{
			return;
		}
		transform.position = transform.position + (_camera.position - _lastCameraPosition) * parallaxFactor;
		_lastCameraPosition = _camera.position;
	}
}
