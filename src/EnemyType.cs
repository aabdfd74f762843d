/*
 * Declares four enemy kinds as a plain enum with values 0 to 3.
 */
using UnityEngine;

public enum EnemyType
{
	mBugGeneral,
	Bunker,
	mBug4,
	mBug6
}
