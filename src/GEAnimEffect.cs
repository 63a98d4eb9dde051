/*
 * Declares two enums: Direction, the four screen sides, and MoveType, left, up, right or stop.
 */
using UnityEngine;

public enum Direction
{
	TOP,
	BOTTOM,
	LEFT,
	RIGHT
}

public enum MoveType
{
	LEFT,
	UP,
	RIGHT,
	STOP,
}
