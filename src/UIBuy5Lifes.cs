public class UIBuy5Lifes : UIPanel {

	public void SetActiveUIBuy5Lifes(bool x)
	{
		SetActiveUI(x);
	}
}
