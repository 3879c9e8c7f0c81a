/*
 * Moves the object from two input axes and drives the Animator on its child sprite. Each frame it
 * casts 3D physics rays left, right, up and down, and it blocks movement in any direction whose
 * last recorded hit is closer than 0.1. When a ray hits nothing, that direction keeps its previous
 * distance. myDirection holds the last direction moved, or zero when both axes are idle.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
	public string Horizontal;	// Campo do axis do horizontal 
	public string Vertical;		// Campo do axis do vertical
	public float Speed;
	public Vector3 myDirection;

	private Transform child;

	/// <summary>
	/// These start at 0, which is below the 0.1 threshold, so a direction stays blocked until a ray
	/// in that direction hits something at least 0.1 away.
	/// </summary>
	private float distanceToLeft = 0;
    private float distanceToRight = 0;
    private float distanceToUp = 0;
    private float distanceToDown = 0;

	void Start () 
	{
		myDirection = Vector3.down;
		// Expects a child named sprite that carries an Animator; every movement branch in Update
		// triggers on it.
		child = transform.FindChild( "sprite" );
	}
	
	// Update is called once per frame
	void Update () 
	{
		RaycastHit hit;

        if (Physics.Raycast(transform.position, Vector3.left * 1000, out hit))
        {
            distanceToLeft = hit.distance;
        }

        if (Physics.Raycast(transform.position, Vector3.right * 1000, out hit))
        {
            distanceToRight = hit.distance;
        }

        if (Physics.Raycast(transform.position, Vector3.up * 1000, out hit))
        {
            distanceToUp = hit.distance;
        }

        if (Physics.Raycast(transform.position, Vector3.down * 1000, out hit))
        {
            distanceToDown = hit.distance;
        }

        // right (1), left(-1)
        if (distanceToLeft >= 0.1f && UnityEngine.Input.GetAxis(Horizontal) < 0)
        {
            // The axis value scales the step: an axis of -0.5 at Speed 4 over a 0.02 s frame moves
            // 0.04 to the left.
            transform.Translate(UnityEngine.Input.GetAxis(Horizontal) * Speed * Time.deltaTime, 0, 0);
			myDirection = Vector3.left;
			child.GetComponent<Animator>().SetTrigger("WalkLeft");
        }

        if (distanceToRight >= 0.1f && UnityEngine.Input.GetAxis(Horizontal) > 0)
        {
            transform.Translate(UnityEngine.Input.GetAxis(Horizontal) * Speed * Time.deltaTime, 0, 0);
			myDirection = Vector3.right;
			child.GetComponent<Animator>().SetTrigger("WalkRight");
        }

        if (distanceToUp >= 0.1f && UnityEngine.Input.GetAxis(Vertical) > 0)
        {
            transform.Translate(0, UnityEngine.Input.GetAxis(Vertical) * Speed * Time.deltaTime, 0);
			myDirection = Vector3.up;
			child.GetComponent<Animator>().SetTrigger("WalkUp");
        }

        if (distanceToDown >= 0.1f && UnityEngine.Input.GetAxis(Vertical) < 0)
        {
            transform.Translate(0, UnityEngine.Input.GetAxis(Vertical) * Speed * Time.deltaTime, 0);
			myDirection = Vector3.down;
			child.GetComponent<Animator>().SetTrigger("WalkDown");
        }

		// Idle is set only when both axes are exactly zero. When both axes are pressed, the
		// vertical checks run last, so myDirection ends up vertical.
		if(UnityEngine.Input.GetAxis(Vertical) == 0 && UnityEngine.Input.GetAxis(Horizontal) == 0) {
			myDirection = Vector3.zero;
			child.GetComponent<Animator>().SetTrigger("Idle");
		}
	}
}
