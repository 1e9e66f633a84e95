/*
 * Four movement directions, ordered clockwise starting from Up.
 */
using UnityEngine;

public enum MoveDirection
{
    Up,
    Right,
    Down,
    Left
}
