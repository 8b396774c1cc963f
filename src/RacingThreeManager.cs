/*
 * Runs a lane-racing mode on a 9-by-4 grid of occupied cells, where the player racer sits while
 * obstacles spawn above and step down one unit per timed tick. StartGame spawns the racer,
 * scrolling separators and two obstacles, then starts the self-restarting MoveObstacles coroutine.
 * Each tick moves the obstacles, tests the cells under their lastDots against the racer, refreshes
 * the grid, retires obstacles leaving the bottom and spawns one when the newest nears the top. A
 * hit costs one health and restarts the round, or ends the game at zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SystemScrew;
using UnityEngine;

public class RacingThreeManager : Singleton<RacingThreeManager>
{
    public GameObject racerPlayerPrefab;

    public int leftPosRacer;
    public int rightPosRacer;
    public int centerPosRacer;
    public GameObject separatorPrefab;
    public GameObject destroyRacerEffectPrefab;
    public GameObject firstObstaclePrefab;
    public List<GameObject> listObstaclesPrefab = new List<GameObject>();
    public List<GameObject> listBaseObstaclePrefab;
    /// <summary>
    /// Height at which the first obstacle spawns; reaching four rows below it triggers the next
    /// spawn.
    /// </summary>
    private const int gridMaxHeight = 20;
    private const int gridWidth = 9;
    private const int gridHeight = 4;
    /// <summary>
    /// Indexed [x, y] for x 0..8 and y 0..3; cells store child transforms, so a cell's parent tells
    /// which racer or obstacle owns it.
    /// </summary>
    private Transform[,] grid = new Transform[gridWidth, gridHeight];

    private GameObject racerPlayer;
    private const int SeperatorsMaxCount = 5;
    private List<GameObject> listSeparatorsRight = new List<GameObject>();
    private float seperatorsMoveTimer;
    private float racerEnemyMoveTimer;
    private List<GameObject> listObstacles = new List<GameObject>();

    /// <summary>
    /// Four crashes end the game; FinishGame restores this to 4.
    /// </summary>
    private int racerPlayerHealth = 4;

    private int currentScore;
    /// <summary>
    /// Obstacles to cross before LevelUpSpeedUp runs and the counter restarts at zero.
    /// </summary>
    private const int goal = 50;
    private int crossedEnemies;

    private int scoreCrossing1Enemy = 100;

    /// <summary>
    /// Cleared after the weighted list is built so restarts between lives keep it; FinishGame sets
    /// it again so the next game rebuilds it for the level then current.
    /// </summary>
    private bool generateListObstaclePrefab = true;

    /// <summary>
    /// Both fields hold the latest coroutine instance, since each tick starts a fresh one;
    /// StopCoroutine on them stops the pending wait.
    /// </summary>
    private IEnumerator moveSeperatorCoroutine;
    private IEnumerator moveRacerEnemyCoroutine;
    private bool moveFast;

    /// <summary>
    /// Chooses which of speed or level LevelUpSpeedUp raises next; it starts true, so the first
    /// goal raises speed.
    /// </summary>
    private bool levelIsUp = true;

    protected RacingThreeManager()
    {
    }

    public void StartGame()
    {
        if (generateListObstaclePrefab)
        {
            generateListObstaclePrefab = false;
            GenerateListObstaclePrefab();
        }
        GUIManager.Instance.BoyAction();
        AudioManager.Instance.GameStart();
        // Both settings at 10 mean no further upgrades, so the goal counter is replaced by an
        // endless label.
        if (SaveManager.speed == 10 && SaveManager.level == 10)
        {
            GUIManager.Instance.UpdateStatusGame("E n d l e s s", string.Empty);
        }
        else
        {
            GUIManager.Instance.UpdateStatusGame("g o a l", (crossedEnemies + "/" + goal));
        }
        GUIManager.Instance.ChangeStatePlayerHealth(true);
        GUIManager.Instance.UpdatePlayerHealth(racerPlayerHealth);
        // Timers are reloaded on every start, dropping any fast-move timers left from before a
        // crash.
        this.seperatorsMoveTimer = SaveManager.seperatorsMoveTimer;
        this.racerEnemyMoveTimer = SaveManager.racerEnemyMoveTimer;
        SpawnRacerPlayer();
        // The racer's cells go into the grid before obstacles move, because CheckCollision reads
        // them from there.
        UpdateGrid(racerPlayer.transform);
        SpawnSeparators();
        // SpawnNextObstacle reads the last list entry, so the first obstacle must be spawned
        // before it.
        SpawnFirstObstacle();
        SpawnNextObstacle();
        this.moveRacerEnemyCoroutine = MoveObstacles();
        StartCoroutine(this.moveRacerEnemyCoroutine);
    }

    /// <summary>
    /// Repeats each base prefab countInLevel[level - 1] times, so a uniform random pick is weighted
    /// by those counts. SaveManager.level must be 1 or more, and an all-zero row leaves the list
    /// empty, which would make SpawnNextObstacle index out of range.
    /// </summary>
    private void GenerateListObstaclePrefab()
    {
        listObstaclesPrefab.Clear();
        for (int i = 0; i < listBaseObstaclePrefab.Count; i++)
        {
            EnemyRacingThree obstacle = listBaseObstaclePrefab[i].GetComponent<EnemyRacingThree>();
            for (int j = 0; j < (int)obstacle.countInLevel[SaveManager.level - 1]; j++)
            {
                listObstaclesPrefab.Add(listBaseObstaclePrefab[i]);
            }
        }
    }

    private void SpawnRacerPlayer()
    {
        // The racer starts at x 4, y 2, inside the grid rows 0..3.
        this.racerPlayer = Instantiate(this.racerPlayerPrefab, new Vector3(4f, 2f, 0f), Quaternion.identity);
    }

    public void UpdateGrid(Transform racer)
    {
        // Stale cells owned by this transform are cleared first so a moved object leaves no trace
        // behind.
        for (int i = 0; i < gridHeight; i++)
        {
            for (int j = 0; j < gridWidth; j++)
            {
                if (this.grid[j, i] != null && this.grid[j, i].parent == racer)
                {
                    this.grid[j, i] = null;
                }
            }
        }
        foreach (Transform child in racer)
        {
            Vector2 pos = FunctionLibrary.Round(child.position);
            // Only y is bounded here; each child's rounded x is used directly as the array index,
            // so it has to lie in 0..8.
            if (0f <= pos.y && pos.y < gridHeight)
            {
                this.grid[(int)pos.x, (int)pos.y] = child;
            }
        }
    }

    private void SpawnSeparators()
    {
        int posY = 0;
        // Five separators at x 9 spaced five units apart, at y 0, 5, 10, 15 and 20.
        for (int i = 0; i < SeperatorsMaxCount; i++)
        {
            this.listSeparatorsRight.Add(Instantiate(this.separatorPrefab, new Vector3(9f, posY, 0f), Quaternion.identity));
            posY += 5;
        }
        this.moveSeperatorCoroutine = MoveSeperators();
        StartCoroutine(this.moveSeperatorCoroutine);
    }

    private IEnumerator MoveSeperators()
    {
        yield return new WaitForSeconds(this.seperatorsMoveTimer);
        
        for (int i = 0; i < this.listSeparatorsRight.Count; i++)
        {
            this.listSeparatorsRight[i].transform.position += new Vector3(0f, -1f, 0f);
            // A separator reaching -4 jumps up 25 to y 21, which keeps the five-unit spacing
            // across the 25-unit loop.
            if ((int)this.listSeparatorsRight[i].transform.position.y == -4)
            {
                this.listSeparatorsRight[i].transform.position += new Vector3(0f, 25f, 0f);
            }
        }
        // The coroutine reschedules itself each tick, reading seperatorsMoveTimer anew, so timer
        // changes apply from the next wait.
        this.moveSeperatorCoroutine = MoveSeperators();
        StartCoroutine(this.moveSeperatorCoroutine);
    }

    private void SpawnFirstObstacle()
    {
        // Spawned at y 20, above grid row 3, so UpdateGrid records none of its cells until it has
        // descended.
        GameObject obstacle = Instantiate(this.firstObstaclePrefab, new Vector3(0f, gridMaxHeight, 0f), Quaternion.identity);
        listObstacles.Add(obstacle);
        UpdateGrid(obstacle.transform);
    }

    private void SpawnNextObstacle()
    {
        EnemyRacingThree lastObstacle = this.listObstacles[this.listObstacles.Count - 1].GetComponent<EnemyRacingThree>();
        // The int overload excludes the upper bound, so the default gap is 9 or 10.
        int gap = UnityEngine.Random.Range(9, 11);
        // A last obstacle whose two trailing dots are exactly 3 apart in x gets a wider gap at
        // higher speeds: 12 from speed 9, 11 from 7, 10 from 4; below 4 the random 9 or 10 stays.
        if (lastObstacle.lastDots.Count == 2 && Mathf.Abs((int)lastObstacle.lastDots[0].position.x - (int)lastObstacle.lastDots[1].position.x) == 3)
        {
            if (SaveManager.speed >= 9)
            {
                gap = 12;
            }
            else if (SaveManager.speed >= 7)
            {
                gap = 11;
            }
            else if (SaveManager.speed >= 4)
            {
                gap = 10;
            }
        }
        // Example: last obstacle at y 16 with gap 10 places the new one at y 26.
        Vector3 position = new Vector3(0f, lastObstacle.transform.position.y + gap, 0f);
        int index = UnityEngine.Random.Range(0, this.listObstaclesPrefab.Count);
        GameObject obstacle = Instantiate(this.listObstaclesPrefab[index], position, Quaternion.identity);
        this.listObstacles.Add(obstacle);
        UpdateGrid(obstacle.transform);
    }

    private IEnumerator MoveObstacles()
    {
        yield return new WaitForSeconds(this.racerEnemyMoveTimer);
        bool isCollision = false;
        for (int i = 0; i < this.listObstacles.Count; i++)
        {
            this.listObstacles[i].transform.position += new Vector3(0f, -1f, 0f);
            // Collision is tested after moving this obstacle but before its grid cells are
            // refreshed, so the racer's cells are still in the grid.
            if (this.CheckCollision(this.listObstacles[i].GetComponent<EnemyRacingThree>()))
            {
                // The remaining obstacles still take this tick's step so all of them stay in line
                // when the round restarts or ends.
                for (int j = i + 1; j < this.listObstacles.Count; j++)
                {
                    this.listObstacles[j].transform.position += new Vector3(0f, -1f, 0f);
                }
                isCollision = true;
                StopCoroutine(this.moveSeperatorCoroutine);
                this.RacerPlayerIsDestroy();
                break;
            }
            this.UpdateGrid(this.listObstacles[i].transform);
        }
        if (isCollision)
        {
            // Ending without rescheduling stops obstacle movement; the destroy process restarts it
            // through StartGame.
            yield break;
        }
        
        // Positions start at whole numbers and move by whole units, so exact float equality holds
        // here.
        if (this.listObstacles[0].transform.position.y == -4f)
        {
            // The destroy is immediate so the object disappears at once, in the same frame as its
            // RemoveAt.
            DestroyImmediate(this.listObstacles[0]);
            this.listObstacles.RemoveAt(0);
            this.UpdateScore();
            this.crossedEnemies++;
            if (this.crossedEnemies >= goal)
            {
                this.crossedEnemies = 0;
                this.LevelUpSpeedUp();
            }
            if (SaveManager.speed == 10 && SaveManager.level == 10)
            {
                GUIManager.Instance.UpdateStatusGame("E n d l e s s", string.Empty);
            }
            else
            {
                GUIManager.Instance.UpdateStatusGame("g o a l", (this.crossedEnemies + "/" + goal));
            }
        }
        // Fires when the newest obstacle reaches y 16, four rows below the spawn height.
        if (this.listObstacles[this.listObstacles.Count - 1].transform.position.y + 4f == gridMaxHeight)
        {
            this.SpawnNextObstacle();
        }
        this.moveRacerEnemyCoroutine = MoveObstacles();
        StartCoroutine(this.moveRacerEnemyCoroutine);
    }

    private bool CheckCollision(EnemyRacingThree obstacle)
    {
        for (int i = 0; i < obstacle.lastDots.Count; i++)
        {
            // Looks two rows below each trailing dot; a dot at (3, 4) checks cell (3, 2), the
            // racer's starting row.
            Transform cell = this.GetTransformAtGridPosition(new Vector2(obstacle.lastDots[i].position.x, obstacle.lastDots[i].position.y - 2f));
            if (cell != null && cell.parent == this.racerPlayer.transform)
            {
                return true;
            }
        }
        return false;
    }
    
    public Transform GetTransformAtGridPosition(Vector2 pos)
    {
        // Out-of-range rows return null, so points above or below the grid never collide; x is
        // only truncated.
        if (pos.y > gridHeight - 1 || pos.y < 0f)
        {
            return null;
        }
        return this.grid[(int)pos.x, (int)pos.y];
    }

    public void RacerPlayerIsDestroy()
    {
        StartCoroutine(RacerPlayerIsDestroyProcess());
    }

    private IEnumerator RacerPlayerIsDestroyProcess()
    {
        AudioManager.Instance.PlayExpolosionPLayer();
        ShowDestroyRacerEffect(racerPlayer.transform.position);
        Destroy(racerPlayer);
        // The wait matches the 1.2 second lifetime given to the explosion effect.
        yield return new WaitForSeconds(1.2f);
        
        racerPlayerHealth--;
        GUIManager.Instance.UpdatePlayerHealth(racerPlayerHealth);
        if (racerPlayerHealth == 0)
        {
            GUIManager.Instance.ShowGridEnd();
            GUIManager.Instance.ShowFinishMenu();
            this.FinishGame();
        }
        else
        {
            GUIManager.Instance.ShowGridEnd();
            ResetAllObj();
            // StartGame runs again after the end-grid display; the weighted list is kept and
            // crossedEnemies is not reset here.
            StartCoroutine(FunctionLibrary.CallAfterShowGridEnd(StartGame));
        }
    }
    
    private void ShowDestroyRacerEffect(Vector2 pos)
    {
        GameObject endObj = Instantiate(this.destroyRacerEffectPrefab, pos, Quaternion.identity);
        Destroy(endObj, 1.2f);
    }

    private void ResetAllObj()
    {
        for (int i = 0; i < gridHeight; i++)
        {
            for (int j = 0; j < gridWidth; j++)
            {
                this.grid[j, i] = null;
            }
        }
        if (this.racerPlayer != null)
        {
            Destroy(this.racerPlayer);
        }
        foreach (GameObject separator in this.listSeparatorsRight)
        {
            if (separator != null)
            {
                Destroy(separator);
            }
        }
        this.listSeparatorsRight.Clear();
        // Null checks skip entries already destroyed and reported as null by Unity.
        for (int k = 0; k < this.listObstacles.Count; k++)
        {
            if (this.listObstacles[k] != null)
            {
                Destroy(this.listObstacles[k]);
            }
        }
        this.listObstacles.Clear();

        AudioManager.Instance.StopHighSpeed();
    }
    
    private void UpdateScore()
    {
        // Each crossing adds 100 + (speed - 1) * 25 + (level - 1) * 15; at speed 3, level 2 that
        // is 100 + 50 + 15 = 165.
        this.currentScore += scoreCrossing1Enemy + (SaveManager.speed - 1) * 25 + (SaveManager.level - 1) * 15;
        GUIManager.Instance.UpdateScore(this.currentScore);
        if (this.currentScore > SaveManager.highScoreRacingThree)
        {
            SaveManager.highScoreRacingThree = this.currentScore;
            GUIManager.Instance.UpdateGUI();
        }
    }

    /// <summary>
    /// Processing LevelUp and SpeedUp when crossed enough number of enemies
    /// </summary>
    private void LevelUpSpeedUp()
    {
        // A false flag raises level and sets it true, a true flag raises speed and sets it false,
        // so the two alternate; once one is at 10, the other rises at every goal.
        if (!levelIsUp)
        {
            if (SaveManager.level == 10)
            {
                if (SaveManager.speed == 10)
                {
                }
                else
                {
                    GUIManager.Instance.BoyAction();
                    SaveManager.speed++;
                    GUIManager.Instance.UpgradeSpeedNotification();
                    AudioManager.Instance.GameWin();
                    this.levelIsUp = false;
                }
            }
            else
            {
                GUIManager.Instance.BoyAction();
                SaveManager.level++;
                GUIManager.Instance.UpgradeLevelNotification();
                AudioManager.Instance.GameWin();
                this.levelIsUp = true;
                // The new level changes which countInLevel row weights the obstacle pool.
                this.GenerateListObstaclePrefab();
            }
        }
        else
        {
            // Started only on the speed branch; it waits and frees memory while play continues.
            StartCoroutine(this.Optimize());
            if (SaveManager.speed == 10)
            {
                if (SaveManager.level == 10)
                {
                }
                else
                {
                    GUIManager.Instance.BoyAction();
                    SaveManager.level++;
                    GUIManager.Instance.UpgradeLevelNotification();
                    AudioManager.Instance.GameWin();
                    this.GenerateListObstaclePrefab();
                }
                this.levelIsUp = false;
            }
            else
            {
                GUIManager.Instance.BoyAction();
                SaveManager.speed++;
                GUIManager.Instance.UpgradeSpeedNotification();
                AudioManager.Instance.GameWin();
                this.levelIsUp = false;
            }
        }
        SaveManager.ChangeGamesSetting();
        GUIManager.Instance.UpdateGUI();
        // While the fast-move button is held the fast timers stay; EndMoveEnemiesFast later loads
        // the normal timers for the new settings.
        if (!this.moveFast)
        {
            this.seperatorsMoveTimer = SaveManager.seperatorsMoveTimer;
            this.racerEnemyMoveTimer = SaveManager.racerEnemyMoveTimer;
        }
    }

    private IEnumerator Optimize()
    {
        Screw screw = new Screw();
        if (screw.IsFullMemory())
        {
            // The int range excludes 25, so the wait is 15 to 24 seconds.
            yield return new WaitForSeconds((float)UnityEngine.Random.Range(15, 25));
            screw.FreeUnusedMemory();
        }
        yield break;
    }
    
    public void FinishGame()
    {
        // Stops the self-rescheduling movement coroutines before state is cleared.
        StopAllCoroutines();
        this.currentScore = 0;
        GUIManager.Instance.UpdateScore(0);
        this.crossedEnemies = 0;
        GUIManager.Instance.UpdateStatusGame(string.Empty, string.Empty);
        this.racerPlayerHealth = 4;
        GUIManager.Instance.ChangeStatePlayerHealth(false);
        ResetAllObj();
        GameManager.Instance.FinishGame();
        this.generateListObstaclePrefab = true;
    }

    public void StopAllMyCoroutines()
    {
        StopCoroutine(this.moveSeperatorCoroutine);
        StopCoroutine(this.moveRacerEnemyCoroutine);
    }

    public void StartMoveRight()
    {
        // Unity object truthiness skips the call while the racer is destroyed between lives.
        if (this.racerPlayer)
        {
            this.racerPlayer.GetComponent<RacerThreeController>().racerStatus = RacerStatus.MoveRight;
        }
    }

    public void StartMoveLeft()
    {
        if (this.racerPlayer)
        {
            this.racerPlayer.GetComponent<RacerThreeController>().racerStatus = RacerStatus.MoveLeft;
        }
    }

    public void EndMove()
    {
        if (this.racerPlayer)
        {
            this.racerPlayer.GetComponent<RacerThreeController>().racerStatus = RacerStatus.Idle;
        }
    }

    public void StartMoveEnemiesFast()
    {
        // The flag stops LevelUpSpeedUp from overwriting these timers; the new interval applies
        // from the next scheduled wait.
        this.moveFast = true;
        this.seperatorsMoveTimer = SaveManager.seperatorsMoveFastTimer;
        this.racerEnemyMoveTimer = SaveManager.racerEnemyMoveFastTimer;
        AudioManager.Instance.PlayHighSpeed();
    }

    public void EndMoveEnemiesFast()
    {
        this.moveFast = false;
        this.seperatorsMoveTimer = SaveManager.seperatorsMoveTimer;
        this.racerEnemyMoveTimer = SaveManager.racerEnemyMoveTimer;
        AudioManager.Instance.StopHighSpeed();
    }
}
