/// <summary>
/// The play code behind this manager is not part of this source; the shell only ends its game.
/// </summary>
public class TetrisFiveManager : Singleton<TetrisFiveManager>
{
    protected TetrisFiveManager()
    {
    }

    public void FinishGame()
    {
        Singleton<GameManager>.Instance.FinishGame();
    }
}
