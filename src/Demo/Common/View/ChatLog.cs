/*
 * Holds three inspector-set object references for one chat log entry.
 */
using UnityEngine;

namespace Demo.Common.View{
public class ChatLog : MonoBehaviour {
	public GameObject nick;
	public GameObject msg;
	public GameObject qqZuan;
	
}
}
