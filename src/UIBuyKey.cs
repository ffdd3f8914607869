public class UIBuyKey : UIPanel {

	public void SetActiveUIBuyKey(bool x)
	{
		SetActiveUI(x);
	}
}
