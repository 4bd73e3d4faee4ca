/*
 * Spins its object about its local X axis at two turns per second.
 */
using UnityEngine;

public class tyrerote : MonoBehaviour
{
	private float speed = 2f;

	private void Update()
	{
		base.transform.Rotate(360f * this.speed * Time.deltaTime, 0f, 0f);
	}
}
