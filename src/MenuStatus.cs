/// <summary>
/// The shell's state: showing the logo, selecting a game, or neither.
/// </summary>
public enum MenuStatus
{
    None,
    ShowingLogo,
    SelectingGame
}
