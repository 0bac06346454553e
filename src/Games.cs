/// <summary>
/// The games whose pages AppsData opens.
/// </summary>
public enum Games
{
	goblin_racer
}
