public class StageClear : UIPanel {

	public void SetActiveChil(bool x)
	{
		SetActiveUI(x);
	}
}
