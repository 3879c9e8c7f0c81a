using UnityEngine;

public class SmoothCamera : MonoBehaviour 
{
	public Transform target;
	public Camera camera;
	public float Speed;
	public float dampTime = 0.15f;

	private Vector3 velocity = Vector3.zero;
	// Update is called once per frame
	void Update() {
		// centraliza target no centro da tela
		Vector3 point = camera.WorldToViewportPoint(target.position);
		// Offset of the target from the viewport centre at its depth; moving the camera by it
		// centres the target.
		Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
		Vector3 destination = transform.position + delta;
		transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
	}
}
