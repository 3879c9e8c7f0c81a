/*
 * Picks up, drops and deposits collectables when its input axis is pressed, with one action per
 * press. If it has no target or holds nothing, it grabs the nearest unheld collectable within
 * Range while under Capacity, and otherwise drops its oldest item. If Player has set a target, it
 * hands that target every held item that has its own PlayerTag. Each action starts CollectMade,
 * which ignores further presses for Delay seconds.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Collector : MonoBehaviour 
{
	public string Input;
	public PlayerTag PlayerTag;
	public List<Collectable> Itens;

	public float Delay = 1f;
	public int Capacity = 1;
	public float Range = 1f;

	protected bool HasCollected = false;

	protected Collector Target;

	void Start () {
		Itens = new List<Collectable>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.Equals("")) return;

		if (UnityEngine.Input.GetAxis( this.Input ) != 0 && !HasCollected)
        {
			// Captura
			if(Target == null || Itens.Count == 0)
			{
				if(TestCapacity())
				{
					// Encontrar posição
					Collectable min = null;
					float minDistance = 0;
					
					foreach(Collectable item in GameManager.Data.Collectables)
					{
						if(item.HasParent) continue;
						float d = Vector2.Distance(transform.position, item.transform.position);
						if( d < Range)
						{
							// Farther candidates are skipped, so min ends up as the closest unheld
							// item in range; on an equal distance the later item wins.
							if(min != null && minDistance < d) continue;
							minDistance = d;
							min = item;
						}
					}
					// Efetua a captura ou inverte item caso não haja nenhum item coletavel na redondeza
					if(min != null) AddItem(min);
					else ShiftItem();
				}
				else ShiftItem();
			}
			else // Depositar item caso seja o coletor da base
			{
				Target.AddMultiple( Itens.Where( (x) => x.PlayerTag == this.PlayerTag).ToList() );
				Itens.RemoveAll( (x) => x.PlayerTag == this.PlayerTag );
				StartCoroutine("CollectMade");
			}
			
		}
	}

	IEnumerator CollectMade()
	{
		HasCollected = true;
		yield return new WaitForSeconds(Delay);
		HasCollected = false;
	}

	/// <summary>
	/// Releases the first-added item. For example, with Capacity 1 and one item held, a press drops
	/// that item instead of grabbing another.
	/// </summary>
	Collectable ShiftItem( bool supressDelay = false ) {
		if(Itens.Count == 0 ) return null;

		Collectable item = Itens[0];
		item.Parent = null;
		Itens.RemoveAt(0);
		if(!supressDelay) StartCoroutine("CollectMade");

		return item;
	}

	void AddItem( Collectable item, bool supressDelay = false ) 
	{
		if(!TestCapacity()) return;
		item.Parent = this;
		Itens.Add(item);

		if(!supressDelay) StartCoroutine("CollectMade");
	}

	void AddMultiple( List<Collectable> list ) 
	{
		foreach(Collectable c in list)
		{
			// Items that do not fit in the target are released by clearing their Parent; they are
			// not kept by either collector.
			if(!TestCapacity()) 
			{
				c.Parent = null;
				continue;
			}
			AddItem( c, true);
		}
		StartCoroutine("CollectMade");
	}

	public void SetTarget( Collector target ) 
	{
		Target = target;
	}

	protected bool TestCapacity(){
		return Itens.Count < Capacity;
	}

	public void ResetCollector()
	{
		Itens.Clear();
	}
}
