/// <summary>
/// The play code behind this manager is not part of this source; the shell only ends its game.
/// </summary>
public class BrickBreakerManager : Singleton<BrickBreakerManager>
{
    protected BrickBreakerManager()
    {
    }

    public void FinishGame()
    {
        Singleton<GameManager>.Instance.FinishGame();
    }
}
