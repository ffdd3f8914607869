using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A diamond on the progress bar; its collected image shows while state is true.
/// </summary>
public class UIDiamon : MonoBehaviour {

	public bool state;
	public Image imageDiamond;
	
	void Update()
	{
		imageDiamond.enabled = state;
	}
}
