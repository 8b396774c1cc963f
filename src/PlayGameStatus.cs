/// <summary>
/// The game being played; the games follow None in the order of GUIManager's chains.
/// </summary>
public enum PlayGameStatus
{
    None,
    PlayTetris,
    PlayTank,
    PlayRacing,
    PlaySnake,
    PlaySupplementShooting,
    PlayShootingPlayers,
    PlayBrickBreaker,
    PlayFrog,
    PlayMatchThree,
    PlayTetrisTwo,
    PlayTetrisThree,
    PlayTetrisFour,
    PlayTetrisFive,
    PlayTetrisSix,
    PlayRacingTwo,
    PlayPingPong,
    PlayRacingThree
}
