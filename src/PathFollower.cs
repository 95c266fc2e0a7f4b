using UnityEngine;

public class PathFollower : MonoBehaviour
{
	public Transform wayPoint;
	public float speed;

	/// Receiver of WayPointController's message.
	public void SetWayPoint(Transform next)
	{
		wayPoint = next;
	}

	/// Moves toward the current waypoint at speed, stopping on it.
	private void Update()
	{
		if(!wayPoint)
			return;

		Vector3 toPoint = wayPoint.position - transform.position;
		float step = speed * Time.deltaTime;
		transform.position = toPoint.magnitude <= step ? wayPoint.position : transform.position + toPoint * (step / toPoint.magnitude);
	}
}
