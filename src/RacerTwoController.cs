/*
 * Moves the racer one unit sideways on an arrow key or on a status request set from outside, then
 * resets the status to Idle so one request gives one step. Each step is applied first and undone
 * if x leaves 1..8 or any child cell is already taken in RacingTwoManager's grid; otherwise the
 * manager re-registers the racer's cells.
 */
using UnityEngine;

public class RacerTwoController : MonoBehaviour
{
    public RacerStatus racerStatus;
    private int leftPosRacer = 1;
    private int rightPosRacer = 8;

    private void Update()
    {
        this.CheckUserInput();
    }

    private void CheckUserInput()
    {
        // Both branches can run in one frame, so a right step can be followed by a left step in
        // the same Update.
        if (Input.GetKeyDown(KeyCode.RightArrow) || this.racerStatus == RacerStatus.MoveRight)
        {
            this.MoveRight();
            this.racerStatus = RacerStatus.Idle;
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow) || this.racerStatus == RacerStatus.MoveLeft)
        {
            this.MoveLeft();
            this.racerStatus = RacerStatus.Idle;
        }
    }

    private void MoveRight()
    {
        this.transform.position += new Vector3(1f, 0f, 0f);
        if (this.CheckValidPos())
        {
            RacingTwoManager.Instance.UpdateGrid(this.transform);
        }
        else
        {
            this.transform.position += new Vector3(-1f, 0f, 0f);
        }
    }

    private void MoveLeft()
    {
        this.transform.position += new Vector3(-1f, 0f, 0f);
        if (this.CheckValidPos())
        {
            RacingTwoManager.Instance.UpdateGrid(this.transform);
        }
        else
        {
            this.transform.position += new Vector3(1f, 0f, 0f);
        }
    }

    private bool CheckValidPos()
    {
        // The int cast truncates, so an x of 8.5 counts as 8 and still passes.
        if ((int)this.transform.position.x > this.rightPosRacer || (int)this.transform.position.x < this.leftPosRacer)
        {
            return false;
        }
        foreach (Transform child in this.transform)
        {
            // Rounding snaps each child cell to whole grid coordinates before the occupancy
            // lookup.
            Vector2 pos = FunctionLibrary.Round(child.position);
            if (RacingTwoManager.Instance.GetTransformAtGridPosition(pos, this.transform) != null)
            {
                return false;
            }
        }
        return true;
    }
}
