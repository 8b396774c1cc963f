/// <summary>
/// A move that a racer's button asks for.
/// </summary>
public enum RacerStatus
{
    Idle,
    MoveRight,
    MoveLeft
}
