/*
 * Names three share kinds, numbered 0, 1 and 2 by declaration order.
 */
using UnityEngine;

public enum ShareType
{
    lqhb,
    jfdh,
    djjl,
}
