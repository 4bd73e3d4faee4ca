using UnityEngine;

public class Rotatecavv : MonoBehaviour
{
	public Transform cube;

	private bool isLerping;

	public GameObject driver2;

	private float spinSpeed = 0.03f;

	private float lerpSpeed = 0.5f;

	/// <summary>
	/// Spins until CameraLerp starts, then the camera moves toward cube.
	/// </summary>
	private void Update()
	{
		if (!this.isLerping)
		{
			base.transform.Rotate(0f, 360f * this.spinSpeed * Time.deltaTime, 0f);
		}
		// Invoke is queued anew every frame, so after 5 seconds CameraLerp runs about once per
		// frame, giving a continuous ease toward cube.
		base.Invoke("CameraLerp", 5f);
		base.Invoke("showDriver", 12.5f);
	}

	public void CameraLerp()
	{
		this.isLerping = true;
		// Moves a fraction lerpSpeed times deltaTime of the remaining gap each call, so it slows as
		// it nears cube.
		base.gameObject.transform.position = Vector3.Lerp(base.gameObject.transform.position, this.cube.transform.position, this.lerpSpeed * Time.deltaTime);
		base.gameObject.transform.rotation = Quaternion.Slerp(base.gameObject.transform.rotation, this.cube.transform.rotation, this.lerpSpeed * Time.deltaTime);
	}

	public void showDriver()
	{
		this.driver2.gameObject.SetActive(true);
	}
}
