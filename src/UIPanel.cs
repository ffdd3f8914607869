using UnityEngine;

/// <summary>
/// A panel whose content is its children, shown or hidden together.
/// </summary>
public class UIPanel : MonoBehaviour {

	public void SetActiveUI(bool x)
	{
		for(int i=0;i<transform.childCount;i++)
		{
			transform.GetChild(i).gameObject.SetActive(x);
		}
	}
}
