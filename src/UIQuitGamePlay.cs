public class UIQuitGamePlay : UIPanel {
}
