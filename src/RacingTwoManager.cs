using UnityEngine;

/// <summary>
/// Owns the 10x20 grid that RacerTwoController reads and writes. Only the car of RacingTwo is in
/// this source: StartGame sets it going and FinishGame removes it.
/// </summary>
public class RacingTwoManager : Singleton<RacingTwoManager>
{
    public GameObject racerPlayerPrefab;

    private const int gridWidth = 10;
    private const int gridHeight = 20;
    /// <summary>
    /// Indexed [x, y]; it stores child transforms, not cars.
    /// </summary>
    private Transform[,] grid = new Transform[gridWidth, gridHeight];

    private GameObject racerPlayer;

    protected RacingTwoManager()
    {
    }

    public void StartGame()
    {
        racerPlayer = Instantiate(racerPlayerPrefab, new Vector3(4f, 2f, 0f), Quaternion.identity);
        UpdateGrid(racerPlayer.transform);
    }

    /// <summary>
    /// Clears the cells held by this car's children, then writes their current positions. Children
    /// outside the grid are skipped.
    /// </summary>
    public void UpdateGrid(Transform racer)
    {
        for (int y = 0; y < gridHeight; y++)
        {
            for (int x = 0; x < gridWidth; x++)
            {
                if (grid[x, y] != null && grid[x, y].parent == racer)
                {
                    grid[x, y] = null;
                }
            }
        }
        foreach (Transform child in racer)
        {
            Vector2 v = FunctionLibrary.Round(child.position);
            if (IsInsideGrid(v))
            {
                grid[(int)v.x, (int)v.y] = child;
            }
        }
    }

    /// <summary>
    /// A cell of racer's own reads as empty, and so does any cell outside the grid.
    /// </summary>
    public Transform GetTransformAtGridPosition(Vector2 pos, Transform racer)
    {
        if (!IsInsideGrid(pos))
        {
            return null;
        }
        Transform cell = grid[(int)pos.x, (int)pos.y];
        return cell != null && cell.parent == racer ? null : cell;
    }

    private bool IsInsideGrid(Vector2 pos)
    {
        return 0 <= pos.x && pos.x < gridWidth && 0 <= pos.y && pos.y < gridHeight;
    }

    public void FinishGame()
    {
        if (racerPlayer != null)
        {
            Destroy(racerPlayer);
        }
        grid = new Transform[gridWidth, gridHeight];
        Singleton<GameManager>.Instance.FinishGame();
    }
}
