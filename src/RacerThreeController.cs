/*
 * Moves the racer one lane per key press, using GetKeyDown, or once per racerStatus request, after
 * which racerStatus goes back to Idle. A 3-unit step outside RacingThreeManager's
 * leftPosRacer..rightPosRacer range is undone. Otherwise rows 0 to 3 of the new column are
 * checked, and an occupied cell stops the manager's coroutines and destroys the player. The grid
 * is then updated with the racer's children.
 */
using UnityEngine;

public class RacerThreeController : MonoBehaviour 
{
	public RacerStatus racerStatus;
	
	void Update()
	{
		CheckUserInput();
	}
	
	void CheckUserInput()
	{
		if(Input.GetKeyDown(KeyCode.RightArrow) || racerStatus == RacerStatus.MoveRight)
		{
			MoveRight();
			racerStatus = RacerStatus.Idle;
		}
		if(Input.GetKeyDown(KeyCode.LeftArrow) || racerStatus == RacerStatus.MoveLeft)
		{
			MoveLeft();
			racerStatus = RacerStatus.Idle;
		}
	}
	
	void MoveRight ()
	{
		transform.position += new Vector3(3, 0, 0);
		if(CheckValidPos())
		{
			for(int i=0; i<4; i++)
			{
				// The column comes from the racer's truncated x, so every lane inside the range is
				// checked, not just the outer two.
				if(RacingThreeManager.Instance.GetTransformAtGridPosition(new Vector2((int)transform.position.x, i)) != null)
				{
					RacingThreeManager.Instance.StopAllMyCoroutines();
					RacingThreeManager.Instance.RacerPlayerIsDestroy();
					break;
				}
			}
			RacingThreeManager.Instance.UpdateGrid(transform);
		}
		else transform.position += new Vector3(-3, 0, 0);
	}
	
	void MoveLeft()
	{
		transform.position += new Vector3(-3, 0, 0);
		if(CheckValidPos())
		{
			for(int i=0; i<4; i++)
			{
				if(RacingThreeManager.Instance.GetTransformAtGridPosition(new Vector2((int)transform.position.x, i)) != null)
				{
					RacingThreeManager.Instance.StopAllMyCoroutines();
					RacingThreeManager.Instance.RacerPlayerIsDestroy();
					break;
				}
			}
			RacingThreeManager.Instance.UpdateGrid(transform);
		}
		else transform.position += new Vector3(3, 0, 0);
	}
	
	bool CheckValidPos()
	{
		if((int)transform.position.x > RacingThreeManager.Instance.rightPosRacer) return false;
		else if((int)transform.position.x < RacingThreeManager.Instance.leftPosRacer) return false;
		return true;
	}
}
