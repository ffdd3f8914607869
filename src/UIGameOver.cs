public class UIGameOver : UIPanel {
}
