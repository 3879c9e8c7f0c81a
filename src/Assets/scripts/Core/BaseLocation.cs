using UnityEngine;

/// <summary>
/// A spawn pair: GameManager puts base and player 1 at p1Position, and base and player 2 at
/// p2Position.
/// </summary>
public class BaseLocation : MonoBehaviour 
{
	public Transform p1Position;
	public Transform p2Position;

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
