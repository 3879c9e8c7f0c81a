/*
 * A pickup that can be held by a collector. Assigning Parent hides its sprite while held and shows
 * it again once the parent is cleared, and every frame a held item snaps to its collector's
 * position.
 */
using System;
using UnityEngine;

public enum CollectableType
{
	Ritual,
	Bonus
}

public class Collectable : MonoBehaviour 
{
	public PlayerTag PlayerTag;
	public CollectableType Type;

	protected Collector parent;
	public Collector Parent
	{
		set { 
			parent = value; 
			UpdateParent();
		}
	}

	public bool HasParent
	{
		get { return parent != null; }
	}

	protected SpriteRenderer spriteRenderer;
	/// <summary>
	/// Looks up the SpriteRenderer on first use and reuses the cached one after that.
	/// </summary>
	protected SpriteRenderer Renderer
	{
		get { 
			if(spriteRenderer != null) return spriteRenderer;
			spriteRenderer = GetComponent<SpriteRenderer>();
			return spriteRenderer;
		}
	}

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!HasParent) return;
		transform.position = parent.transform.position;
	}

	protected void UpdateParent()
	{
		if(!HasParent) {
			Renderer.enabled = true;
			return;
		}

		Renderer.enabled = false;
		switch(Type)
		{
			case CollectableType.Bonus: break;
			case CollectableType.Ritual: break;
		}
	}
}
