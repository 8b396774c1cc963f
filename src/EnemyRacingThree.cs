/*
 * Holds two inspector-assigned collections, a Transform list and CountInLevel array.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyRacingThree : MonoBehaviour 
{
    public List<Transform> lastDots;
    public CountInLevel[] countInLevel;
}
