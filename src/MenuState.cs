/// <summary>
/// Screens of the menu: Main (y 0), Options and Single.
/// </summary>
public enum MenuState
{
	Main,
	Options,
	Single
}
