/*
 * Declares a lobby panel that inherits BasePanel and adds no members.
 */
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.Lobby
{
	public class FunctionMenu1 : BasePanel
	{
	}
}
