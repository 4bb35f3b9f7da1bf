/*
 * Four arrow directions, numbered 0 to 3 in declared order.
 */
using UnityEngine;

namespace SOLMEREN.Tip
{
    public enum TipArrow
	{
		UP = 0,
		DOWN,
		LEFT,
		RIGHT
	}
}
