/*
 * Holds a static flag, hasFirstRecharge, which starts as true.
 */
using UnityEngine;
using Demo.Common.Model;


public class Window_FirstRecharge : MonoBehaviour {
	
	public static bool hasFirstRecharge = true;
}
