/*
 * Exposes a single string constant, P1, on a component class.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour 
{
	public const string P1 = "player1";
}
