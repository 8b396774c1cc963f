/// <summary>
/// Knows which game is being played. Each Play method marks its game; Racing, RacingTwo and
/// RacingThree, whose play code is in this source, are also started.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// Read by TextScreen after "playing". It starts at None, the enum's zero value.
    /// </summary>
    public PlayGameStatus playGameStatus;

    protected GameManager()
    {
    }

    public void PlayTetris()
    {
        // Only the mark is set; no manager is started for this game.
        playGameStatus = PlayGameStatus.PlayTetris;
    }

    public void PlayTank()
    {
        playGameStatus = PlayGameStatus.PlayTank;
    }

    public void PlayRacing()
    {
        playGameStatus = PlayGameStatus.PlayRacing;
        // The mark is set before StartGame, so the new game is already recorded when StartGame
        // runs.
        Singleton<RacingManager>.Instance.StartGame();
    }

    public void PlaySnake()
    {
        playGameStatus = PlayGameStatus.PlaySnake;
    }

    public void PlaySupplementShooting()
    {
        playGameStatus = PlayGameStatus.PlaySupplementShooting;
    }

    public void PlayShootingPlayers()
    {
        playGameStatus = PlayGameStatus.PlayShootingPlayers;
    }

    public void PlayBrickBreaker()
    {
        playGameStatus = PlayGameStatus.PlayBrickBreaker;
    }

    public void PlayFrog()
    {
        playGameStatus = PlayGameStatus.PlayFrog;
    }

    public void PlayMatchThree()
    {
        playGameStatus = PlayGameStatus.PlayMatchThree;
    }

    public void PlayTetrisTwo()
    {
        playGameStatus = PlayGameStatus.PlayTetrisTwo;
    }

    public void PlayTetrisThree()
    {
        playGameStatus = PlayGameStatus.PlayTetrisThree;
    }

    public void PlayTetrisFour()
    {
        playGameStatus = PlayGameStatus.PlayTetrisFour;
    }

    public void PlayTetrisFive()
    {
        playGameStatus = PlayGameStatus.PlayTetrisFive;
    }

    public void PlayTetrisSix()
    {
        playGameStatus = PlayGameStatus.PlayTetrisSix;
    }

    public void PlayRacingTwo()
    {
        playGameStatus = PlayGameStatus.PlayRacingTwo;
        // RacingTwoManager.StartGame places the car at (4, 2) and writes its dots into that
        // manager's grid.
        Singleton<RacingTwoManager>.Instance.StartGame();
    }

    public void PlayPingPong()
    {
        playGameStatus = PlayGameStatus.PlayPingPong;
    }

    public void PlayRacingThree()
    {
        playGameStatus = PlayGameStatus.PlayRacingThree;
        Singleton<RacingThreeManager>.Instance.StartGame();
    }

    /// <summary>
    /// Back to no game: GUIManager.BackSelectGameMenu then returns to the list.
    /// </summary>
    public void FinishGame()
    {
        // Each game manager's FinishGame ends here; RacingTwoManager first destroys its car and
        // clears its grid.
        playGameStatus = PlayGameStatus.None;
    }

    public void OptimizeMemory()
    {
        // A full, blocking garbage collection; AdvertisingManager calls it after opening the
        // finish menu.
        System.GC.Collect();
    }
}
