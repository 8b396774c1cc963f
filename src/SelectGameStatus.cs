/// <summary>
/// The game being chosen; the games follow None in the order of GUIManager's chains.
/// </summary>
public enum SelectGameStatus
{
    None,
    SelectTetris,
    SelectTank,
    SelectRacing,
    SelectSnake,
    SelectSupplementShooting,
    SelectShootingPlayers,
    SelectBrickBreaker,
    SelectFrog,
    SelectMatchThree,
    SelectTetrisTwo,
    SelectTetrisThree,
    SelectTetrisFour,
    SelectTetrisFive,
    SelectTetrisSix,
    SelectRacingTwo,
    SelectPingPong,
    SelectRacingThree
}
