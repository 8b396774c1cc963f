/// <summary>
/// The play code behind this manager is not part of this source; the shell only ends its game.
/// </summary>
public class ShootingPlayersManager : Singleton<ShootingPlayersManager>
{
    protected ShootingPlayersManager()
    {
    }

    public void FinishGame()
    {
        Singleton<GameManager>.Instance.FinishGame();
    }
}
