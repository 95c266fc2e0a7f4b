/*
 * Hands the next waypoint to any Enemy-tagged collider entering this trigger through a SetWayPoint
 * message.
 */
using UnityEngine;

public class WayPointController : MonoBehaviour
{
	public Transform nextWayPoint;
	
	private void OnTriggerEnter(Collider other) 
	{
		if(other.tag != "Enemy")
			return;
		
		other.SendMessage("SetWayPoint", nextWayPoint, SendMessageOptions.DontRequireReceiver);
	}
}
