/*
 * Shows on screen the distance from this object to the object tagged DefendTarget, which is found
 * once at Start.
 */
using UnityEngine;

public class ATestPos : MonoBehaviour
{
	GameObject target;
	
	void Start()
	{
		target = GameObject.FindGameObjectWithTag("DefendTarget");
	}
	
	void Update()
	{
		
	}
	
	void OnGUI()
	{
		
		GUILayout.Label("" + (target.transform.position - this.transform.position).magnitude);
	}
}
