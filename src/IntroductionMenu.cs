using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one introduction per game while a game is being chosen, and holds gridMino, the
/// screen-sized grid of dots that GUIManager.ShowGridEnd sweeps.
/// </summary>
public class IntroductionMenu : Singleton<IntroductionMenu>
{
    public Transform gridMino;
    /// <summary>
    /// One per game, in the order of SelectGameStatus.
    /// </summary>
    public List<GameObject> listIntroGames;

    private int currentGame;

    protected IntroductionMenu()
    {
    }

    public void ShowFirstGame()
    {
        ShowGame(0);
    }

    /// <summary>
    /// Walks on from the last game to the first.
    /// </summary>
    public void ShowNextGame()
    {
        ShowGame((currentGame + 1) % listIntroGames.Count);
    }

    public void ShowPrevGame()
    {
        ShowGame((currentGame + listIntroGames.Count - 1) % listIntroGames.Count);
    }

    /// <summary>
    /// Shows the game chosen last again; RePlay relies on it to launch the same game.
    /// </summary>
    public void ShowCurrentGame()
    {
        ShowGame(currentGame);
    }

    public void HideCurrentGame()
    {
        listIntroGames[currentGame].SetActive(false);
    }

    private void ShowGame(int index)
    {
        listIntroGames[currentGame].SetActive(false);
        currentGame = index;
        listIntroGames[currentGame].SetActive(true);
        // The games follow None in SelectGameStatus.
        Singleton<GUIManager>.Instance.selectGameStatus = (SelectGameStatus)(currentGame + 1);
    }
}
