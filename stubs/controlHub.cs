// Stand-in for the bought bike input hub controlHub: holds the rider's input state that the game
// resets when it leaves a level.
using UnityEngine;

public class controlHub : MonoBehaviour
{
	public bool reverse;
}
