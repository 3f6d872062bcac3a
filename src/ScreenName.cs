/// <summary>
/// The game's screens, in the order of UserInterface.screenObjects.
/// </summary>
public enum ScreenName {
	Titlescreen,
	Garage,
	Game
}
