using UnityEngine;

public class Rotatecavv : MonoBehaviour
{
	public Transform cube;

	private bool Rrotation;

	public GameObject driver2;

	private float speed = 0.03f;

	private float speed1 = 0.5f;

	/// <summary>
	/// Spins until CameraLerp starts, then the camera moves toward cube.
	/// </summary>
	private void Update()
	{
		if (!this.Rrotation)
		{
			base.transform.Rotate(0f, 360f * this.speed * Time.deltaTime, 0f);
		}
		// Invoke is queued anew every frame, so after 5 seconds CameraLerp runs about once per
		// frame, giving a continuous ease toward cube.
		base.Invoke("CameraLerp", 5f);
		base.Invoke("came", 12.5f);
	}

	public void CameraLerp()
	{
		this.Rrotation = true;
		// Moves a fraction speed1 times deltaTime of the remaining gap each call, so it slows as
		// it nears cube.
		base.gameObject.transform.position = Vector3.Lerp(base.gameObject.transform.position, this.cube.transform.position, this.speed1 * Time.deltaTime);
		base.gameObject.transform.rotation = Quaternion.Slerp(base.gameObject.transform.rotation, this.cube.transform.rotation, this.speed1 * Time.deltaTime);
	}

	public void came()
	{
		this.driver2.gameObject.SetActive(true);
	}
}
