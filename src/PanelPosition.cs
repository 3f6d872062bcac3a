/// <summary>
/// Side of the screen for the steering controls, as stored in steerPosition.
/// </summary>
public static class PanelPosition {
	public const int Left = 0;
	public const int Right = 1;
}
