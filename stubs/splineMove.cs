// Stand-in for the bought waypoint mover SWS.splineMove: moves its object from waypoint to waypoint
// at a steady speed, round and round; Pause stops it.
using System;
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public Vector3[] waypoints = new Vector3[0];

		public float speed = 5f;

		private int next;

		private bool paused;

		private void Update()
		{
			if (paused || waypoints.Length == 0)
			{
				return;
			}
			Vector3 gap = waypoints[next] - transform.position;
			float distance = MathF.Sqrt(gap.x * gap.x + gap.y * gap.y + gap.z * gap.z);
			float step = speed * Time.deltaTime;
			transform.position = step >= distance ? waypoints[next] : Vector3.Lerp(transform.position, waypoints[next], step / distance);
			if (step >= distance)
			{
				next = (next + 1) % waypoints.Length;
			}
		}

		/// <summary>Stops moving; resumes after that many seconds when above 0.</summary>
		public void Pause(float seconds)
		{
			paused = true;
			if (seconds > 0f)
			{
				Invoke("Resume", seconds);
			}
		}

		public void Resume()
		{
			paused = false;
		}
	}
}
