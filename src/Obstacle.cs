/*
 * Holds an obstacle's editor-set data (identity, kind, height, lane bounds, trailing dot
 * transforms and per-level counts) with no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public int id;
    public ObstacleType type;
    public int height;
    public int leftPos;
    public int rightPos;
    public List<Transform> lastDots;
    public CountInLevel[] countInLevel;
}
