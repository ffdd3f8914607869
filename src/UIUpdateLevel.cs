public class UIUpdateLevel : UIPanel {

	public void SetActiveUIUpdateLevel(bool x)
	{
		SetActiveUI(x);
	}
}
