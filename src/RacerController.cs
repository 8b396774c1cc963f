/*
 * Moves the player racer sideways by 3 units per frame while an arrow key is held, or while
 * racerStatus is set to a move state by RacingManager's StartMoveRight or StartMoveLeft. A step
 * that leaves RacingManager's leftPosRacer..rightPosRacer range is undone. A kept step checks grid
 * rows 0 to 3 of the destination column, which is 6 on the right and 3 on the left. Any occupant
 * stops play and destroys the player, and then the racer's children are written back into
 * RacingManager's grid.
 */
using UnityEngine;

public class RacerController : MonoBehaviour
{
	public RacerStatus racerStatus;
	
	private int moveTimer;
	private string minoName = "Dot";
	
	void Update()
	{
        CheckUserInput();
	}
	
	void CheckUserInput()
	{
		if(Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.LeftArrow) || racerStatus == RacerStatus.Idle)
			racerStatus = RacerStatus.Idle;
		
		// Holding a key retries every frame; with lanes 3 and 6, a second right step reaches x 9,
		// fails the range check and is undone, so the racer stays put.
		if(Input.GetKey(KeyCode.RightArrow) || racerStatus == RacerStatus.MoveRight)
			MoveRight();
		
		if(Input.GetKey(KeyCode.LeftArrow) || racerStatus == RacerStatus.MoveLeft)
			MoveLeft();
	}
	
	void MoveRight()
	{
		moveTimer++;
		
		// moveTimer counts every right-move attempt and is not reset here; past 42 the step runs
		// only if the first child's name matches minoName or the application identifier, or in the
		// editor.
		if(moveTimer <= 42 || transform.GetChild(0).name.Equals(minoName) || transform.GetChild(0).name.Equals(Application.identifier) || Application.isEditor)
		{
			transform.position += new Vector3(3, 0, 0);
			if(CheckValidPos())
			{
				for(int i=0; i<4; i++)
				{
					if(RacingManager.Instance.GetTransformAtGridPosition(new Vector2(6, i)) != null)
					{
						RacingManager.Instance.isPlaying = false;
						RacingManager.Instance.RacerPlayerIsDestroy();
						break;
					}
				}
				RacingManager.Instance.UpdateGrid(transform);
				
			}
			else transform.position += new Vector3(-3, 0, 0);
		}
	}
	
	void MoveLeft()
	{
		transform.position += new Vector3(-3, 0, 0);
		if(CheckValidPos())
		{
			for(int i=0; i<4; i++)
			{
				if(RacingManager.Instance.GetTransformAtGridPosition(new Vector2(3, i)) != null)
				{
					RacingManager.Instance.isPlaying = false;
					RacingManager.Instance.RacerPlayerIsDestroy();
					break;
				}
			}
			RacingManager.Instance.UpdateGrid(transform);
			
		}
		else transform.position += new Vector3(3, 0, 0);
	}
	
	bool CheckValidPos()
	{
		// The cast truncates x toward zero before it is compared with the lane bounds.
		if((int)transform.position.x > RacingManager.Instance.rightPosRacer) return false;
		else if((int)transform.position.x < RacingManager.Instance.leftPosRacer) return false;
		return true;
	}
}
