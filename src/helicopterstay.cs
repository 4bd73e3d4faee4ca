/*
 * Pauses the spline movement of any object tagged Heli that enters this trigger.
 */
using SWS;
using UnityEngine;

public class helicopterstay : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Heli")
		{
			MonoBehaviour.print("Stay");
			other.gameObject.GetComponent<splineMove>().Pause(0f);
		}
	}
}
