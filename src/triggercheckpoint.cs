/*
 * Handles the player vehicle's contacts. Passing a checkpoint hides it, plays a sound, spawns
 * particles, adds 10 to WinScore and advances arrowrotate's shared index. A Doorlock trigger opens
 * the doors and starts the animators. Barrier hits count down from six, and a levelfail collision
 * fails the level at once. Failure is reported only by setting GameManager's isfailed flag, which
 * its update routine acts on.
 */
using System;
using UnityEngine;

public class triggercheckpoint : MonoBehaviour
{
	public AudioClip impact;

	private AudioSource audioSource;

	public static int hitsLeft;

	public ParticleSystem checkpointparticles;

	public GameObject gearoff;

	public GameObject[] dooropen;

	public static triggercheckpoint instance;

	private void Start()
	{
		triggercheckpoint.instance = this;
		triggercheckpoint.hitsLeft = 6;
		this.audioSource = base.GetComponent<AudioSource>();
	}

	private void checkFailCondition()
	{
		if (triggercheckpoint.hitsLeft == 0)
		{
			GameManager._instance.isfailed = true;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "checkpoint")
		{
			other.gameObject.SetActive(false);
			this.audioSource.PlayOneShot(this.impact, 0.7f);
			arrowrotate.checkpointIndex++;
			UnityEngine.Object.Instantiate(this.checkpointparticles, other.gameObject.transform.position, Quaternion.identity);
			PlayerPrefs.SetInt("WinScore", PlayerPrefs.GetInt("WinScore") + 10);
		}
		if (other.gameObject.tag == "Doorlock")
		{
			this.dooropen[0].SetActive(true);
			this.dooropen[1].SetActive(true);
			this.dooropen[2].SetActive(true);
			other.gameObject.SetActive(false);
			this.gearoff.SetActive(false);
			foreach (GameObject audin in GameObject.FindGameObjectsWithTag("audin"))
			{
				audin.GetComponent<Animator>().enabled = true;
			}
			foreach (GameObject audout in GameObject.FindGameObjectsWithTag("audout"))
			{
				audout.SetActive(false);
			}
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Barriers")
		{
			// Guarded at zero so the counter never goes negative; the sixth hit takes it from 1 to
			// 0 and fails the level.
			if (triggercheckpoint.hitsLeft > 0)
			{
				triggercheckpoint.hitsLeft--;
				checkFailCondition();
			}
			MonoBehaviour.print("hit hogai nassu");
		}
		if (collision.gameObject.tag == "levelfail")
		{
			GameManager._instance.isfailed = true;
		}
	}
}
