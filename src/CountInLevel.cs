/// <summary>
/// How many times an obstacle stands in a level's weighted list; the value is the count.
/// </summary>
public enum CountInLevel
{
    Zero,
    One,
    Two,
    Three
}
