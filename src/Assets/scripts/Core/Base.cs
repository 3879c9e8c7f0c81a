using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player.Start reads a Collector from this object, so one must be attached.
/// </summary>
public class Base : MonoBehaviour 
{
	public PlayerTag PlayerTag;
	protected List<Collectable> Itens;

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
