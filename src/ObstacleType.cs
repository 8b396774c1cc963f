/// <summary>
/// The kind of an Obstacle. Nothing in this source reads a kind.
/// </summary>
public enum ObstacleType
{
}
