public class UISetting : UIPanel {
}
