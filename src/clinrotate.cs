/*
 * Spins its object about Y at speed turns per second, e.g. 0.1 is one turn every 10 seconds.
 */
using UnityEngine;

public class clinrotate : MonoBehaviour
{
	public float speed = 0.1f;

	private void Start()
	{
	}

	private void Update()
	{
		base.transform.Rotate(0f, 360f * this.speed * Time.deltaTime, 0f);
	}
}
