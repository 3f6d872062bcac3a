/// <summary>
/// Steering controls, as stored in steerType; the same order as the settings' control toggles.
/// </summary>
public static class SteerType {
	public const int WHEEL = 0;
	public const int ARROW = 1;
	public const int BAR = 2;
}
