/// <summary>
/// Values shared by every scene.
/// </summary>
public class GlobalValue {

	/// <summary>
	/// At 1 the video prop and the buy-lives offer are shown.
	/// </summary>
	public static int VideoAppear;
}
