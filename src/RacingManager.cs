/*
 * Runs a two-lane dodging race on an 8x4 grid of Transforms. StartGame spawns the player, two
 * columns of separators and five enemies, then starts two coroutines that move them down one unit
 * per timer tick. Enemies below y 6 are written into the grid, and an enemy whose cell two rows
 * lower is occupied destroys the player. An enemy reaching y -2 is recycled above the one before
 * it, adds score and counts toward a goal of 50, which calls LevelUpSpeedUp. Losing the fourth
 * life calls FinishGame; otherwise the scene is reset and StartGame runs again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SystemScrew;

public class RacingManager : Singleton<RacingManager>
{
	public GameObject racerPlayerPrefab;
	public GameObject racerEnemyPrefab;
	public GameObject separatorPrefab;
	public GameObject destroyRacerEffectPrefab;
	
	const int gridWidth = 8;
	const int gridHeight = 4;
	/// <summary>
	/// Cells are indexed [x, y] with x 0..7 and y 0..3, and each stored Transform is a child of the
	/// racer that owns it.
	/// </summary>
	Transform[,] grid = new Transform[gridWidth,gridHeight];
	
	GameObject racerPlayer;
	
	/// <summary>
	/// Left and right separators are moved by the same index, so both lists must keep the same
	/// length.
	/// </summary>
	List<GameObject> listSeparatorsLeft = new List<GameObject>();
	List<GameObject> listSeparatorsRight = new List<GameObject>();
	const int SeperatorsMaxCount = 10;
	float seperatorsMoveTimer;
	
	List<GameObject> racerEnemies = new List<GameObject>();
	const int RacerEnemiesMaxCount = 5;
	float racerEnemyMoveTimer;
	
	/// <summary>
	/// The only two lane x values; RePositionRacerEnemy and both controllers' range checks rely on
	/// them.
	/// </summary>
	public int leftPosRacer = 3;
	public int rightPosRacer = 6;
	
	int currentScore;
	int scoreCrossing1Enemy = 100;
	
	const int goal = 50;
	int crossedEnemies;
	
	int racerPlayerHealth = 4;
	
	/// <summary>
	/// Chooses whether LevelUpSpeedUp raises the level or the speed next.
	/// </summary>
	bool levelIsUp = true;
	public bool isPlaying;

	/// <summary>
	/// While true, LevelUpSpeedUp keeps the fast timers instead of reloading the normal ones.
	/// </summary>
	bool moveFast;
	
	protected RacingManager () {}
	/// <summary>
	/// Also rerun after a lost life; score, crossedEnemies and health carry over because only
	/// FinishGame resets them.
	/// </summary>
	public void StartGame()
	{
		Singleton <GUIManager>.Instance.BoyAction ();
		
		Singleton<AudioManager>.Instance.GameStart();
		
		isPlaying = true;
		
		// Speed and level both at 10 means endless mode, with no goal shown.
		if(SaveManager.speed == 10 && SaveManager.level == 10)
            Singleton<GUIManager>.Instance.UpdateStatusGame("E n d l e s s", string.Empty);
		else Singleton<GUIManager>.Instance.UpdateStatusGame("g o a l", crossedEnemies + "/" + goal);
		
		Singleton<GUIManager>.Instance.ChangeStatePlayerHealth(true);
		Singleton<GUIManager>.Instance.UpdatePlayerHealth(racerPlayerHealth);
		
		seperatorsMoveTimer = SaveManager.seperatorsMoveTimer;
		racerEnemyMoveTimer = SaveManager.racerEnemyMoveTimer;
		
		SpawnRacerPlayer ();
		// The player enters the grid before any enemy moves, so the first tick's collision checks
		// already see it.
		UpdateGrid (racerPlayer.transform);
		
		SpawnSeparators ();
		
		SpawnRacerEnemies ();
	}
	
	void SpawnRacerPlayer()
	{
		racerPlayer = GameObject.Instantiate(racerPlayerPrefab, new Vector3(3, 2, 0), Quaternion.identity);
	}
	
	void SpawnSeparators()
	{
		float posY = 0;
		
		// Five separators per side, at y 0, 5, 10, 15 and 20.
		for(int i=0; i<SeperatorsMaxCount/2; i++)
		{
			listSeparatorsLeft.Add(GameObject.Instantiate(separatorPrefab, new Vector3(0, posY, 0), Quaternion.identity));
			
			posY += 5;
		}
		
		posY = 0;
		
		for(int j=0; j<SeperatorsMaxCount/2; j++)
		{
			listSeparatorsRight.Add(GameObject.Instantiate(separatorPrefab, new Vector3(9, posY, 0), Quaternion.identity));
			
			posY += 5;
		}
		
		StartCoroutine (MoveSeperators ());
	}
	
	IEnumerator MoveSeperators()
	{
		while(true)
		{
			// isPlaying is tested only before each wait, so the loop ends at the first test after
			// play stops.
			if(!isPlaying) break;
			
			yield return new WaitForSeconds(seperatorsMoveTimer);
			
			for(int i=0; i<listSeparatorsLeft.Count; i++)
			{
				listSeparatorsLeft[i].transform.position += new Vector3(0, -1, 0);
				listSeparatorsRight[i].transform.position += new Vector3(0, -1, 0);
				
				// Only the left y is tested because both sides move identically; jumping from -4
				// to 21 puts it 5 above the top one at 16, keeping the 5-unit spacing.
				if((int)listSeparatorsLeft[i].transform.position.y == -4)
				{
					listSeparatorsLeft[i].transform.position += new Vector3(0, 25, 0);
					listSeparatorsRight[i].transform.position += new Vector3(0, 25, 0);
				}
			}
		}
	}
	
	void SpawnRacerEnemies()
	{
		for(int i=0; i<RacerEnemiesMaxCount; i++)
		{
			// All enemies start at (3, 22); the next loop stacks enemies 1 to 4 above their
			// predecessors while enemy 0 stays there.
			racerEnemies.Add(GameObject.Instantiate(racerEnemyPrefab, new Vector3(3, 22, 0), Quaternion.identity));
		}
		
		for(int i=1; i<racerEnemies.Count; i++)
		{
			RePositionRacerEnemy(i);
		}
		
		StartCoroutine (MoveRacerEnemies());
	}
	
	IEnumerator MoveRacerEnemies()
	{
		// Records which enemy passed off the bottom during this tick; -1 means none.
		int index = -1;
		
		while(true)
		{
			if(!isPlaying) break;
			
			yield return new WaitForSeconds(racerEnemyMoveTimer);
			
			for(int i=0; i<racerEnemies.Count; i++)
			{
				racerEnemies[i].transform.position += new Vector3(0, -1, 0);
				
				// Lookups two rows under the enemy return null unless that row is 0..3, so
				// collisions start near the bottom.
				if(racerEnemies[i].transform.position.y < 6)
				{
					if(GetTransformAtGridPosition(new Vector2(racerEnemies[i].transform.position.x, racerEnemies[i].transform.position.y-2)) != null) 
					{
						isPlaying = false;
						RacerPlayerIsDestroy();
					}
                    else UpdateGrid(racerEnemies[i].transform);
				}
				
				// At y -2 the enemy has left the play area and is recycled after the loop
				// finishes.
				if((int)racerEnemies[i].transform.position.y == -2)
                    index = i;
			}
			
			if(index != -1)
			{
				RePositionRacerEnemy(index);
				index = -1;
				
				UpdateScore ();
				
				crossedEnemies++;
				// Example: the 50th crossed enemy resets the count to 0 and raises either level or
				// speed.
				if(crossedEnemies >= goal)
				{
					crossedEnemies = 0;
					LevelUpSpeedUp();
				}
				if(SaveManager.speed == 10 && SaveManager.level == 10)
                    Singleton<GUIManager>.Instance.UpdateStatusGame("E n d l e s s", string.Empty);
                else
                    Singleton<GUIManager>.Instance.UpdateStatusGame("g o a l", crossedEnemies + "/" + goal);
			}
		}
	}
	
	/// <summary>
	/// Places an enemy above its predecessor in a ring where enemy 0 follows enemy 4. At level n
	/// from 2 to 10, the chance of taking the lane opposite the predecessor is 45+5n percent,
	/// giving 55% at level 2 and 95% at level 10. Otherwise the lane is random. Integer
	/// Random.Range excludes its upper bound, so the gap is 5 to 10 units in the same lane and 9 to
	/// 10 across lanes.
	/// </summary>
	void RePositionRacerEnemy(int indexRacerEnemy)
	{
		int indexBefore;
		if(indexRacerEnemy == 0) indexBefore = 4;
		else indexBefore = indexRacerEnemy-1;
		
		int pos;
		
		int addPercent = Random.Range(0, 100);
		if((SaveManager.level == 2 && addPercent < 55) || (SaveManager.level == 3 && addPercent < 60)
		   || (SaveManager.level == 4 && addPercent < 65) || (SaveManager.level == 5 && addPercent < 70)
		   || (SaveManager.level == 6 && addPercent < 75) || (SaveManager.level == 7 && addPercent < 80)
		   || (SaveManager.level == 8 && addPercent < 85) || (SaveManager.level == 9 && addPercent < 90)
		   || (SaveManager.level == 10 && addPercent < 95))
		{
			if((int)racerEnemies[indexBefore].transform.position.x == leftPosRacer)
				pos = rightPosRacer;
			else pos = leftPosRacer;
		}
		else
		{
			int num = Random.Range(0, 2);
			if(num == 0) pos = leftPosRacer;
			else pos = rightPosRacer;
		}
		
		int rangeWithPrevRacer;
		if(pos == (int)racerEnemies[indexBefore].transform.position.x)
			rangeWithPrevRacer = Random.Range(5, 11);
		else rangeWithPrevRacer = Random.Range(9, 11);
		
		racerEnemies[indexRacerEnemy].transform.position = new Vector3(pos, racerEnemies[indexBefore].transform.position.y + rangeWithPrevRacer, 0);
	}
	
	public void UpdateGrid (Transform racer)
	{
		// Co nghia xoa di cac transform cu cua racerEnemy
		for (int y = 0; y < gridHeight; ++y) 
		{
			for (int x = 0; x < gridWidth; ++x) 
			{	
				if (grid [x, y] != null && grid[x, y].parent == racer) 
				{
					grid [x, y] = null;
				}
			}
		}
		
		foreach (Transform child in racer)
		{
			// Only y is range-checked, so each child's rounded x must already lie within 0..7.
			Vector2 v = FunctionLibrary.Round (child.position);
			if (0 <= v.y && v.y < gridHeight) grid [(int)v.x, (int)v.y] = child;
		}
	}
	
	public Transform GetTransformAtGridPosition(Vector2 pos)
	{
		// x is not range-checked here; callers pass lane columns inside the grid.
		if(pos.y > gridHeight-1) return null;
		else if(pos.y < 0) return null;
		
		return grid [(int)pos.x, (int)pos.y];
	}
	
	void UpdateScore()
	{
		// Example: speed 3 and level 2 give 100 + 100 + 10 = 210 points per crossed enemy.
		currentScore += scoreCrossing1Enemy + (SaveManager.speed-1)*50 + (SaveManager.level-1)*10;
		
		Singleton<GUIManager>.Instance.UpdateScore(currentScore);
		
		if(currentScore > SaveManager.highScoreRacing)
		{
			SaveManager.highScoreRacing = currentScore;
			
			Singleton<GUIManager>.Instance.UpdateGUI();
		}
	}
	
	public void RacerPlayerIsDestroy()
	{
		StartCoroutine (RacerPlayerIsDestroyProcess());
	}
	
	IEnumerator RacerPlayerIsDestroyProcess()
	{
		Singleton<AudioManager>.Instance.PlayExpolosionPLayer();
		
		ShowDestroyRacerEffect (racerPlayer.transform.position);
		Destroy (racerPlayer);
		
		// The wait matches the explosion effect's 1.2-second lifetime before a life is removed.
		yield return new WaitForSeconds(1.2f);
			
		racerPlayerHealth--;
		Singleton<GUIManager>.Instance.UpdatePlayerHealth(racerPlayerHealth);
		
		if(racerPlayerHealth == 0)
		{
			Singleton<GUIManager>.Instance.ShowGridEnd();
			Singleton<GUIManager>.Instance.ShowFinishMenu();
			
			FinishGame();
		}
		else
		{
			Singleton<GUIManager>.Instance.ShowGridEnd();
			
			// Everything is cleared and destroyed first, so StartGame can respawn objects onto an
			// empty grid after the end-grid display.
			ResetAllObj ();
			StartCoroutine (FunctionLibrary.CallAfterShowGridEnd(StartGame));
		}
	}
	
	void ShowDestroyRacerEffect(Vector2 pos)
	{
		GameObject endObj = GameObject.Instantiate(destroyRacerEffectPrefab, pos, Quaternion.identity);
		Destroy (endObj, 1.2f);
	}
	
	public void FinishGame()
	{
		// Stops the movement coroutines so nothing moves objects that ResetAllObj is about to
		// destroy.
		StopAllCoroutines();
		
		currentScore = 0;
		Singleton<GUIManager>.Instance.UpdateScore (0);
		
		crossedEnemies = 0;
        Singleton<GUIManager>.Instance.UpdateStatusGame(string.Empty, string.Empty);
		
		racerPlayerHealth = 4;
		Singleton<GUIManager>.Instance.ChangeStatePlayerHealth(false);
		
		isPlaying = false;
		
		ResetAllObj ();
		
		Singleton<GameManager>.Instance.FinishGame();
	}
	
	/// <summary>
	/// Empties the grid, destroys the player, enemies and separators, and stops the high-speed
	/// sound, leaving score and lives unchanged.
	/// </summary>
	void ResetAllObj()
	{
		for (int j = 0; j < gridHeight; ++j)
		{
			for (int i = 0; i < gridWidth; ++i)
			{	
				grid [i, j] = null;
			}
		}
		
		if(racerPlayer != null) Destroy (racerPlayer);
		for(int i=0; i<racerEnemies.Count; i++)
		{
			if(racerEnemies[i] != null) Destroy(racerEnemies[i]);
		}
		racerEnemies.Clear();
		
		foreach(GameObject goLeft in listSeparatorsLeft)
		{
			if(goLeft != null) Destroy(goLeft);
		}
		listSeparatorsLeft.Clear();
		
		foreach(GameObject goRight in listSeparatorsRight)
		{
			if(goRight != null) Destroy(goRight);
		}
		listSeparatorsRight.Clear();
		
        Singleton<AudioManager>.Instance.StopHighSpeed();
	}
	
	/// <summary>
	/// With levelIsUp false the level rises and the flag becomes true; with it true the speed rises
	/// and the flag becomes false. If the chosen value is already 10 the other one rises instead,
	/// and at 10/10 nothing rises.
	/// </summary>
	void LevelUpSpeedUp()
	{
		if(!levelIsUp)
		{
			if(SaveManager.level == 10)
			{
				if(SaveManager.speed == 10)
				{
				}
				else
				{
					Singleton <GUIManager>.Instance.BoyAction ();
					SaveManager.speed++;
				
					Singleton<GUIManager>.Instance.UpgradeSpeedNotification();
				
					Singleton<AudioManager>.Instance.GameWin();
				
					levelIsUp = false;
				}
			}
			else
			{
				Singleton <GUIManager>.Instance.BoyAction ();
				SaveManager.level++;
				
				Singleton<GUIManager>.Instance.UpgradeLevelNotification();
				
				Singleton<AudioManager>.Instance.GameWin();
				
				levelIsUp = true;
			}
		}
		else
		{
			StartCoroutine (Optimize());
			
			if(SaveManager.speed == 10)
			{
				if(SaveManager.level == 10)
				{
				}
				else
				{
					Singleton <GUIManager>.Instance.BoyAction ();
					SaveManager.level++;
					
					Singleton<GUIManager>.Instance.UpgradeLevelNotification();
					
					Singleton<AudioManager>.Instance.GameWin();
				}
				
				levelIsUp = false;
			}
			else
			{
				Singleton <GUIManager>.Instance.BoyAction ();
				SaveManager.speed++;
				
				Singleton<GUIManager>.Instance.UpgradeSpeedNotification();
				
				Singleton<AudioManager>.Instance.GameWin();
				
				levelIsUp = false;
			}
		}
		
		SaveManager.ChangeGamesSetting ();
		Singleton<GUIManager>.Instance.UpdateGUI ();
		
		// Fast mode keeps its timers until EndMoveEnemiesFast reloads the normal ones.
		if(moveFast == false)
		{
			seperatorsMoveTimer = SaveManager.seperatorsMoveTimer;
			racerEnemyMoveTimer = SaveManager.racerEnemyMoveTimer;
		}
	}
	
	/// <summary>
	/// If Screw reports full memory, it waits a random 14 to 28 seconds before asking Screw to free
	/// memory.
	/// </summary>
	IEnumerator Optimize()
	{
		Screw screw = new Screw();
		
		if(screw.IsFullMemory())
		{
			yield return new WaitForSeconds(Random.Range (14, 29));
			screw.FreeUnusedMemory();
		}
	}
	
	/// <summary>
	/// Sets the status RacerController polls every frame, so the move repeats until EndMove;
	/// nothing happens once the player is destroyed.
	/// </summary>
	public void StartMoveRight()
	{
		if(racerPlayer)
		{
			racerPlayer.GetComponent<RacerController>().racerStatus = RacerStatus.MoveRight;
		}
	}
	
	public void StartMoveLeft()
	{
		if(racerPlayer)
		{
			racerPlayer.GetComponent<RacerController>().racerStatus = RacerStatus.MoveLeft;
		}
	}
	
	public void EndMove()
	{
		if(racerPlayer)
		{
			racerPlayer.GetComponent<RacerController>().racerStatus = RacerStatus.Idle;
		}
	}
	
	/// <summary>
	/// Both coroutines pick up the fast timers at their next wait.
	/// </summary>
	public void StartMoveEnemiesFast()
	{
		moveFast = true;
		
		seperatorsMoveTimer = SaveManager.seperatorsMoveFastTimer;
		racerEnemyMoveTimer = SaveManager.racerEnemyMoveFastTimer;
		
		Singleton<AudioManager>.Instance.PlayHighSpeed();
	}
	
	public void EndMoveEnemiesFast()
	{
		moveFast = false;
		
		seperatorsMoveTimer = SaveManager.seperatorsMoveTimer;
		racerEnemyMoveTimer = SaveManager.racerEnemyMoveTimer;
		
		Singleton<AudioManager>.Instance.StopHighSpeed();
	}
}
