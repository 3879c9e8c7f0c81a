/*
 * Tracks hit points for an object. When damage brings them to zero, it disables the object's Mover
 * and Collector, so the object can no longer move or collect. Both components are fetched lazily
 * from the same GameObject.
 */
using UnityEngine;

public class Entity : MonoBehaviour 
{
	public float HitPoints;
	public float MaxHitPoints;

	private Mover _mover;
	private Collector _collector;

	public bool IsDead
	{
		get { return HitPoints <= 0; }
	}

	public Mover AMover
	{
		get {
			if(_mover == null) _mover = GetComponent<Mover>();
			return _mover;
		}

		set {
			_mover = value;
		}
	}

	public bool HasMover
	{
		get { return AMover != null; }
	}

	public Collector ACollector
	{
		get {
			if(_collector == null) _collector = GetComponent<Collector>();
			return _collector;
		}

		set {
			_collector = value;
		}
	}

	public bool HasCollector
	{
		get { return ACollector != null; }
	}


	void Start () 
	{
		MaxHitPoints = HitPoints = 100;
		AMover = GetComponent<Mover>();
		ACollector = GetComponent<Collector>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ApplyHitPoints( float value ) 
	{
		// A negative value adds hit points, with no cap at MaxHitPoints.
		HitPoints -= value;
		
		// Protige dano < 0 
		if( HitPoints <= 0 ) 
		{
			HitPoints = 0;
			if(IsDead) OnDead();
		}
	}

	public void ApplyHitPointsPercentage( float percent ) 
	{
		// percent is a fraction of MaxHitPoints: 0.5 with a maximum of 100 removes 50.
		ApplyHitPoints( MaxHitPoints * percent );
	}

	public void ApplyBonus()
	{

	}

	public void OnDead()
	{
		SetEnabled(false);
	}

	public void SetEnabled( bool e )
	{
		if(HasMover) AMover.enabled = e;
		if(HasCollector) ACollector.enabled = e;
	}
}
