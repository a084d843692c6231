/*
 * Holds the double-game event name strings, each equal to its constant's name; OVPEvent reuses
 * them.
 */
using UnityEngine;

namespace Raltero
{
public class OvpEvents
{
	public const string DOUBLEGAME_COMPLETE				= "DOUBLEGAME_COMPLETE";
	public const string DOUBLEGAME_LOSE					= "DOUBLEGAME_LOSE";
	public const string DOUBLEGAME_WIN					= "DOUBLEGAME_WIN";
	public const string DOUBLEGAME_PUSH					= "DOUBLEGAME_PUSH";
	public const string DOUBLEGAME_FINAL				= "DOUBLEGAME_FINAL";
}
}
