/*
 * Links a player's collector to its base. Each frame, the base collector becomes the player's
 * deposit target while the player is within the base collector's Range, and the target is cleared
 * otherwise. ResetCollector empties both collectors' lists.
 */
using System;
using UnityEngine;

public class Player : MonoBehaviour 
{
	public Base Base;
	protected Collector BaseCollector;
	protected Collector PlayerCollector;

	void Start () 
	{
		PlayerCollector = GetComponent<Collector>();
		BaseCollector = this.Base.GetComponent<Collector>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Vector2.Distance( transform.position, this.Base.transform.position ) <= BaseCollector.Range)
		{
			PlayerCollector.SetTarget(BaseCollector);
		}
		else
		{
			PlayerCollector.SetTarget(null);
		}
	}

	public void ResetCollector ()
	{
		BaseCollector.ResetCollector();
		PlayerCollector.ResetCollector();
	}
}
