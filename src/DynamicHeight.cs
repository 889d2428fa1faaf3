/// <summary>
/// Running heights of the chat bubbles and the contact rows.
/// </summary>
public static class DynamicHeight {
	public static float messageHeight = 0f;
	public static float contactHeight = 0f;
}
