/// <summary>
/// Holds only the Callback delegate type that ChooseControllerUI runs after a choice.
/// </summary>
public class ChooseController {
	public delegate void Callback();
}
