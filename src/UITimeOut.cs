public class UITimeOut : UIPanel {

	public void SetActiveUITimeOut(bool x)
	{
		SetActiveUI(x);
	}
}
