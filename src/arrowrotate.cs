/*
 * Points its object at the next checkpoint. Once the shared checkpointIndex equals the checkpoint
 * count, it flags the level as won on GameManager.
 */
using System.Linq;
using UnityEngine;

public class arrowrotate : MonoBehaviour
{
	public GameObject[] checkpointsss;
	public static int checkpointIndex;
	private bool once;

	private void Start()
	{
		this.once = true;
		arrowrotate.checkpointIndex = 0;
	}

	private void Update()
	{
		if (this.once)
		{
			// Collected once on the first Update and sorted by name, so the names set the order in
			// which checkpoints must be reached.
			this.checkpointsss = (from go in GameObject.FindGameObjectsWithTag("checkpoint")
			orderby go.name
			select go).ToArray();
			this.once = false;
		}
		MonoBehaviour.print(arrowrotate.checkpointIndex);
		// checkpointIndex is raised by triggercheckpoint; if the scene has no checkpoints the level
		// counts as won on the first frame.
		if (arrowrotate.checkpointIndex == this.checkpointsss.Length)
		{
			GameManager._instance.iswin = true;
			GameManager._instance.isfailed = false;
		}
		if (arrowrotate.checkpointIndex < this.checkpointsss.Length)
		{
			// Only the current checkpoint's collider is switched on here.
			this.checkpointsss[arrowrotate.checkpointIndex].gameObject.GetComponent<BoxCollider>().enabled = true;
			Vector3 forward = this.checkpointsss[arrowrotate.checkpointIndex].gameObject.transform.position - base.transform.position;
			Quaternion rotation = Quaternion.LookRotation(forward);
			base.transform.rotation = rotation;
		}
	}
}
